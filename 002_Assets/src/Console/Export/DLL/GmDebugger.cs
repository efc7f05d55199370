/*
 * Shows a grid of debug buttons on screen. Show creates a GameObject with a fixed name carrying
 * this component if none exists, and Hide finds that object by name and destroys it. On Start,
 * RegisterAllOnce fills the shared static list with the built-in entries, and Register appends
 * more. OnGUI lays the entries out in a 6×6 grid and runs an entry's action when its button is
 * clicked. The list is static, so it survives Hide and Show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Rendering.PostProcessing;

public class GmDebugger : MonoBehaviour
{
    /// <summary>
    /// Show uses this name to detect an existing instance, and Hide uses it to find the object.
    /// </summary>
    static string Name = "TheGMDebugger";
    public class Node {
        public string name;
        public Action act;
    }
    public static List<Node> myNodes = new List<Node>();

    public static void Show()
    {
        if (GameObject.Find(GmDebugger.Name) == null) {
            var obj = new GameObject(GmDebugger.Name);
            obj.AddComponent<GmDebugger>();
        }
    }

    public static void Hide()
    {
        var obj = GameObject.Find(GmDebugger.Name);
        if (obj == null) {
            return;
        }
        GameObject.Destroy(obj);
    }

    private void Start()
    {
        RegisterAllOnce();
    }

    public static void RegisterAllOnce()
    {
        // The guard checks for a non-empty list, not for a flag, so any earlier Register call
        // causes all the built-in entries to be skipped.
        if (myNodes.Count > 0) {
            return;
        }
        Register("X", () => {
            Hide();
        });
        Register("锁30fps", () => {
            Application.targetFrameRate = 30;
        });
        Register("锁60fps", () => {
            Application.targetFrameRate = 60;
        });
        // Disabling looks only on the main camera's own object, while enabling also searches its
        // children, including inactive ones.
        Register("关闭后处理", () => {
            var cm = Camera.main.gameObject;
            var layer = cm.GetComponent<PostProcessLayer>();
            if (layer != null) {
                layer.enabled = false;
            }
        });
        Register("开启后处理", () => {
            var cm = Camera.main.gameObject;
            var layer = cm.GetComponentInChildren<PostProcessLayer>(true);
            if (layer != null) {
                layer.enabled = true;
            }
        });
        Register("打开错误日志", () => {
            LogViewerMsg.OpenNow();
        });
        Register("内存情况", () => {
            // A collection is forced first, so the logged used size is read after unreachable
            // objects are freed.
            GC.Collect();
            Debug.Log(string.Format("GetMonoHeapSize: {0}", Profiler.GetMonoHeapSizeLong()));
            Debug.Log(string.Format("GetMonoUsedSize: {0}", Profiler.GetMonoUsedSizeLong()));
            Debug.Log(string.Format("GetTotalAllocatedMemory: {0}", Profiler.GetTotalAllocatedMemoryLong()));
            Debug.Log(string.Format("GetTotalReservedMemory: {0}", Profiler.GetTotalReservedMemoryLong()));
            Debug.Log(string.Format("GetTotalUnusedReservedMemory: {0}", Profiler.GetTotalUnusedReservedMemoryLong()));
        });
        Register("90帧", () => {
            // Target rate and vsync count are logged both before and after setting 90, so the log
            // shows the change.
            Debug.LogFormat("当前帧率: {0} vsync: {1}", Application.targetFrameRate, QualitySettings.vSyncCount);
            Application.targetFrameRate = 90;
            Debug.LogFormat("当前帧率: {0} vsync: {1}", Application.targetFrameRate, QualitySettings.vSyncCount);
        });
    }

    public static void Register(string name, Action act)
    {
        var node = new Node();
        node.name = name;
        node.act = act;
        myNodes.Add(node);
    }

    Rect myTaskWindowRect = new Rect(500, 0, 300, 100);
    private GUIStyle fontStyle;
    private string myTaskId;

    private void OnGUI()
    {
        if (fontStyle == null) {
            fontStyle = new GUIStyle("button");
            fontStyle.fontSize = (int)(Screen.height / (float)1080 * 24);
        }
        // The grid origin is at 25% of width and 15% of height; each button is 10% wide and 8%
        // high.
        float gx = Screen.width * 0.25f;
        float gy = Screen.height * 0.15f;
        float bw = Screen.width * 0.1f;
        float bh = Screen.height * 0.08f;
        for (int x = 0; x < 6; x++) {
            for (int y = 0; y < 6; y++) {
                // idx fills a column top to bottom before moving right, so entry 7 sits at x=1,
                // y=1. Drawing stops at the first missing entry, and entries from index 36 on are
                // never shown.
                int idx = x * 6 + y;
                if (idx >= myNodes.Count) {
                    return;
                }
                var node = myNodes[idx];
                if (GUI.Button(new Rect(gx + x * bw, gy + bh * y, bw, bh), node.name, fontStyle)) {
                    node.act();
                }
            }
        }
    }
}
