/*
 * Test classes: a MonoBehaviour holding a DictIntVec3Int, and a serializable base class with one
 * subclass.
 */
using UnityEngine;
using System;

public class TestMono : MonoBehaviour
{
	public DictIntVec3Int testDict;
}

[Serializable]
public class TestBase
{
	public int k;
}

public class TestSub : TestBase
{
	public int j;
}
