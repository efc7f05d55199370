/*
 * Counts frames over windows of updateInterval real seconds and keeps the shortest and longest
 * frame time seen in the current window. Update starts a new window whenever frames is zero, and
 * works out the rate and resets the counter once the interval has passed. OnGUI only reads these
 * values and draws the rate with two decimals, followed by the min and max frame times in whole
 * milliseconds.
 */
using UnityEngine;

public class Fps : MonoBehaviour
{
    public float updateInterval = 0.5f;
    public int x_location = 5;
    public int y_location = 5;
    private float lastInterval;
    private int frames;
    private float fps;
    private float preTime = 0;
    private float minTime = 0;
    private float maxTime = 0;

    private GUIStyle fontStyle;

    void OnGUI()
    {
        GUI.Label(new Rect(x_location, y_location, 500, 50), "FPS: " + fps.ToString("f2") + "[" + (int)(minTime * 1000) + "," + (int)(maxTime * 1000) + "]", fontStyle);
    }
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        fontStyle = new GUIStyle("label");
        fontStyle.normal.textColor = Color.white;
        // The font scales with screen height: 30 at 1080 pixels, so a 720-pixel screen gives 20.
        fontStyle.fontSize = (int)(Screen.height / (float)1080 * 30);
    }
    void Update()
    {
        // frames is zero only at the start of a window, so min/max cover one window; the extreme
        // sentinels make the first dt replace both.
        if (frames == 0) {
            minTime = float.MaxValue;
            maxTime = float.MinValue;
        }
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        float dt = timeNow - preTime;
        preTime = timeNow;
        if (minTime > dt) {
            minTime = dt;
        }
        if (maxTime < dt) {
            maxTime = dt;
        }
        if (timeNow > lastInterval + updateInterval) {
            // Example: 31 frames counted over 0.52 s gives about 59.62.
            fps = (float)frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
