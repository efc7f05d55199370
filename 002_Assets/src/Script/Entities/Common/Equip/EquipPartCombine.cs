/*
 * Wearing parents the part under the agent's own transform, keeping its local pose rather than its
 * world pose; Takeoff destroys it, and Attach or Detach throw.
 */
using UnityEngine;

public class EquipPartCombine : EquipPart
{
    public SkinnedMeshRenderer myRenderer;

    public override void Wear(MyEquipAgent equipAgent)
    {
        base.Wear(equipAgent);
        transform.SetParent(equipAgent.transform, false);
    }

    public override void Takeoff()
    {
        Destroy(gameObject);
    }

    public override void Attach()
    {
        throw new System.Exception("EquipPartCombine Detach not implemented");
    }

    public override void Detach()
    {
        throw new System.Exception("EquipPartCombine Detach not implemented");
    }
}
