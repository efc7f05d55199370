/*
 * Holds the id of the AI currently running on an entity as serialized state at key 0. The setter
 * calls Dirty on every assignment, even when the value is unchanged.
 */
using UnityEngine;
using MessagePack;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.AiAgentComponent)]
    [MessagePackObject(false)]
    public class AiAgentComponent : EcComponent
    {
        int _CurrentAi;
        [Key(0)]
        public int CurrentAi
        {
            get { return _CurrentAi; }
            set { _CurrentAi = value; Dirty(); }
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.AiAgentComponent;
        }
    }
}
