/*
 * Empty view-side wrapper over PlayerSpawnerComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyPlayerSpawner : MyComponent<PlayerSpawnerComponent, PlayerSpawnerComponentInfo>
{
}
