/*
 * Shows the rewards of a finished game. OnEnable takes the level and exp snapshot from GameEndUI,
 * sets the level text and bar, and registers HandleAward. When an award message for the current
 * game's end arrives, PlayReward builds one DOTween sequence. The sequence first animates the exp
 * bar, including level-ups, then reveals the diamond, money and ganwu rows and instantiates the
 * remaining items. A level-up dialog pops after the exp animation if any level was gained, and
 * OnDisable removes the handler.
 */
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameAwardPanel : GameUIBase
{
    public GameEndUI myEndUI;
    public Transform myAwardSlot;
    public GameObject myMoneyObj;
    [Rename("等级")]
    public MultiLanguageText myLevelText;
    [Rename("经验条")]
    public Slider myExpSlider;
    [Rename("升级戳")]
    public GameObject myLevelUpGo;
    [Rename("经验条播放时间")]
    public float myExpSliderPlayTime = 1f;
    public Text myMoneyText;
    public GameObject myDiamonObj;
    public Text myDiamonText;
    public GameObject myGanwuObj;
    public Text myGanwuText;

    public Text myExpText;

    private int myLevel;
    private int myExp;

    /// <summary>
    /// Animates the exp gain by tweening a local counter from 0 to exp over myExpSliderPlayTime
    /// seconds. Each update re-reads the thresholds for the current myLevel, so they change after
    /// every level-up. Example: myExp 50, curExp 0, levelUpExp 100 and current 30 give a fill of
    /// (50 - 0 + 30) / 100 = 0.8.
    /// </summary>
    private Tween PlayExp(int exp)
    {
        int current = 0;
        int preLevel = myLevel;
        // Declared before the assignment so the OnUpdate callback can capture it and call Complete
        // on the running tween.
        Tween tween = null;
        tween = DOTween.To(() => { return current; }, x => { current = x; }, exp, myExpSliderPlayTime)
               .SetEase(Ease.Linear)
               .OnUpdate(() =>
           {
               int levelUpExp = LevelExpManager.Instance.GetLevelUpExp(LevelExpManager.PLAYER_LEVEL_UP_ID, myLevel);
               int curExp = LevelExpManager.Instance.GetExp(LevelExpManager.PLAYER_LEVEL_UP_ID, myLevel);
               myExpSlider.value = Mathf.Clamp((myExp - curExp + current) * 1f / levelUpExp, 0, 1);
               // A full bar levels up while myLevel is below the limit of the player's jingjie. At
               // the limit the tween is completed early, which skips the rest of the counter and
               // fires OnComplete.
               if (myExpSlider.value == 1)
               {
                   int jingjieLimit = PlayerJingjieManager.Instance.GetInfo(MeManager.MainPlayer.Jingjie).LevelLimit;
                   if (myLevel < jingjieLimit)
                   {
                       myLevelUpGo.SetActive(true);
                       myExpSlider.value = 0;
                       myLevel++;
                       myLevelText.Format(myLevel, jingjieLimit);
                   }
                   else
                   {
                       tween.Complete();
                   }
               }
           }).OnComplete(() =>
           {
               // preLevel was captured when the tween was built, so the dialog only pops when at
               // least one level was gained.
               if (preLevel != myLevel)
               {
                   var ui = WindowManager.Instance.Popup(WindowName.LEVEL_UP_CONFIRM_DIALOG, true)
                          .GetComponent<LevelUpConfirmDialog>();
                   ui.Init(preLevel, myLevel);
               }
           });

        return tween;
    }

    private void PlayReward(PlayerAwardMsg msg)
    {
        // Steps are appended in a fixed order: exp animation, diamonds, money, ganwu, then every
        // other award item. Each non-exp step is followed by a 0.1 second pause.
        Sequence seq = DOTween.Sequence();
        // Find returns the first matching entry or null, so only one award per special id is shown
        // this way.
        var award = msg.DataList.Find((data) => { return data.Id == Const.PlayerExpItemId; });
        if (award != null)
        {
            myExpText.gameObject.SetActive(true);
            myExpText.text = string.Format("+{0}", award.Amount);
            seq.Append(PlayExp(award.Amount));
        }
        award = msg.DataList.Find((data) => { return data.Id == Const.DiamonId; });
        if (award != null)
        {
            // Copied into a local because award is reassigned below, and the deferred callback
            // would otherwise read the later value.
            var diamon = award;
            seq.AppendCallback(() =>
            {
                myDiamonObj.SetActive(true);
                myDiamonText.text = string.Format("+{0}", diamon.Amount);
            }).AppendInterval(0.1f);
        }
        award = msg.DataList.Find((data) => { return data.Id == Const.MoneyId; });
        if (award != null)
        {
            var money = award;
            seq.AppendCallback(() =>
            {
                myMoneyObj.SetActive(true);
                myMoneyText.text = string.Format("+{0}", money.Amount);
            }).AppendInterval(0.1f);
        }
        award = msg.DataList.Find((data) => { return data.Id == Const.GanwuId; });
        if (award != null)
        {
            // This callback reads award directly; it still holds the ganwu entry only because
            // award is not reassigned after this point.
            seq.AppendCallback(() =>
            {
                myGanwuObj.SetActive(true);
                myGanwuText.text = string.Format("+{0}", award.Amount);
            }).AppendInterval(0.1f);
        }
        // Each remaining item gets its own callback, which instantiates it into myAwardSlot.
        foreach (var awardData in msg.DataList)
        {
            if (
                awardData.Id != Const.PlayerExpItemId &&
                awardData.Id != Const.GanwuId &&
                awardData.Id != Const.MoneyId &&
                awardData.Id != Const.DiamonId)
            {
                seq.AppendCallback(() => { ItemIconManager.Instance.InstantiateAward(myAwardSlot, awardData); }).AppendInterval(0.1f);
            }
        }
        seq.Play();
    }

    void OnEnable()
    {
        // Starting values come from the GameEndUI snapshot, and the exp animation builds on top of
        // them.
        myLevel = myEndUI.myLevel;
        myExp = myEndUI.myExp;
        int jingjieLimit = PlayerJingjieManager.Instance.GetInfo(MeManager.MainPlayer.Jingjie).LevelLimit;
        myLevelText.Format(myLevel, jingjieLimit);
        myExpSlider.value = myExp * 1f / LevelExpManager.Instance.GetLevelUpExp(LevelExpManager.PLAYER_LEVEL_UP_ID, myLevel);

        // Registration lasts while the panel is enabled; OnDisable removes it.
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    /// <summary>
    /// Claims an award message only when it comes from a game end whose game id matches the current
    /// game, then plays it. Any other message returns false untouched.
    /// </summary>
    private bool HandleAward(PlayerAwardMsg msg)
    {
        if (msg.SourceData.SourceOperate != Common.SourceOperate.GameEnd)
        {
            return false;
        }
        var data = msg.SourceData as Common.AsGameEnd;
        if (data == null)
        {
            return false;
        }
        if (data.GameId != MeManager.MainGame.Container.Id)
        {
            return false;
        }
        PlayReward(msg);
        return true;
    }

    void OnDisable()
    {
        if (AwardManager.Instance != null)
        {
            AwardManager.Instance.RemoveHandler(HandleAward);
        }
    }
}
