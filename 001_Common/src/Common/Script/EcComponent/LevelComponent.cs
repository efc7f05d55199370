/*
 * Holds the entity's level as a float under key 0. PropComponent reads it when looking up
 * level-based properties.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    
    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.LevelComponent)]
    public class LevelComponent : EcComponent
    {
        [Key(0)]
        public float Level
        {
            get { return _Level; }
            set
            {
                _Level = value;
                Dirty();
            }
        }

        private float _Level;

        /// <summary>
        /// Goes through the setter, so Dirty is called even if the level is unchanged.
        /// </summary>
        public void Init(float level)
        {
            Level = level;
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.LevelComponent;
        }
    }
}
