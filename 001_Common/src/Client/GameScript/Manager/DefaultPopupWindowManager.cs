/*
 * Queues popup windows to show when a given scene opens, keeping one first-in-first-out queue of
 * window name and data per scene. It also remembers a default main panel index, where -1 means
 * none is set.
 */
using System;
using System.Collections.Generic;

public class DefaultPopupWindowManager
{
    public static DefaultPopupWindowManager Instance = new DefaultPopupWindowManager();
    private Dictionary<string, Queue<Tuple<string, object>>> DefaultPopupWindows = new Dictionary<string, Queue<Tuple<string,object>>>();
    private int MainPanelIndex = -1;

    public void Enqueue(string sceneName, string windowName, object data = null)
    {
        Queue<Tuple<string, object>> queue;

        if (!DefaultPopupWindows.TryGetValue(sceneName, out queue))
        {
            queue = new Queue<Tuple<string, object>>();
            DefaultPopupWindows.Add(sceneName, queue);
        }

        queue.Enqueue(new Tuple<string, object>(windowName, data));
    }

    public Tuple<string, object> Dequeue(string sceneName)
    {
        Queue<Tuple<string, object>> queue;

        if (!DefaultPopupWindows.TryGetValue(sceneName, out queue))
        {
            return null;
        }

        var item = queue.Dequeue();
        // Dropping the scene's entry once its queue empties means any queue still in the
        // dictionary holds an item. The Dequeue above therefore never meets an empty queue, and a
        // later lookup for that scene returns null.
        if (queue.Count == 0)
        {
            DefaultPopupWindows.Remove(sceneName);
        }
        return item;

    }

    public void SetDefMainPanel(int index)
    {
        MainPanelIndex = index;
    }

    public int GetDefMainPanel()
    {
        return MainPanelIndex;
    }

    public void ResetDefMainPanel()
    {
        MainPanelIndex = -1;
    }
}
