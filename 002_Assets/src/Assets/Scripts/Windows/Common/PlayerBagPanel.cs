/*
 * Player inventory window. The chosen type toggle filters and sorts the main player's items, and
 * one toggle cell is built per item, keyed by item index. Item-count events refresh a shown cell,
 * or destroy it when its count reaches zero. Selecting a cell fills the info panel. For skill
 * pieces, it also shows a merge button while the matching skill is not owned. OnOpen and OnClose
 * reset both toggle groups.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBagPanel : MonoBehaviour, IWindowHandler {
    public ItemInfoDialog myInfoPanel;
    public Transform mySlot;
    public UIToggleGroup myToggle;
    public GameObject myItemPrefab;

    public Button mySkillMergeBtn;

    /// <summary>
    /// Cell objects keyed by ItemData.ItemIndex; index is also the key the count event uses.
    /// </summary>
    Dictionary<int, GameObject> Icons = new Dictionary<int, GameObject>();
    private ItemData myItemData;

    private void Awake()
    {
        mySkillMergeBtn.onClick.AddListener(OnSkillMergeBtnClick);
        // Subscribed in Awake and removed in OnDestroy, so updates arrive even while the panel is
        // hidden.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    private void Start()
    {
        myToggle.onToggleChanged += MyToggle_onToggleChanged;
        // Builds the list for a toggle already selected before the handler was attached.
        if (myToggle.CurrentSelect != null)
        {
            MyToggle_onToggleChanged(myToggle.CurrentSelect);
        }
    }

    private void OnDestroy()
    {
        myToggle.onToggleChanged -= MyToggle_onToggleChanged;
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        GameObject iconObj;
        // Events for items not shown under the current tab are ignored.
        if (!Icons.TryGetValue(index, out iconObj))
        {
            return;
        }

        // A count of zero removes the cell entirely rather than showing 0.
        if (count == 0)
        {
            Destroy(iconObj);
            Icons.Remove(index);
        }
        else
        {
            ItemData itemData = MeManager.MainPlayer.GetItem(index);
            PlayerBagPanelItem item = iconObj.GetComponent<PlayerBagPanelItem>();
            item.Init(itemData);
        }
    }

    private void OnSkillMergeBtnClick()
    {
        SkillMergeConfirmDialog dialog = WindowManager.Instance.Popup(WindowName.SKILL_MERGE_CONFIRM_DIALOG, true).GetComponent<SkillMergeConfirmDialog>();
        // The skill id is the piece id minus SKILL_PIECE_OFFSET; after a confirmed merge the
        // button hides because the skill is now owned.
        dialog.Init(myItemData.Id - SkillManager.SKILL_PIECE_OFFSET, () => { mySkillMergeBtn.gameObject.SetActive(false); });
    }

    private void MyToggle_onToggleChanged(GameObject obj)
    {
        ItemTypesToggle toggle = obj.GetComponent<ItemTypesToggle>();
        List<ItemData> itemList = GetItems(toggle.myTypes);
        InitByItems(itemList);
    }

    private void InitByItems(List<ItemData> itemList)
    {
        // Every old cell is destroyed before rebuilding, so switching tabs never leaves stale
        // cells.
        foreach (var pair in Icons)
        {
            Destroy(pair.Value);
        }
        Icons.Clear();

        foreach (ItemData item in itemList)
        {
            GameObject obj = UIUtils.Instantiate(myItemPrefab, mySlot, false);
            obj.SetActive(true);
            PlayerBagPanelItem ui = obj.GetComponent<PlayerBagPanelItem>();
            ui.Init(item);
            // Dictionary.Add throws if two items share an ItemIndex.
            Icons.Add(item.ItemIndex, obj);
            Toggle toggle = obj.GetComponent<Toggle>();
            // Each cell's listener captures its own ItemData, so the handler always receives the
            // matching item.
            toggle.onValueChanged.AddListener((bool value) => { HandleIconClick(value, item); });
        }
    }

    private void HandleIconClick(bool value, ItemData itemData)
    {
        // Only the toggle turning on acts; the off event of the previously selected cell is
        // ignored.
        if (value)
        {
            myItemData = itemData;
            myInfoPanel.gameObject.SetActive(true);
            myInfoPanel.Init(itemData.Info.ClassId, 0);
            // The button starts hidden for every item and is re-shown only for skill pieces.
            mySkillMergeBtn.gameObject.SetActive(false);
            if (Const.SkillPieceTypes.Contains(itemData.Info.ItemType))
            {
                // Visible only while the player lacks at least one of the skill this piece merges
                // into.
                mySkillMergeBtn.gameObject.SetActive(!MeManager.MainPlayer.HasItem(itemData.Id - SkillManager.SKILL_PIECE_OFFSET, 1));
                mySkillMergeBtn.GetComponent<SkillCanMergeRedDotItem>().Init(itemData.Id);
            }
        }
    }

    /// <summary>
    /// Returns the player's items whose type is in types, skipping items without info, sorted for
    /// display.
    /// </summary>
    private List<ItemData> GetItems(List<ItemType> types)
    {
        List<ItemData> result = new List<ItemData>();
        foreach (var pair in MeManager.MainPlayer.Items)
        {
            if (pair.Value.Info == null)
            {
                continue;
            }
            if (types.Contains(pair.Value.Info.ItemType))
            {
                result.Add(pair.Value);
            }
        }

        // When both items are equipment, a weighted difference puts equipped items first, then
        // higher Rank, UpgradeLevel, refine times and Level. For example, if r is equipped and l
        // is not, the result is +1000000000, so l sorts after r. Any other pair uses the else
        // branch, including one equipment item against one non-equipment item.
        result.Sort((l, r) => {
            if (Const.EquipTypes.Contains(l.Info.ItemType) && Const.EquipTypes.Contains(r.Info.ItemType))
            {
                ItemParamEquip paramL = l.GetParam<ItemParamEquip>();
                ItemParamEquip paramR = r.GetParam<ItemParamEquip>();

                bool lIsEquiped = MeManager.MainPlayer.Equips.ContainsValue(l.ItemIndex);
                return
                    (Convert.ToInt32(MeManager.MainPlayer.Equips.ContainsValue(r.ItemIndex))
                     - Convert.ToInt32(lIsEquiped)) * 1000000000
                    + (r.Info.Rank - l.Info.Rank) * 10000000
                    + (paramR.UpgradeLevel - paramL.UpgradeLevel) * 100000
                    + (paramR.GetRefineTimes() - paramL.GetRefineTimes()) * 1000
                    + (paramR.Level - paramL.Level)
                    ;
            }
            else
            {
                // Ordered by position of the type in types, then higher Quality, then higher
                // ClassId; e.g. type indices 0 and 1 give -100000, so l comes first.
                return (types.IndexOf(l.Info.ItemType) - types.IndexOf(r.Info.ItemType)) * 100000
                    + ((int)r.Info.Quality - (int)l.Info.Quality) * 1000
                    + r.Info.ClassId - l.Info.ClassId;
            }
        });

        return result;
    }

    #region IWindowHandler 接口实现

    public void OnOpen() {
        // Makes each toggle group hold a valid selection when the window opens.
        myToggle.myGroup.EnsureValidState();
        mySlot.GetComponent<ToggleGroup>().EnsureValidState();
    }

    public void OnClose() {
        // Clears both groups on close, so no cell or tab stays selected for the next open.
        myToggle.myGroup.SetAllTogglesOff(true);
        mySlot.GetComponent<ToggleGroup>().SetAllTogglesOff(true);
    }

    #endregion
}
