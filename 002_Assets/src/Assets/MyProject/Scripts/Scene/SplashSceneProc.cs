/*
 * On start, immediately moves on to the scene MySceneManager has targeted.
 */
using UnityEngine;

public class SplashSceneProc : MonoBehaviour
{
    void Start()
    {
        MySceneManager.Instance.EnterTargetScene();
    }
}
