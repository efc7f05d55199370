/*
 * Binds a MapCharacterSpawnerComponent and its info type, adding nothing to the base.
 */
using Common;

public class MyMapCharacterSpawner : MyComponent<Common.MapCharacterSpawnerComponent, Common.MapCharacterSpawnerComponentInfo>
{

}
