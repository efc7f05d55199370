/*
 * Serializable action component carrying a reward table of int keys to int values and a
 * SourceOperate value; each has a Unity-serialized backing field and a MessagePack-keyed property
 * whose setter calls Dirty().
 */
using System.Collections.Generic;
using UnityEngine;
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode((ushort)Opcode.ActionAwardComponent)]
    [MessagePackObject]
    public class ActionAwardComponent : ActionBaseComponent
    {
        [SerializeField]
        private Dictionary<int, int> _AwardDict;
        [Key(0)]
        public Dictionary<int, int> AwardDict
        {
            get { return _AwardDict; }
            // Assign through this setter rather than _AwardDict so Dirty() runs; changing the
            // dictionary's contents in place does not call it.
            set
            {
                _AwardDict = value;
                Dirty();
            }
        }

        [SerializeField]
        private SourceOperate _SourceOperate;
        [Key(1)]
        public SourceOperate SourceOperate
        {
            get { return _SourceOperate; }
            set
            {
                _SourceOperate = value;
                Dirty();
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionAwardComponent;
        }
    }
}
