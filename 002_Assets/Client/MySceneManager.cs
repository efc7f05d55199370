using UnityEngine;
using UnityEngine.SceneManagement;

// 场景切换，跨场景常驻
public class MySceneManager : MonoBehaviour
{
    public static MySceneManager Instance;

    [Tooltip("启动画面之后进入的场景")]
    public string myTargetScene;
    [Tooltip("主场景：关卡打完回来时在这里弹出排队的窗口")]
    public string myMainScene;

    public string CurrentScene => SceneManager.GetActiveScene().name;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void EnterTargetScene()
    {
        SceneManager.LoadScene(myTargetScene);
    }
}
