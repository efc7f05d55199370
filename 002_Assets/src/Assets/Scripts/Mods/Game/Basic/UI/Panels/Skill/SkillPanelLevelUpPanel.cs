/*
 * Shows the level-up tab: skill name, level, a cost paid in the ganwu item, a stat preview from
 * the current level to the next, and a message when the player's jingjie caps the skill level. The
 * cost is the level-up exp from LevelExpManager, and a click goes through only if the owned ganwu
 * covers it. After the level-up operation calls back, a coroutine redraws the center icon and the
 * prop preview with non-instant values, waits for the prop effect, and then redraws the whole
 * panel. myRefreshed records whether that coroutine reached its end.
 */
using System.Collections;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class SkillPanelLevelUpPanel : MonoBehaviour {
    public SkillPanel mySkillPanel;
    public Text mySkillNameText;
    public Text mySkillLevelText;
    public Text mySkillExpText;
    public Slider mySkillExpSlider;
    public SkillPanelPropPanel myPropPanel;
    public Text mySkillDescText;
    public Text myCostGanwuText;
    public Button myLevelUpBtn;
    public GameObject myCanLevelUpGo;
    public GameObject myJingjieLimitGo;

    ItemData SkillItem;
    ItemParamSkill SkillParam;
    /// <summary>
    /// Computed in RefreshDetailPanel and read on click, so it reflects ganwu at the last refresh.
    /// </summary>
    bool CanLevelUp;
    /// <summary>
    /// Starts false and is false while DelayRefresh runs, so the first click, and any click during
    /// the effect, redraws before sending.
    /// </summary>
    bool myRefreshed;

    protected CSLeaker __leaker;

    void Awake() {
        myLevelUpBtn.onClick.AddListener(OnLevelUpBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    public void InitDetailPanel(ItemData skillItem, ItemParamSkill skillParam) {
        SkillItem = skillItem;
        SkillParam = skillParam;

        RefreshDetailPanel();
    }

    void RefreshDetailPanel() {
        mySkillNameText.text = Formula.GetItemName(SkillItem.Info.ClassId);
        mySkillLevelText.text = SkillParam.Level.ToString();

        // exp stays 0, so with a cost of 120 the text reads "0/120" and the slider sits at 0.
        var exp = 0;
        var maxExp = LevelExpManager.Instance.GetLevelUpExp((int)Domain.Level, SkillParam.Level);
        var myGanwu = MeManager.MainPlayer.GetItemAmount(Const.GanwuId);
        mySkillExpText.text = $"{exp}/{maxExp}";
        mySkillExpSlider.value = exp * 1f / maxExp;
        myCostGanwuText.text = maxExp.ToString();

        // For example, 150 ganwu against a cost of 120 allows the level-up, and 100 does not.
        CanLevelUp = myGanwu >= maxExp;

        // The preview compares the current level with level + 1 at an unchanged rank.
        myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, SkillParam.Level + 1, SkillParam.Rank, true);

        mySkillDescText.text = Formula.GetSkillFunctionDesc(SkillItem.Id, SkillParam.Level, SkillParam.Rank);

        var jingjieInfo = PlayerJingjieManager.Instance.GetInfo(MeManager.MainPlayer.Jingjie);
        // At or above the jingjie's skill level limit, the limit message is shown, formatted with
        // the enum name for the next jingjie (Jingjie + 1).
        if (SkillParam.Level >= jingjieInfo.SkillLevelLimit) {
            myJingjieLimitGo.SetActive(true);
            myCanLevelUpGo.SetActive(false);
            myJingjieLimitGo.GetComponentInChildren<MultiLanguageText>()
                .Format(LanguageManager.Instance.GetEnumName(MeManager.MainPlayer.Jingjie + 1));
        } else {
            myCanLevelUpGo.SetActive(true);
            myJingjieLimitGo.SetActive(false);
        }
    }

    void OnLevelUpBtnClick() {
        if (!CanLevelUp) {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("SkillPanel.GanwuNotEnough"));
            return;
        }

        if (!myRefreshed) {
            RefreshDetailPanel();
        }

        OperPlayerSkillLevelUp.DoOperation(SkillItem.Info.ClassId, () => {
            // Stops any running effect coroutine so that two level-ups in a row do not animate
            // over each other.
            StopAllCoroutines();
            StartCoroutine(DelayRefresh());
        });
    }

    IEnumerator DelayRefresh() {
        myRefreshed = false;

        var param = SkillItem.GetParam<ItemParamSkill>();
        mySkillPanel.myCenterItem.Init(SkillItem.Info.ClassId, () => Formula.Rank2Quality(param.Rank));
        myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, SkillParam.Level + 1, SkillParam.Rank, false);
        // The full refresh runs only after the prop effect finishes, and only then is myRefreshed
        // set back to true.
        yield return myPropPanel.PlayEffect();
        RefreshDetailPanel();

        myRefreshed = true;
    }
}
