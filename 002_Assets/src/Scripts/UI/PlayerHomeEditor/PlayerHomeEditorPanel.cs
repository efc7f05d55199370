/*
 * Window for editing the player's home furniture. Awake creates the editor object from a prefab,
 * links it back to this panel, wires the buttons and prepares one empty id list per furniture
 * type. OnOpen enters edit mode, rebuilds those lists from the player's furniture items and hides
 * the home UI. Type buttons switch which list is shown as entries under myItemSlot. Save and exit
 * both leave edit mode, passing true or false, restore the home UI and close the window; the
 * editor object is destroyed along with the panel.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHomeEditorPanel : MonoBehaviour, IWindowHandler
{
    public Button mySaveBtn;
    public Button myExitBtn;
    public GameObject myCannotSaveHint;
    public Button myPickUpBtn;
    public AttachToObjUI myContextMenu;
    public PlayerHomeEditor myHomeEditor;
    public GameObject myHomeEditorPrefab;
    public Transform myItemSlot;
    public GameObject myItemPrefab;
    /// <summary>
    /// Parallel to myTypesList: button i selects type i.
    /// </summary>
    public List<Button> myTypesButtonList;
    public List<HomeFurnitureType> myTypesList;

    private HomeFurnitureType currentFurnitureType;
    private Dictionary<HomeFurnitureType, List<int>> homeFurnitureType2ClassIds = new Dictionary<HomeFurnitureType, List<int>>();

    protected CSLeaker __leaker;

    public void Awake()
    {
        __leaker = CSLeaker.Create(this);

        GameObject go = GameObject.Instantiate(myHomeEditorPrefab);
        myHomeEditor = go.GetComponent<PlayerHomeEditor>();
        myHomeEditor.myEditorPanel = this;

        // The template stays inactive; each clone is activated after its Init.
        myItemPrefab.SetActive(false);

        mySaveBtn.onClick.AddListener(OnSaveBtnClick);
        myExitBtn.onClick.AddListener(OnExitBtnClick);
        myPickUpBtn.onClick.AddListener(OnPickUpBtnClick);

        for (int i = 0; i < myTypesButtonList.Count; i++)
        {
            // Copied so that each listener captures its own index instead of the shared loop
            // variable.
            int index = i;
            myTypesButtonList[i].onClick.AddListener(() =>
            {
                SelectType(myTypesList[index]);
            });
        }

        foreach (HomeFurnitureType type in myTypesList)
        {
            homeFurnitureType2ClassIds.Add(type, new List<int>());
        }

        // Requires at least one type; the first one is selected by default.
        currentFurnitureType = myTypesList[0];
    }

    private void OnDestroy()
    {
        if (myHomeEditor != null)
        {
            GameObject.Destroy(myHomeEditor.gameObject);
        }
    }

    public void OnCheckPos(bool valid)
    {
        // Saving is enabled only while the placement is valid, and the hint shows otherwise.
        mySaveBtn.interactable = valid;
        myCannotSaveHint.SetActive(!valid);
    }

    private void OnPickUpBtnClick()
    {
        myHomeEditor.RemoveSelectedFurniture();
    }

    private void OnSaveBtnClick()
    {
        myHomeEditor.ExitEditorMode(true);
        HomeUIRoot.Instance.ShowUI();
        WindowManager.Instance.Close(gameObject);
    }

    private void OnExitBtnClick()
    {
        myHomeEditor.ExitEditorMode(false);
        HomeUIRoot.Instance.ShowUI();
        WindowManager.Instance.Close(gameObject);
    }

    public void OnOpen()
    {
        myHomeEditor.EnterEditorMode();

        Init();

        HomeUIRoot.Instance.HideUI();
    }

    public void OnClose()
    {
    }

    private void Init()
    {
        foreach (HomeFurnitureType type in myTypesList)
        {
            homeFurnitureType2ClassIds[type].Clear();
        }

        Dictionary<int, List<int>> itemGidsDict = MeManager.MainPlayer.FindItemsByType(ItemType.HomeFurniture);
        foreach (KeyValuePair<int, List<int>> kvp in itemGidsDict)
        {
            // Each furniture class must map to exactly one item. At the first class that does not,
            // an error is logged and the rebuild stops, leaving the lists partly filled and not
            // refreshed.
            if (kvp.Value.Count != 1)
            {
                LogUtils.Error($"家具不可叠加，数量应该为1。classId:{kvp.Key}");
                return;
            }

            ItemData itemData = MeManager.Instance.Player.GetItem(kvp.Value[0]);
            HomeFurnitureInfo cfg = HomeFurnitureManager.Instance.GetInfo(itemData.Id);
            // Furniture of a type that has no tab here is skipped.
            if (homeFurnitureType2ClassIds.ContainsKey(cfg.FurnitureType))
            {
                homeFurnitureType2ClassIds[cfg.FurnitureType].Add(itemData.Id);
            }
        }

        Refresh();
    }

    public void Refresh()
    {
        SelectType(currentFurnitureType);
    }

    private void SelectType(HomeFurnitureType type)
    {
        currentFurnitureType = type;

        // Counts down and stops before index 0, so the first child is kept; Destroy takes effect
        // at frame end, so removed children still count until then.
        for (int i = myItemSlot.childCount - 1; i > 0; i--)
        {
            GameObject.Destroy(myItemSlot.GetChild(i).gameObject);
        }

        foreach (int classId in homeFurnitureType2ClassIds[type])
        {
            GameObject itemGo = UIUtils.Instantiate(myItemPrefab, myItemSlot, false);
            itemGo.GetComponent<PlayerHomeEditorItem>().Init(classId, this);
            itemGo.SetActive(true);
        }
    }

    public void SetContextMenuStatus(bool active)
    {
        myContextMenu.gameObject.SetActive(active);
    }
}
