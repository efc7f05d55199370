/*
 * Each frame, shows the day time, a fractional hour, as HH:MM; for example, 13.75 gives 13:45.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameTimeUI : MonoBehaviour
{
    public Text myTimeText;

    private void Update()
    {
        float time = GameTimeManager.Instance.GetDayTime();
        int hour = (int)time;
        int minute = (int)((time - hour) * 60);
        myTimeText.text = $"{hour:D2}:{minute:D2}";
    }
}
