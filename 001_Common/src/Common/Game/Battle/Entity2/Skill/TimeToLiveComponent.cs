/*
 * Stores a start time and a duration for a timed lifetime, serialized by MessagePack keys. The
 * component only keeps these values and does not check expiry itself.
 */
using System;
using GFrameCore;
using MessagePack;
namespace Common
{
    [System.Serializable]
    [ExplicitOpcode(245)]
    [MessagePack.MessagePackObject]
    public class TimeToLiveComponent : EcComponent
    {
        private long _StartTime;
        private float _Duration;

        [MessagePack.Key(0)]
        public long StartTime
        {
            get
            {
                return _StartTime;
            }
            set
            {
                // Each setter raises OnDirty through Dirty, so listeners see a change to either
                // value.
                _StartTime = value;
                Dirty();
            }
        }

        [MessagePack.Key(1)]
        public float Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                _Duration = value;
                Dirty();
            }
        }
        public override ushort GetOpCode()
        {
            return 245;
        }
    }
}
