/*
 * Sends player id, cookie and version through PlayerManagerRpc rather than PlayerRPC. The optional
 * callback receives the error code, and both steps are logged.
 */
using Common;

public class OperPMConnect
{
    public delegate void Callback(int errCode);
    public static void DoOperation(long playerId, int cookie, string version, Callback callback = null)
    {
        LogUtils.Info("OperPMConnect");
        PMConnectRequest request = new PMConnectRequest();
        request.PlayerId = playerId;
        request.Cookie = cookie;
        request.Version = version;

        MyNetwork.Instance.PlayerManagerRpc(ReqType.PM_CONNECT, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPMConnect response, {0}", eData));
            if(callback != null)
            {
                callback(eData);
            }
        });
    }
}
