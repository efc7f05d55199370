/*
 * A skill-driven move action that places the applying entity's grid transform directly on a
 * serialized target cell. Its configuration type carries a move duration that Run itself does not
 * read.
 */
using System;
using MessagePack;
namespace Common
{
    [System.Serializable]
    public class ActionSkillMoveComponentInfo : EcComponentInfo
    {
        public float MoveDuration;
    }

    [MessagePack.MessagePackObject]
    public class ActionSkillMoveComponent : ActionBaseComponent<ActionSkillMoveComponentInfo>
    {
        [MessagePack.Key(0)]
        public Pos2d TargetPos;
        public override void Run()
        {
            // Without a grid transform the move is logged and skipped instead of throwing a null
            // reference.
            if (ApplyEntity.GridTransform == null)
            {
                LogUtils.Error("move behaviour Transform not exist:" + Action.ApplyId + " entityClassId:" + ApplyEntity.ClassId);
                return;
            }
            ApplyEntity.GridTransform.Pos = TargetPos;
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionSkillMoveComponent;
        }
    }
}
