/*
 * Shows the device ID and logs in with it on click. A nonzero error code from the callback opens
 * an error dialog, while zero does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

// 登录界面：快速登录，设备号就是账号
public class LoginPanel : MonoBehaviour
{
    public Text myAccountText;
    public Button myLoginBtn;

    void Awake()
    {
        myAccountText.text = SystemInfo.deviceUniqueIdentifier;
        myLoginBtn.onClick.AddListener(HandleLoginClicked);
    }

    void HandleLoginClicked()
    {
        LoginProc.Instance.LoginFast(SystemInfo.deviceUniqueIdentifier, (errCode) =>
        {
            if (errCode != 0)
            {
                MessageDialog.Popup(errCode);
            }
        });
    }
}
