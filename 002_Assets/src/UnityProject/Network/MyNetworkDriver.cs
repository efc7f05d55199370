/*
 * Forwards Unity's Start, LateUpdate, OnDestroy and OnApplicationQuit callbacks to the MyNetwork
 * singleton, tying its lifetime to this object.
 */
using UnityEngine;

public class MyNetworkDriver : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		MyNetwork.Instance.Start();
	}

	void OnDestroy() 
	{
		MyNetwork.Instance.OnDestroy();
	}

	void LateUpdate() 
	{
		MyNetwork.Instance.LateUpdate();
	}

	void OnApplicationQuit()
	{
		MyNetwork.Instance.OnApplicationQuit();
	}
}
