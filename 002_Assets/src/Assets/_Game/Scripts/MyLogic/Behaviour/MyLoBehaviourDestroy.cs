/*
 * Empty view-side wrapper over LoBehaviourDestroyComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyLoBehaviourDestroy : MyComponent<LoBehaviourDestroyComponent, LoBehaviourDestroyComponentInfo>
{
}
