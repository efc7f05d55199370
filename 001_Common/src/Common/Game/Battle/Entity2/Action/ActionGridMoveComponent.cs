/*
 * Moves the applying entity's grid position straight to the last point of a serialized path when
 * the action runs. Earlier points in the path are not visited here. The move time is a fixed
 * constant whatever the path length.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [MessagePack.MessagePackObject]
    public class ActionGridMoveComponent : ActionBaseComponent
    {
        [MessagePack.Key(0)]
        public List<Pos2d> Path;
        public void Init(List<Pos2d> path)
        {
            this.Path = path;
        }

        public override void Run()
        {
            if (ApplyEntity.GridTransform == null)
            {
                LogUtils.Error("move behaviour Transform not exist:" + Action.ApplyId + " entityClassId:" + ApplyEntity.ClassId);
                return;
            }
            // The destination is the final element, so a one-point path moves directly there; an
            // empty Path gives index -1 and throws.
            ApplyEntity.GridTransform.Pos = Path[Path.Count - 1];
        }

        public float CalcMoveTime()
        {
            return Const.GameMoveTime;
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionGridMoveComponent;
        }
    }
}
