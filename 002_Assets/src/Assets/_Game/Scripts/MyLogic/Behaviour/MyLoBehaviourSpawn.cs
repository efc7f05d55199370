/*
 * Empty view-side wrapper over LoBehaviourSpawnComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyLoBehaviourSpawn : MyComponent<LoBehaviourSpawnComponent, LoBehaviourSpawnComponentInfo>
{
}
