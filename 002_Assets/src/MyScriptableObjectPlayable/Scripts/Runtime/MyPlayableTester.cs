/*
 * Each time this object is enabled, plays myPrefab through MyPlayableUtility with mySource,
 * myTarget and mySpeed.
 */
using UnityEngine;

public class MyPlayableTester : MonoBehaviour
{
    public MyPlayable myPrefab;
    public GameObject mySource;
    public GameObject myTarget;
    public float mySpeed = 1;

    private void OnEnable()
    {
        MyPlayableUtility.PlayPlayable(myPrefab.gameObject, mySource, myTarget, mySpeed, null, null);
    }
}
