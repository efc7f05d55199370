/*
 * Scene-wide color lookup reached through the static Instance, which Awake sets and OnDestroy
 * clears, so callers must run after Awake and before the object is destroyed. A quality color is
 * found by the type's position in myTypes, which picks the ColorList at the same position in
 * myColors; the quality value then indexes that inner list. Difficulty colors use the same
 * parallel-list scheme. WrapColor builds rich-text color tags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorList
{
    public List<Color> myColors;
}

public class GlobalColors : MonoBehaviour
{
    public static GlobalColors Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public List<QualityColorType> myTypes;
    public List<ColorList> myColors;

    public List<Common.Difficulty> myDifficultys;
    public List<Color> myDifficultyColors;

    public Color myMeCharacterColor;
    public Color myFriendCharacterColor;
    public Color myEnemyCharacterColor;

    /// <summary>
    /// Default red that ItemIcon.SetBottomRequireCount uses for counts below the requirement; it
    /// can be changed in the inspector.
    /// </summary>
    public Color Red = new Color32(233, 0, 0, 255);

    public Color Black = new Color32(34, 34, 34, 255);

    public Color White = new Color32(217, 217, 217, 255);

    /// 根据品质获得颜色
    public Color GetColorByQuality(QualityColorType type, Common.Quality quality)
    {
        // myTypes and myColors are parallel lists, so they must stay in the same order and length.
        var index = myTypes.IndexOf(type);
        var colorList = myColors[index];
        return colorList.myColors[(int)quality];
    }

    public static string WrapColor(string origin, Color32 color)
    {
        // Each channel is written as two uppercase hex digits in RGBA order; for example (233, 0,
        // 0, 255) gives "<color=#E90000FF>".
        return "<color=#" + string.Format(
            "{0:X2}{1:X2}{2:X2}{3:X2}",
            color.r,
            color.g,
            color.b,
            color.a
            ) + ">" + origin + "</color>";
    }

    public Color GetColorByDifficulty(Common.Difficulty d)
    {
        var index = myDifficultys.IndexOf(d);
        // A difficulty that is not listed falls back to black instead of indexing the color list.
        if (index < 0)
        {
            return Color.black;
        }
        return myDifficultyColors[index];
    }
}
