/// <summary>
/// Connection stages numbered 0 to 9, from NoneLink up to Success.
/// </summary>
public enum ConnectStatus
{
    NoneLink = 0,
    LinkAAA = 1,
    AAALinked = 2,
    Login = 3,
    LoginComplete = 4,
    LinkPlayer = 5,
    PlayerLinked = 6,
    ConnectPlayer = 7,
    ReConnectPlayer = 8,
    Success = 9,
}
