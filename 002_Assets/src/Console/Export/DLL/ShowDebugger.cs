/*
 * Opens the GM debugger after a fast run of button clicks. Each click within myClickDelta seconds
 * of the previous one raises the count, and a slower click resets it to zero. With the defaults,
 * the 11th click of a quick series calls Show, and each later quick click calls it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class ShowDebugger : MonoBehaviour
{
    public Button myBtn;
    public float myClickDelta = 0.5f;
    public int myInvokeTimes = 10;
    private int myTimes;
    private float myLastClick;

    private void Start()
    {
        myBtn.onClick.AddListener(ClickHandler);
    }

    private void ClickHandler()
    {
        float now = Time.time;
        if (now - myLastClick <= myClickDelta) {
            myTimes++;
            if (myTimes >= myInvokeTimes) {
                GmDebugger.Show();
            }
        } else {
            myTimes = 0;
        }
        myLastClick = now;
    }
}
