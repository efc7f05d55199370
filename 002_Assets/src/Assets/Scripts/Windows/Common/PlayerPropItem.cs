/*
 * Shows one property row, as a single value or as a from/to preview. The text is stored by Init
 * and applied at once, or with instant false deferred to PlayEffect. PlayEffect shows an effect
 * object, swaps the text partway through and hides the effect at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPropItem : MonoBehaviour {
    public Image myBg; // 暂时不用
    public Text myPropTypeText;

    [Header("无预览时显示")]
    public Text myPropValueText;

    [Header("有预览时显示")]
    public GameObject myPropPreviewObj;
    public Text myPropValueFromText;
    public Text myPropValueToText;

    public float myChangeTextTime = 0.2f;
    /// <summary>
    /// The text changes myChangeTextTime into the effect and the effect ends at myEffectDuration;
    /// defaults 0.2 and 0.55 leave 0.35 seconds after the swap.
    /// </summary>
    public float myEffectDuration = 0.55f;
    public GameObject myEffectPrefab;

    private GameObject myEffect;

    private string myPropFromValue;
    private string myPropToValue;

    [System.NonSerialized]
    public string PropType;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(Common.PropType propType, int value, int nextValue = -1, bool instant = true)
    {
        // The name key is "PropType." plus the enum name, e.g. "PropType.Attack", translated in
        // the string overload.
        string propText = typeof(Common.PropType).Name + "." + propType.ToString();
        string propValueText = Common.PropCfgManager.Instance.GetText(propType, value);

        string propValueNextText = "";
        // nextValue -1 or equal to value means no preview, leaving the next text empty.
        if (nextValue != -1 && nextValue != value)
        {
            propValueNextText = Common.PropCfgManager.Instance.GetText(propType, nextValue);
        }

        Init(propText, propValueText, propValueNextText, instant);
    }

    public void Init(string propName, string value, string nextValue = "", bool instant = true)
    {
        if (myPropTypeText != null)
        {
            myPropTypeText.text = LanguageManager.Instance.GetText(propName);
        }

        myPropFromValue = value;
        myPropToValue = nextValue;
        // With instant false, only PlayEffect applies the stored text.
        if (instant)
        {
            ApplyText();
        }
    }

    private void ApplyText()
    {
        // The preview shows only when a next value exists and differs from the current one.
        if (!string.IsNullOrEmpty(myPropToValue) && myPropFromValue != myPropToValue)
        {
            myPropPreviewObj.SetActive(true);
            myPropValueText.gameObject.SetActive(false);
            myPropValueFromText.text = myPropFromValue;
            myPropValueToText.text = myPropToValue;
        }
        else
        {
            myPropPreviewObj.SetActive(false);
            myPropValueText.gameObject.SetActive(true);
            myPropValueText.text = myPropFromValue;
        }
    }

    public IEnumerator PlayEffect()
    {
        // The effect object is created once and reused on later plays.
        if (myEffectPrefab != null && myEffect == null)
        {
            myEffect = UIUtils.Instantiate(myEffectPrefab, transform, false);
        }
        // Without an effect object this coroutine does nothing, including not applying the text.
        if (myEffect != null)
        {
            myEffect.SetActive(true);

            yield return new WaitForSeconds(myChangeTextTime);
            
            ApplyText();

            // Waits the remainder so the whole effect lasts myEffectDuration.
            yield return new WaitForSeconds(myEffectDuration - myChangeTextTime);

            myEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the effect without applying pending text.
    /// </summary>
    public void StopEffect()
    {
        if (myEffect != null)
        {
            myEffect.SetActive(false);
        }
    }
}
