/*
 * Packages putting an item into an equipment slot as a modifaction carrying the entity id, slot
 * and item. Run hands it to the container, and RunImpl applies it through
 * EquipAgentComponent.Equip.
 */
using Common;
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public class WearEquipModifaction : EcModifaction
    {
        [Key(1)]
        public EquipPos EquipPos;
        [Key(2)]
        public ItemData ItemData;
        protected override void RunImpl(EcEntity entity)
        {
            entity.GetComponent<EquipAgentComponent>().Equip(EquipPos, ItemData);
        }

        /// <summary>
        /// All three fields must be set before RunModifaction, since RunImpl reads EquipPos and
        /// ItemData from this object.
        /// </summary>
        public static void Run(EcEntity entity, EquipPos pos, ItemData itemData)
        {
            var modifaction = new WearEquipModifaction();
            modifaction.EntityId = entity.Id;
            modifaction.EquipPos = pos;
            modifaction.ItemData = itemData;
            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return (ushort)OpCode.WearEquipModifaction;
        }
    }
}
