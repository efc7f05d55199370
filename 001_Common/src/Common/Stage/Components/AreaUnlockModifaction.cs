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
    public class AreaUnlockModifaction : EcModifaction
    {
        public new const ushort OpCode = 300;


        /// <summary>
        /// The serialized key index must stay stable for Area to deserialize correctly.
        /// </summary>
        [Key(1)]
        public int Area;


        protected override void RunImpl(EcEntity entity)
        {
            AreaAgentComponent areaAgent = entity.GetComponent<AreaAgentComponent>();
            // Without an AreaAgentComponent the change is logged and dropped, not thrown.
            if (areaAgent == null)
            {
                LogUtils.Error($"Touching entity without WorldStageComponent, classId:{entity.ClassId}");
                return;
            }

            areaAgent.UnlockArea(Area);
        }

        /// <summary>
        /// Routes the change through the container's RunModifaction instead of calling UnlockArea
        /// directly. EntityId must be set so it can find the target entity.
        /// </summary>
        public static void Run(EcEntity entity, int area)
        {
            AreaUnlockModifaction modifaction = new AreaUnlockModifaction();
            modifaction.Area = area;

            modifaction.EntityId = entity.Id;
            entity.Container.RunModifaction(modifaction);
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
