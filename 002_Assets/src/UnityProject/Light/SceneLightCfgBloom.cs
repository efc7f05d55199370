/*
 * Bloom settings for one day time: ReadFrom and WriteTo copy the five values to and from a URP
 * Bloom volume component, and _Lerp blends two sets.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

[System.Serializable]
public class SceneLightCfgBloom : SceneLightCfg
{
    public float myThreshold; //阈值（高于次值会出现 泛光）
    public float myIntensity;  //强度
    public float myScatter;    //散焦（半径）
    public Color myTint;       //撒花，撒在了高亮度的物体上（会染色）
    public float myDirtIntensity; //染色的强度

    public void ReadFrom(Bloom bloom)
    {
        myThreshold = bloom.threshold.value;
        myIntensity = bloom.intensity.value;
        myScatter = bloom.scatter.value;
        myTint = bloom.tint.value;
        myDirtIntensity = bloom.dirtIntensity.value;
    }

    public void WriteTo(Bloom bloom)
    {
        bloom.threshold.value = myThreshold;
        bloom.intensity.value = myIntensity;
        bloom.scatter.value = myScatter;
        bloom.tint.value = myTint;
        bloom.dirtIntensity.value = myDirtIntensity;
    }

    /// <summary>
    /// The other config must be a SceneLightCfgBloom; Mathf.Lerp and Color.Lerp clamp t to 0..1, so
    /// intensity 1 to 3 at t 0.25 gives 1.5. The result's myDayTime is left at its default.
    /// </summary>
    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        var toBloom = to as SceneLightCfgBloom;
        return new SceneLightCfgBloom
        {
            myThreshold = Mathf.Lerp(this.myThreshold, toBloom.myThreshold, t),
            myIntensity = Mathf.Lerp(this.myIntensity, toBloom.myIntensity, t),
            myScatter = Mathf.Lerp(this.myScatter, toBloom.myScatter, t),
            myTint = Color.Lerp(this.myTint, toBloom.myTint, t),
            myDirtIntensity = Mathf.Lerp(this.myDirtIntensity, toBloom.myDirtIntensity, t),
        };
    }
}
