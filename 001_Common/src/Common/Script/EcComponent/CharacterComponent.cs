/*
 * Stores a character's identity data for serialization: player id, profession, name, icon and
 * Jingjie under MessagePack keys 0 to 4. Every setter stores the value and calls Dirty without
 * comparing it to the old one, and no events are raised.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.CharacterComponent)]
    public class CharacterComponent : EcComponent
    {
        [Key(0)]
        public long PlayerId
        {
            get { return _PlayerId; }
            set
            {
                _PlayerId = value;
                Dirty();
            }
        }

        private long _PlayerId;
        
        [Key(1)]
        public Profession Profession
        {
            get { return _Profession; }
            set
            {
                _Profession = value;
                Dirty();
            }
        }

        private Profession _Profession;

        [Key(2)]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                Dirty();
            }
        }

        private string _Name;

        [Key(3)]
        public string Icon
        {
            get { return _Icon; }
            set
            {
                _Icon = value;
                Dirty();
            }
        }

        private string _Icon;

        [Key(4)]
        public Jingjie Jingjie
        {
            get { return _Jingjie; }
            set
            {
                _Jingjie = value;
                Dirty();
            }
        }

        private Jingjie _Jingjie;

        /// <summary>
        /// Assigns all five fields through their setters, so Dirty runs once per field even when a
        /// value is unchanged.
        /// </summary>
        public void Init(long id, string name, Profession profession, string icon, Jingjie jingjie)
        {
            PlayerId = id;
            Name = name;
            Profession = profession;
            Icon = icon;
            Jingjie = jingjie;
        }

        /// <summary>
        /// Returns the opcode matching the ExplicitOpcode attribute.
        /// </summary>
        public override ushort GetOpCode()
        {
            return (ushort) OpCode.CharacterComponent;
        }
    }
}
