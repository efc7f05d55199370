/*
 * Marker on a map entity that chooses which name-label prefab is instantiated for it.
 */
using UnityEngine;

public class EntityNameCfg : MonoBehaviour
{
    public EntityNameUIManager.NameUIType myUIType;
}
