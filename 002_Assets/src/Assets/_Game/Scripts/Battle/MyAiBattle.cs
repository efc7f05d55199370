/*
 * Empty view-side wrapper over AiBattleComponent and its info; adds no behaviour.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MyAiBattle : MyComponent<AiBattleComponent, AiBattleComponentInfo>
{
}
