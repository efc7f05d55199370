/*
 * Loads assets from Resources by path, with helpers that build entity and equip paths from a class
 * id.
 */
using UnityEngine;

// 资源加载：都在 Resources 下按路径加载
public class ResourceManager
{
    public static ResourceManager Instance = new ResourceManager();

    public const string ENTITY_PATH = "Entity/";
    public const string EQUIP_PATH = "Equip/";

    // 实体预制：Entity/{classId}
    public GameObject LoadEntity(int classId, Transform parent = null)
    {
        // Example: classId 1001 loads "Entity/1001" and instantiates it under parent without
        // keeping world position.
        return Object.Instantiate(LoadPrefab(ENTITY_PATH + classId), parent, false);
    }

    public string ToEquipPath(int classId)
    {
        return EQUIP_PATH + classId;
    }

    public GameObject LoadPrefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    public Sprite LoadSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    // 不在图集里的单张图
    public Sprite LoadSpriteStandalone(string path)
    {
        // Uses the same Resources lookup as LoadSprite.
        return LoadSprite(path);
    }

    public Texture LoadTexture(string path)
    {
        return Resources.Load<Texture>(path);
    }
}
