/*
 * Keeps the entity's round counter under key 0 and raises OnRoundUpdated when it changes. It reads
 * the round interval from PropComponent's final stats. Awake caches PropComponent and the root
 * entity's RoundDriverComponent.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.RoundComponent)]
    [Require(typeof(PropComponent))]
    public class RoundComponent : EcComponent
    {
        public delegate void RoundDel(RoundComponent roundComp);
        public event RoundDel OnRoundUpdated;
        
        [Key(0)]
        public int Round
        {
            get { return _Round; }
            set
            {
                // Assigning the current value does nothing, so Dirty and OnRoundUpdated fire only
                // on a real change.
                if (_Round == value) return;
                _Round = value;
                Dirty();
                OnRoundUpdated?.Invoke(this);
            }
        }

        private int _Round;

        private PropComponent PropComp;
        private RoundDriverComponent RoundDriver;

        public override void Awake()
        {
            PropComp = GetComponent<PropComponent>();
            RoundDriver = Container.RootEntity.GetComponent<RoundDriverComponent>();
        }

        /// <summary>
        /// Passes FinalProps straight to BattleFormula, so PropComponent must have been awakened
        /// first.
        /// </summary>
        public float CalcRoundInterval()
        {
            return BattleFormula.CalcRoundInterval(PropComp.FinalProps);
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.RoundComponent;
        }
    }
}
