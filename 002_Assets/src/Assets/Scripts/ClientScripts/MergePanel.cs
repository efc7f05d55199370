/*
 * Hosts the item merge screen and switches between two views: a tab view with a center item, and a
 * list of merge formulas. A chosen item is forwarded to the detail panel. ItemId holds the last
 * item passed to ShowDetailPanel, and the list panel reads it to preselect its entry.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MergePanel : PlayerUIBase
{
    public CommonTabPanel myTabPanel;
    public CommonBackBtn myBackBtn;
    public Button myHideBtn;

    public ItemIconQuality myCenterItem;
    public MergePanelMergeListPanel myListPanel;
    public MergePanelDetailPanel myDetailPanel;

    public int ItemId { get; private set; }

    void Awake()
    {
        // -1 marks that no item has been chosen yet, so no list entry starts selected.
        ItemId = -1;
        myCenterItem.GetComponent<Toggle>().onValueChanged.AddListener((value) => { ShowListPanel(); });
        myHideBtn.onClick.AddListener(HideListPanel);
    }

    private void OnEnable()
    {
        // These handlers are added here and removed in OnDisable, so they are registered only
        // while the panel is enabled.
        myTabPanel.myListBtn.onClick.AddListener(ShowListPanel);
        myBackBtn.OnBack += MyBackBtn_OnBack;
    }

    void OnDisable()
    {
        myTabPanel.myListBtn.onClick.RemoveListener(ShowListPanel);
        myBackBtn.OnBack -= MyBackBtn_OnBack;
    }

    private void MyBackBtn_OnBack()
    {
        WindowSwitchManager.Instance.CloseLast();
    }

    public void ShowDetailPanel(int itemId, int requireCount = 0)
    {
        ItemId = itemId;
        myCenterItem.Init(itemId);
        myDetailPanel.gameObject.SetActive(true);
        myDetailPanel.Init(itemId, requireCount);
    }

    public void ShowListPanel()
    {
        myTabPanel.gameObject.SetActive(false);
        myCenterItem.gameObject.SetActive(false);
        myListPanel.gameObject.SetActive(true);
    }

    public void HideListPanel()
    {
        myTabPanel.gameObject.SetActive(true);
        myCenterItem.gameObject.SetActive(true);
        myListPanel.gameObject.SetActive(false);
    }
}
