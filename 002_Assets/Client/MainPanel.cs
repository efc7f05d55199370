/*
 * Wires tab buttons and map buttons in Awake, choosing which map buttons show by whether the
 * current map is a home map. Start then opens the tab left by DefaultPopupWindowManager and pops
 * every window queued for the main scene. Open keeps at most one tab window open at a time.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

// 地图场景的主界面：玩家名字、等级；页签（序号见 MainTabs）各开一个顶层窗口，换页签关掉前一个，再点同一页签关上；
// 旁边是地图自己的按钮。回到主场景时打开记下的页签和排队的窗口
public class MainPanel : MonoBehaviour
{
    public PlayerNameText myNameText;
    public PlayerLevelText myLevelText;

    [Header("页签")]
    public Button myCharacterTab;
    public Button myStageTab;
    public Button myBagualuTab;
    public Button myGachaTab;
    public Button myAchievementTab;
    public Button myPictureTab;

    [Header("地图的按钮")]
    public PlayerBagIcon myBagIcon;
    public MapSwitchBtn myHomeBtn;
    public MapSwitchBtn myWorldBtn;
    public Button myExploreBtn;
    public Button myFlyBtn;
    public Button myHomeEditBtn;
    public StageSecretAreaBtn mySecretAreaBtn;
    public StageDemonBattlefieldBtn myDemonBattlefieldBtn;

    private int myTab = -1;
    private GameObject myTabWindow;

    void Awake()
    {
        Button[] tabs = { myCharacterTab, myStageTab, myBagualuTab, myGachaTab, myAchievementTab, myPictureTab };
        for (int i = 0; i < tabs.Length; i++)
        {
            // Takes a copy on each pass so each listener opens its own tab index, not the final
            // value of i.
            int tab = i;
            tabs[i].onClick.AddListener(() => Open(tab));
        }
        myExploreBtn.onClick.AddListener(() => WindowManager.Instance.Popup(WindowName.WORLD_EXPLORE_BTN, true));
        // Home maps show the world and edit buttons; other maps show the home, explore and fly
        // buttons.
        bool home = MeManager.Instance.CurrentMap.Info.MapType == MapType.Home;
        myHomeBtn.gameObject.SetActive(!home);
        myWorldBtn.gameObject.SetActive(home);
        myExploreBtn.gameObject.SetActive(!home);
        myFlyBtn.onClick.AddListener(() => OperPlayerWorldFly.DoOperation(MapRoot.Instance.myContainer.Id, MapRoot.Instance.myMeCharacter.myTransform.Position));
        myFlyBtn.gameObject.SetActive(!home);
        myHomeEditBtn.onClick.AddListener(() => WindowManager.Instance.Popup(WindowName.PLAYER_HOME_EDITOR_PANEL, true));
        myHomeEditBtn.gameObject.SetActive(home);
    }

    void Start()
    {
        int tab = DefaultPopupWindowManager.Instance.GetDefMainPanel();
        // Reset right after reading so the remembered tab opens only once.
        DefaultPopupWindowManager.Instance.ResetDefMainPanel();
        if (tab >= 0)
        {
            Open(tab);
        }
        Tuple<string, object> window;
        // Drains the queue for the main scene, popping each window with its data until Dequeue
        // returns null.
        while ((window = DefaultPopupWindowManager.Instance.Dequeue(MySceneManager.Instance.myMainScene)) != null)
        {
            WindowSwitchManager.Instance.Popup(window.Item1, window.Item2);
        }
    }

    public void Open(int tab)
    {
        // Example: with tab 2 open, pressing 2 closes it and leaves none open; pressing 3 instead
        // closes 2 and opens 3.
        bool same = myTabWindow != null && myTab == tab;
        if (myTabWindow != null)
        {
            WindowManager.Instance.Close(myTabWindow);
        }
        myTab = tab;
        myTabWindow = same ? null : WindowManager.Instance.Popup(MainTabs.Windows[tab], true);
    }
}
