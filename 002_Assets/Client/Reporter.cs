/*
 * Checks both flags every frame and clears the trigger after use, so each setting shows the viewer
 * once.
 */
using UnityEngine;

// 游戏里的日志查看器（第三方插件的替身）：开着 UpdateEnable 时，TriggerShow 置上就打开 myViewer
public class Reporter : MonoBehaviour
{
    public GameObject myViewer;
    public bool UpdateEnable;
    public bool ShowWhenLogError;
    public bool TriggerShow;

    void Update()
    {
        if (UpdateEnable && TriggerShow)
        {
            TriggerShow = false;
            myViewer.SetActive(true);
        }
    }
}
