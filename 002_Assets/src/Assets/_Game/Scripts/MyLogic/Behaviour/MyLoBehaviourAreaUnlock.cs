/*
 * Empty view-side wrapper over LoBehaviourAreaUnlockComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyLoBehaviourAreaUnlock : MyComponent<LoBehaviourAreaUnlockComponent, LoBehaviourAreaUnlockComponentInfo>
{
}
