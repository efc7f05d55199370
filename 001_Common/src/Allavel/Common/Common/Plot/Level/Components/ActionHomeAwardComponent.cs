/*
 * Action component holding one HomeBehaviour under MessagePack key 0; Init assigns it through the
 * property so Dirty() runs.
 */
using UnityEngine;
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode((ushort)Opcode.ActionHomeAwardComponent)]
    [MessagePackObject]
    public class ActionHomeAwardComponent : ActionBaseComponent
    {
        /// <summary>
        /// Has no SerializeField attribute, so Unity's own serialization skips this private field.
        /// </summary>
        private HomeBehaviour _Behaviour;
        [Key(0)]
        public HomeBehaviour Behaviour
        {
            get { return _Behaviour; }
            set
            {
                _Behaviour = value;
                Dirty();
            }
        }

        public void Init(HomeBehaviour behaviour)
        {
            Behaviour = behaviour;
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionHomeAwardComponent;
        }
    }
}
