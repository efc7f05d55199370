/*
 * Stores the character id that an AI entity is bound to, serialized at MessagePack key 0.
 */
using MessagePack;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.AiComponent)]
    [MessagePackObject(false)]
    public class AiComponent : EcComponent
    {
        int _CharacterId;
        [Key(0)]
        public int CharacterId
        {
            get { return _CharacterId; }
            set { _CharacterId = value; Dirty(); }
        }

        /// <summary>
        /// Sets the id through the property, so the assignment is reported through Dirty.
        /// </summary>
        public void Init(int characterId)
        {
            CharacterId = characterId;
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.AiComponent;
        }
    }
}
