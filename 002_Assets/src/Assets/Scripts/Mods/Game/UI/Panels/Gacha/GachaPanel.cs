/*
 * Shows chest-opening results. Two buttons are set up for the same chest, opening 1 and 10 at a
 * time and paid with the diamond item. While enabled, the panel takes open-chest award messages
 * and rebuilds the reward row with every icon hidden, then reveals the icons one per interval. The
 * skip button stops the reveal and shows all icons at once. SwitchTo with true shows the back
 * button's return object.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GachaPanel : PlayerUIBase, IWindowHandler, ISwitchableWindow {
    private const int CHEST_ID = 6000;
    public CommonBackBtn myBackBtn;
    public Transform myRewardSlot;
    public Button mySkipBtn;
    public PlayerOpenChestBtn myOneBtn;
    public PlayerOpenChestBtn myTenBtn;
    /// <summary>
    /// Seconds between reveals: with 10 rewards at 0.3, the last icon appears after 2.7 s and the
    /// skip button hides at 3.0 s.
    /// </summary>
    public float myShowInterval = 0.3f;

    List<GameObject> myIcons = new List<GameObject>();

    void Awake() {
        mySkipBtn.onClick.AddListener(onSkipBtnClick);
    }

    void OnEnable() {
        // Award messages are handled only while the panel is enabled.
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    void OnDisable() {
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    protected override void Init() {
        base.Init();
        myOneBtn.Init(CHEST_ID, 1, Const.DiamonId);
        myTenBtn.Init(CHEST_ID, 10, Const.DiamonId);
    }

    bool HandleAward(PlayerAwardMsg msg) {
        if (msg.SourceData.SourceOperate != SourceOperate.OpenChest) {
            return false;
        }

        StartCoroutine(DelayShowResult(msg));

        return true;
    }

    IEnumerator DelayShowResult(PlayerAwardMsg msg) {
        mySkipBtn.gameObject.SetActive(true);
        // Old icons are removed and the list cleared, so skip only ever touches the current
        // rewards.
        UIUtils.DestroyChildren(myRewardSlot);
        myIcons.Clear();

        foreach (var item in msg.DataList) {
            var icon = ItemIconManager.Instance.InstantiateAward(myRewardSlot, item);
            myIcons.Add(icon.gameObject);
            // Every icon starts hidden so that the next loop can reveal them in order.
            UIUtils.GetOrAddComponent<UIView>(icon)
                .Hide();
        }

        foreach (var item in myIcons) {
            item.GetComponent<UIView>().Show();
            yield return new WaitForSeconds(myShowInterval);
        }

        mySkipBtn.gameObject.SetActive(false);
    }

    void onSkipBtnClick() {
        // Stopping the coroutine ends the timed reveal, and the loop below then shows any icons
        // still hidden.
        StopAllCoroutines();
        mySkipBtn.gameObject.SetActive(false);
        if (myIcons != null) {
            foreach (var item in myIcons) {
                item.GetComponent<UIView>().Show();
            }
        }
    }

    public void OnOpen() {
        UIUtils.DestroyChildren(myRewardSlot);
    }

    public void OnClose() {

    }

    public void SwitchTo(object data) {
        if (data == null) {
            return;
        }
        // data has to be a boxed bool; null means no change, and false leaves the back button as
        // it is.
        if ((bool)data) {
            myBackBtn.ShowReturnObj();
        }
    }
}
