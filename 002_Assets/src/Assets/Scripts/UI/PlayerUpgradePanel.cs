/*
 * Drives the Jingjie breakthrough panel. RefreshDetailPanel runs on enable, on level changes, and
 * when the count of a material needed for the next Jingjie changes. It looks up the current and
 * next Jingjie info, shows the names, the level against the cap, every base property before and
 * after, and one material row per required item. It then caches IsMatEnough and IsLevelEnough,
 * which set the button, the level hint and the red dot. The click handler checks the flags again
 * before sending the upgrade, and on success it redraws and opens UpgradeConfirmDialog.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CharacterUpgradePanel : PlayerUIBase
{
    public Text myJingjieText;
    public Text myNextJingjieText;
    public MultiLanguageText myJingjieLevelText;
    public MultiLanguageText myJingjieUnlockLevelText;
    public Transform myJingjieUpPropSlot;
    public GameObject myJingjieUpPropPrefab;
    public Button myJingjieUpBtn;
    public GameObject myLevelNotEnoughObj;
    public Transform myMaterialSlot;
    public GameObject myMaterialPrefab;

    [Rename("突破按钮红点")]
    public GameObject myRedDotObj;

    /// <summary>
    /// A null PlayerNextJingjieInfo stands for having no next Jingjie; the item-count handler
    /// checks it before use.
    /// </summary>
    private PlayerJingjieInfo PlayerJingjieInfo;
    private PlayerJingjieInfo PlayerNextJingjieInfo;

    private bool IsMatEnough;
    private bool IsLevelEnough;

    public void Awake()
    {
        myJingjieUpBtn.onClick.AddListener(OnJingjieUpBtnClick);
    }

    private void MyBackBtn_OnBack()
    {
        gameObject.SetActive(false);
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        RefreshDetailPanel();
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Before the first refresh, or with no next Jingjie, there are no required items to watch.
        if (PlayerNextJingjieInfo == null)
            return;

        // Only changes to items the next Jingjie requires trigger a redraw.
        if (PlayerNextJingjieInfo.Items.ContainsKey(id))
            RefreshDetailPanel();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unsubscribing is skipped when MeManager.MainPlayer is already null.
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
    }

    private void OnEnable()
    {
        RefreshDetailPanel();
    }

    private void RefreshDetailPanel()
    {
        var player = MeManager.MainPlayer;
        PlayerJingjieInfo = PlayerJingjieManager.Instance.GetInfo(player.Jingjie);
        // The next Jingjie is the enum value plus one.
        PlayerNextJingjieInfo = PlayerJingjieManager.Instance.GetInfo((Jingjie)((int)player.Jingjie + 1));
        // When the next Jingjie has no info, only the current name is written and the button is
        // made non-interactive. The other widgets keep whatever they last showed.
        if (PlayerNextJingjieInfo == null)
        {
            myJingjieText.text = LanguageManager.Instance.GetEnumName(player.Jingjie);
            myJingjieUpBtn.interactable = false;
            return;
        }
        myJingjieText.text = LanguageManager.Instance.GetEnumName(PlayerJingjieInfo.Jingjie);
        myNextJingjieText.text = LanguageManager.Instance.GetEnumName(PlayerNextJingjieInfo.Jingjie);
        myJingjieLevelText.Format(player.Level, PlayerJingjieInfo.LevelLimit);
        myJingjieUnlockLevelText.Format(PlayerNextJingjieInfo.LevelLimit);

        UIUtils.DestroyActivedChildren(myJingjieUpPropSlot);
        // Both property sets use the current level, so only the Jingjie step differs between them.
        var oldProps = BattleFormula.CalcCharacterProps(player.Profession, player.Level, player.Jingjie, player.Qi);
        var newProps = BattleFormula.CalcCharacterProps(player.Profession, player.Level, player.Jingjie + 1, player.Qi);
        var i = 0;
        // Unlike the confirm dialogs, this loop lists every base property, including unchanged
        // ones, and stripes by every row.
        foreach (var propType in PropCfgManager.Instance.GetPropsByCatalog(PropCatalog.Base))
        {
            var go = UIUtils.Instantiate(myJingjieUpPropPrefab, myJingjieUpPropSlot);
            go.SetActive(true);

            var oldValue = BattleFormula.GetRawProp(oldProps, propType);
            var nextValue = BattleFormula.GetRawProp(newProps, propType);
            go.GetComponent<PlayerPropItem>().Init(propType, oldValue, nextValue);
            if (i++ % 2 != 0)
            {
                go.GetComponent<Image>().enabled = false;
            }
        }

        // Material rows from the previous refresh are removed before the rows for the current
        // requirements are built.
        UIUtils.DestroyActivedChildren(myMaterialSlot.transform);
        foreach (var pair in PlayerNextJingjieInfo.Items)
        {
            var go = UIUtils.Instantiate(myMaterialPrefab, myMaterialSlot);
            var unit = go.GetComponent<CharacterUpgradePanelMaterialItem>();
            unit.Init(pair.Key, pair.Value);
            go.SetActive(true);
        }

        IsMatEnough = player.HasItems(PlayerNextJingjieInfo.Items);
        // The level must equal the current Jingjie's LevelLimit exactly, for example level 30 with
        // a limit of 30.
        IsLevelEnough = player.Level == PlayerJingjieInfo.LevelLimit;

        // A material shortage leaves the button visible; the click handler reports the shortage
        // with a system message.
        myJingjieUpBtn.gameObject.SetActive(IsLevelEnough);
        myLevelNotEnoughObj.SetActive(!IsLevelEnough);
        
        myRedDotObj.SetActive(IsMatEnough && IsLevelEnough);
    }

    private void OnJingjieUpBtnClick()
    {
        if (!IsMatEnough)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("CharacterUpgradePanel.MatNotEnough"));
            return;
        }
        if (!IsLevelEnough)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("CharacterUpgradePanel.LevelNotEnough"));
            return;
        }
        OperPlayerUpgrade.DoOperation((ec) =>
        {
            // A non-zero code from the operation leaves the panel unchanged.
            if (ec != 0)
                return;

            RefreshDetailPanel();
            // After a successful upgrade the player's Jingjie is the new one, so Jingjie - 1 is
            // the one just left.
            WindowManager.Instance.Popup(WindowName.UPGRADE_CONFIRM_DIALOG).GetComponent<UpgradeConfirmDialog>().Init(MeManager.MainPlayer.Jingjie - 1, MeManager.MainPlayer.Jingjie);
        });
    }
}
