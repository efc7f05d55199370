/*
 * Empty view-side wrapper over MonsterSpawnerComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyMonsterSpawner : MyComponent<MonsterSpawnerComponent>
{
}
