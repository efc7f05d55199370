/*
 * Mirrors the map character's equipment on a UI model. It reuses that character's equip Component
 * and entity, redraws the view parts on each equip update, and puts every child object on the UI
 * layer.
 */
using Common;
using UnityEngine;
class UIModelEquipAgent : MyEquipAgent
{
    protected override void Awake()
    {
        base.Awake();
        Component = MapRoot.Instance.myMeCharacter.GetComponent<MyEquipAgent>().Component;
        _myEntity = MapRoot.Instance.myMeCharacter.myEntity;
    }

    private void Start()
    {
        Component_OnEquipUpdated();
        Component.OnEquipUpdated += Component_OnEquipUpdated;
    }

    protected override void OnDestroy()
    {
        Component.OnEquipUpdated -= Component_OnEquipUpdated;
        base.OnDestroy();
    }

    private void Component_OnEquipUpdated()
    {
        UpdateViewParts();

        //设置UI层级
        foreach (var trans in GetComponentsInChildren<Transform>())
        {
            trans.gameObject.layer = LayerMask.NameToLayer(Const.UI_MASK);
        }
    }
}
