/*
 * Modifaction wrappers that turn game-end and round changes into serializable objects handed to
 * the entity's container. Each class has a static Run that builds an instance, sets EntityId to
 * the given entity, fills its payload and calls Container.RunModifaction. RunImpl takes an entity
 * and looks up the component it needs. If that component is missing, it logs an error with the
 * entity's class id and changes nothing.
 */
using MessagePack;
using GFrameCore;


namespace Common
{
    [ExplicitOpcode((ushort)Opcode.GameEndModifaction)]
    [MessagePackObject]
    public class GameEndModifaction : EcModifaction
    {
        /// <summary>
        /// Winning faction, passed unchanged to GameEndComponent.DoEnd.
        /// </summary>
        [Key(1)]
        public int WinFaction;

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<GameEndComponent>();

            if (comp == null)
            {
                LogUtils.Error($"GameEndModifaction entity without GameEndComponent, classId:{entity.ClassId}");
                return;
            }

            comp.DoEnd(WinFaction);
        }

        public static void Run(EcEntity entity, int winFaction)
        {
            var modifaction = new GameEndModifaction();

            modifaction.EntityId = entity.Id;
            modifaction.WinFaction = winFaction;

            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameEndModifaction;
        }
    }

    [ExplicitOpcode((ushort)Opcode.NewRoundModifaction)]
    [MessagePackObject]
    public class NewRoundModifaction : EcModifaction
    {
        /// <summary>
        /// Round written to the entity's RoundComponent; GlobalRound goes to the root entity's
        /// RoundDriverComponent.
        /// </summary>
        [Key(1)]
        public int EntityRound;
        [Key(2)]
        public int GlobalRound;

        /// <summary>
        /// Sets the entity round first, then the root driver's round; if the entity lacks a
        /// RoundComponent, neither value is written.
        /// </summary>
        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<RoundComponent>();

            if (comp == null)
            {
                LogUtils.Error($"NewRoundModifaction entity without RoundComponent, classId:{entity.ClassId}");
                return;
            }

            comp.Round = EntityRound;
            comp.Container.RootEntity.GetComponent<RoundDriverComponent>().Round = GlobalRound;
        }

        public static void Run(EcEntity entity, int round, int globalRound)
        {
            var modifaction = new NewRoundModifaction();

            modifaction.EntityId = entity.Id;
            modifaction.EntityRound = round;
            modifaction.GlobalRound = globalRound;

            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.NewRoundModifaction;
        }
    }

    [ExplicitOpcode((ushort)Opcode.RemoveRoundDataModifaction)]
    [MessagePackObject]
    public class RemoveRoundDataModifaction : EcModifaction
    {
        /// <summary>
        /// Id of the entity whose round data is removed; the modifaction itself targets the entity
        /// that holds the RoundDriverComponent.
        /// </summary>
        [Key(1)]
        public int RoundEntityId;

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<RoundDriverComponent>();

            if (comp == null)
            {
                LogUtils.Error($"AddRoundDataModifaction entity without RoundDriverComponent, classId:{entity.ClassId}");
                return;
            }

            comp.RemoveData(RoundEntityId);
        }

        /// <summary>
        /// entity is the driver's owner and entityId the round entity, so Run(driverEntity, 42)
        /// removes entry 42 from that driver.
        /// </summary>
        public static void Run(EcEntity entity, int entityId)
        {
            var modifaction = new RemoveRoundDataModifaction();

            modifaction.EntityId = entity.Id;
            modifaction.RoundEntityId = entityId;

            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.RemoveRoundDataModifaction;
        }
    }
}
