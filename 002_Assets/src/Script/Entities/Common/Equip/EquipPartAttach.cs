/*
 * Parents the part to a named bone from the agent's AttachAgent with a fixed local offset, Euler
 * rotation and unit scale. Wear does this on equip; Attach redoes it after Detach has unparented
 * the part while keeping its world pose. Takeoff destroys the object.
 */
using Common;
using UnityEngine;

public class EquipPartAttach : EquipPart
{
    public string myAttachBone;
    public Vector3 myOffset;
    public Vector3 myRotation;

    public override void Wear(MyEquipAgent equipAgent)
    {
        base.Wear(equipAgent);
        var bone = equipAgent.myAttachAgent.getBone(myAttachBone);
        if (bone == null)
        {
            LogUtils.Error("Bone not exist while attach equip, bone:" + myAttachBone + " equip:" + gameObject.name);
            // base.Wear has already stored the agent, so a later Attach can retry the bone lookup.
            return;
        }
        transform.SetParent(bone);
        transform.localPosition = myOffset;
        transform.localRotation = Quaternion.Euler(myRotation);
        transform.localScale = Vector3.one;
    }

    public override void Takeoff()
    {
        Destroy(gameObject);
    }

    public override void Attach()
    {
        var bone = myEquipAgent.myAttachAgent.getBone(myAttachBone);
        if (bone == null)
        {
            return;
        }
        transform.SetParent(bone);
        transform.localPosition = myOffset;
        transform.localRotation = Quaternion.Euler(myRotation);
        transform.localScale = Vector3.one;
    }

    public override void Detach()
    {
        transform.SetParent(null, true);
    }
}
