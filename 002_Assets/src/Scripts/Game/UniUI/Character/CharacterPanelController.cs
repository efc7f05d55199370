/*
 * Coordinates the character screen. A back button returns the screen to the main character panel,
 * and every other sub-panel is shown only on demand. Each public entry point sets the localized
 * title, shows the back button, swaps the main panel for one sub-panel and then initializes that
 * sub-panel. MyBackBtn_OnBack undoes all of this, and it also runs on disable, so the screen
 * always reopens on the main panel. Awake subscribes to the back button and OnDestroy
 * unsubscribes.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelController : MonoBehaviour
{
    public Text myTitleText;
    public CommonBackBtn myBackBtn;

    [Header("角色")]
    public CharacterPanel myCharacterPanel;
    public CharacterUpgradePanel myCharacterUpgradePanel;

    [Header("技能")]
    public CharacterPanelChangeSkillPanel myChangeSkillPanel;
    public SkillPanel mySkillUpgradePanel;

    [Header("法宝")]
    public CharacterPanelChangeEquipPanel myChangeEquipPanel;
    public EquipPanel myEquipUpgradePanel;

    protected CSLeaker __leaker;

    private void Awake()
    {
        myBackBtn.OnBack += MyBackBtn_OnBack;
        __leaker = CSLeaker.Create(this);
    }

    private void OnDisable()
    {
        // Resetting here means that the next time the panel is enabled it starts on the main
        // character view, not on whichever sub-panel was open last.
        MyBackBtn_OnBack();
    }

    private void OnDestroy()
    {
        myBackBtn.OnBack -= MyBackBtn_OnBack;
    }

    /// <summary>
    /// Restores the default view. The title is cleared, the back button is hidden, only
    /// myCharacterPanel is active and all six sub-panels are switched off. Sub-panels also call
    /// this as their completion callback.
    /// </summary>
    public void MyBackBtn_OnBack()
    {
        myTitleText.text = string.Empty;
        myBackBtn.HideBackObj();
        myCharacterPanel.gameObject.SetActive(true);
        myCharacterUpgradePanel.gameObject.SetActive(false);
        myChangeSkillPanel.gameObject.SetActive(false);
        mySkillUpgradePanel.gameObject.SetActive(false);
        myChangeEquipPanel.gameObject.SetActive(false);
        myEquipUpgradePanel.gameObject.SetActive(false);
    }

    public void CharacterUpgrade()
    {
        // No Init call follows, so the upgrade panel must build its own content when it is
        // activated.
        myTitleText.text = LanguageManager.Instance.GetText("CharacterUpgradePanel.Title");
        myBackBtn.ShowBackObj();
        myCharacterUpgradePanel.gameObject.SetActive(true);
        myCharacterPanel.gameObject.SetActive(false);
    }

    public void ChangeSkill(ItemType skillKind, int index, int slot)
    {
        myTitleText.text = LanguageManager.Instance.GetText("CharacterPanel.ChangeSkill");
        myBackBtn.ShowBackObj();
        myChangeSkillPanel.gameObject.SetActive(true);
        myCharacterPanel.gameObject.SetActive(false);
        // Init runs after SetActive(true). On the first activation, Unity runs the sub-panel's
        // Awake, which hooks its listeners, before Init fills the sub-panel.
        myChangeSkillPanel.Init(skillKind, index, slot);
    }

    public void UpgradeSkill(ItemType skillKind, int index, int slot)
    {
        myTitleText.text = LanguageManager.Instance.GetText("SkillPanel.Title");
        myBackBtn.ShowBackObj();
        mySkillUpgradePanel.gameObject.SetActive(true);
        myCharacterPanel.gameObject.SetActive(false);
        mySkillUpgradePanel.Init(skillKind, index, slot);
    }

    public void ChangeEquip(EquipPos pos, int index)
    {
        myTitleText.text = LanguageManager.Instance.GetText("CharacterPanel.ChangeEquip");
        myBackBtn.ShowBackObj();
        myChangeEquipPanel.gameObject.SetActive(true);
        myCharacterPanel.gameObject.SetActive(false);
        myChangeEquipPanel.Init(pos, index);
    }

    public void UpgradeEquip(EquipPos pos, int index)
    {
        myTitleText.text = LanguageManager.Instance.GetText("EquipPanel.Title");
        myBackBtn.ShowBackObj();
        myEquipUpgradePanel.gameObject.SetActive(true);
        myCharacterPanel.gameObject.SetActive(false);
        myEquipUpgradePanel.Init(pos, index);
    }
}
