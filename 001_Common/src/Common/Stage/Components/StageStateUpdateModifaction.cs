using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// MyDOTS generates Update function for EcModifaction subclass, using GetComponent method. we must provide a non-abstract EcModifaction class for it.
    /// Also MyDOTS generates a shell for this non-abstract class, and use it to know which entitys have this kind modifaction pending. If we
    /// omit this class, this shell will be removed.
    /// </summary>
    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageStateUpdateModifaction : EcModifaction
    {
        public new const ushort OpCode = 294;


        /// <summary>
        /// The serialized key index must stay stable so State deserializes correctly.
        /// </summary>
        [Key(1)]
        public int State;


        protected override void RunImpl(EcEntity entity)
        {
            WorldStageComponent stage = entity.GetComponent<WorldStageComponent>();
            // Without a WorldStageComponent the update is logged and dropped.
            if (stage == null)
            {
                LogUtils.Error($"Touching entity without WorldStageComponent, classId:{entity.ClassId}");
                return;
            }

            // Assigning through the property fires OnStateUpdate and marks the stage dirty.
            stage.State = State;
        }

        /// <summary>
        /// Queues the change on the entity's container instead of setting State directly. EntityId
        /// must be set so it can find the target entity.
        /// </summary>
        public static void Run(EcEntity entity, int state)
        {
            StageStateUpdateModifaction modifaction = new StageStateUpdateModifaction();
            modifaction.State = state;

            modifaction.EntityId = entity.Id;
            entity.Container.RunModifaction(modifaction);
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
