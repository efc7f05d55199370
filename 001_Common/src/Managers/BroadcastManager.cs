/// <summary>
/// Forwards system message strings to OnSystemMsg subscribers through one shared static instance.
/// </summary>
public class BroadcastManager
{
    public static BroadcastManager Instance = new BroadcastManager();

    public event System.Action<string> OnSystemMsg;
    public void SystemMsg(string msg)
    {
        // With no subscribers the message is silently dropped.
        OnSystemMsg?.Invoke(msg);
    }
}
