/*
 * Empty view-side wrapper over LoBehaviourStateUpdateComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyLoBehaviourStateUpdate : MyComponent<LoBehaviourStateUpdateComponent, LoBehaviourStateUpdateComponentInfo>
{
}
