/*
 * Empty view-side wrapper over GameMonsterNormalComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyGameMonsterNormal : MyComponent<GameMonsterNormalComponent, GameMonsterNormalComponentInfo>
{
}
