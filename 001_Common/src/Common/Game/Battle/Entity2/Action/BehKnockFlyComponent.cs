/*
 * Action data for a knock-fly effect, a serialized power and maximum distance; only its opcode is
 * defined here, no Run logic.
 */
using MessagePack;

namespace Common
{
    [MessagePack.MessagePackObject]
    public class BehKnockFlyComponent : ActionBaseComponent
    {
        [MessagePack.Key(0)]
        public float Power;
        [MessagePack.Key(1)]
        public int MaxDistance;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.BehKnockFlyComponent;
        }
    }

}
