/*
 * Pops the message dialog window and sets its text, showing the OK button only for closable
 * dialogs. At most one blocking dialog is tracked in a static field, and PopupBlock closes any
 * earlier one first.
 */
using UnityEngine;
using UnityEngine.UI;

// 消息对话框：Popup 带确定按钮；PopupBlock 不能手动关，等 CloseBlock
public class MessageDialog : MonoBehaviour
{
    public Text myText;
    public Button myOkBtn;

    private static MessageDialog Block;

    void Awake()
    {
        myOkBtn.onClick.AddListener(() => WindowManager.Instance.Close(gameObject));
    }

    public static void Popup(string text)
    {
        Show(text, true);
    }

    public static void Popup(int errCode)
    {
        Show(Common.ErrUtils.ErrStr(errCode), true);
    }

    public static void PopupBlock(string text)
    {
        CloseBlock();
        Block = Show(text, false);
    }

    public static void CloseBlock()
    {
        if (Block != null)
        {
            WindowManager.Instance.Close(Block.gameObject);
        }
        // Cleared even when the dialog is already gone, so the next PopupBlock starts fresh.
        Block = null;
    }

    private static MessageDialog Show(string text, bool canClose)
    {
        MessageDialog dialog = WindowManager.Instance.Popup(WindowName.MESSAGE_DIALOG).GetComponent<MessageDialog>();
        dialog.myText.text = text;
        dialog.myOkBtn.gameObject.SetActive(canClose);
        return dialog;
    }
}
