/*
 * Action component that names a character id and a character action id, serialized under
 * MessagePack keys 0 and 1 and marked dirty whenever either is set; Init fills both at once.
 */
using UnityEngine;
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode((ushort)Opcode.ActionFurnitureUsingComponent)]
    [MessagePackObject]
    public class ActionFurnitureUsingComponent : ActionBaseComponent
    {
        [SerializeField]
        private int _CharacterId;
        [Key(0)]
        public int CharacterId
        {
            get { return _CharacterId; }
            set
            {
                _CharacterId = value;
                Dirty();
            }
        }

        [SerializeField]
        private int _CharacterActionId;
        [Key(1)]
        public int CharacterActionId
        {
            get { return _CharacterActionId; }
            set
            {
                _CharacterActionId = value;
                Dirty();
            }
        }

        /// <summary>
        /// Goes through both property setters, so Dirty() is called twice, once per field.
        /// </summary>
        public void Init(int characterId, int actionId)
        {
            CharacterId = characterId;
            CharacterActionId = actionId;
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionFurnitureUsingComponent;
        }
    }
}
