/*
 * Survives scene loads and listens to MeManager events, choosing the scene from player state each
 * time. Connection end and game updates call Follow directly. Map updates call it only outside
 * battle, and logout returns to the target scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// 场景切换，跨场景常驻：启动画面之后进目标场景（登录）；之后跟着 MeManager：
// 有战斗进战斗场景（GameComponentInfo.SceneName），没有战斗而有当前地图进主场景（地图），登出回目标场景
public class MySceneManager : MonoBehaviour
{
    public static MySceneManager Instance;

    [Tooltip("启动画面之后进入的场景，登出后也回到这里")]
    public string myTargetScene;
    [Tooltip("主场景：地图；关卡打完回来时在这里弹出排队的窗口")]
    public string myMainScene;

    public string CurrentScene => SceneManager.GetActiveScene().name;

    void Awake()
    {
        Instance = this;
        // Kept across loads so its MeManager subscriptions keep working after each scene change.
        DontDestroyOnLoad(gameObject);
        MeManager.Instance.OnConnectEnd.AddListener(Follow);
        MeManager.Instance.OnCurMapUpdate.AddListener(HandleCurMapUpdate);
        MeManager.Instance.OnGameUpdate.AddListener(Follow);
        MeManager.Instance.OnLogout += EnterTargetScene;
    }

    void OnDestroy()
    {
        Instance = null;
        MeManager.Instance.OnConnectEnd.RemoveListener(Follow);
        MeManager.Instance.OnCurMapUpdate.RemoveListener(HandleCurMapUpdate);
        MeManager.Instance.OnGameUpdate.RemoveListener(Follow);
        MeManager.Instance.OnLogout -= EnterTargetScene;
    }

    public void EnterTargetScene()
    {
        SceneManager.LoadScene(myTargetScene);
    }

    void HandleCurMapUpdate(long mapId)
    {
        // During a battle, a map change must not pull the player out of the battle scene.
        if (MeManager.MainGame == null)
        {
            Follow();
        }
    }

    // 玩家在线且不在连接中（断线重连时先清了玩家）才换场景；换地图时主场景重新加载
    void Follow()
    {
        if (MeManager.MainPlayer == null || MeManager.Instance.IsConnecting)
        {
            return;
        }
        // A battle takes priority over the map; with neither, the scene stays as it is.
        if (MeManager.MainGame != null)
        {
            SceneManager.LoadScene(MeManager.MainGame.Info.SceneName);
        }
        else if (MeManager.Instance.CurrentMap != null)
        {
            SceneManager.LoadScene(myMainScene);
        }
    }
}
