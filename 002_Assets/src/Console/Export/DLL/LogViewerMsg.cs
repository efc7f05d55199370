/*
 * Opens the log viewer on every fifth click of this UI object. OpenNow finds the object named
 * "Reporter" and sets its Reporter flags to update, to show on error logs and to show now;
 * GmDebugger also calls it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class LogViewerMsg : MonoBehaviour, IPointerClickHandler
{
    int myClickCount = 0;
    protected CSLeaker __leaker;
    private void Start()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        myClickCount++;
        if (myClickCount % 5 == 0) {
            LogViewerMsg.OpenNow();
        }
    }

    public static void OpenNow()
    {
        var viewer = GameObject.Find("Reporter").GetComponent<Reporter>();
        viewer.UpdateEnable = true;
        viewer.ShowWhenLogError = true;
        viewer.TriggerShow = true;
    }
}
