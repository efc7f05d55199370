/*
 * Packages an equipment take-off as a modifaction carrying the entity id and slot. Run hands it to
 * the container, and RunImpl later applies it through the entity's EquipAgentComponent.
 */
using Common;
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public class TakeOffEquipModifaction : EcModifaction
    {
        [Key(1)]
        public EquipPos EquipPos;
        protected override void RunImpl(EcEntity entity)
        {
            entity.GetComponent<EquipAgentComponent>().TakeOff(EquipPos);
        }

        /// <summary>
        /// Fills in EntityId and EquipPos before handing the object over, because RunImpl receives
        /// only the entity and reads the slot from this object.
        /// </summary>
        public static void Run(EcEntity entity, EquipPos pos)
        {
            var modifaction = new TakeOffEquipModifaction();
            modifaction.EntityId = entity.Id;
            modifaction.EquipPos = pos;
            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return (ushort)OpCode.TakeOffEquipModifaction;
        }
    }
}
