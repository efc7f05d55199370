/*
 * Tracks unlocked map areas. Areas in the config's DefUnlockedAreas count as unlocked from the
 * start, and others are added at runtime to the serialized UnlockedSet. UnlockArea records a new
 * area and notifies OnAreaUnlock subscribers, while GridToArea maps a grid position to an area id
 * through PosAreaDict.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class AreaAgentComponent : EcComponent<AreaAgentComponentInfo>
    {
        public new const ushort OpCode = 253;

        public event Action<int> OnAreaUnlock;


        HashSet<int> _UnlockedSet = new HashSet<int>();
        [Key(0)]
        public HashSet<int> UnlockedSet
        {
            get { return _UnlockedSet; }
            set { _UnlockedSet = value; Dirty(); }
        }


        public void UnlockArea(int area)
        {
            // HashSet.Add returns false for a duplicate, so a repeated unlock neither marks dirty
            // nor raises the event.
            if (!UnlockedSet.Add(area))
            {
                // Ignore already unlocked area.
                return;
            }
            // Adding to the set bypasses the property setter, so Dirty is called here.
            Dirty();

            // A throwing handler is logged and swallowed, so the unlock stays recorded.
            try
            {
                OnAreaUnlock?.Invoke(area);
            }
            catch (Exception ex)
            {
                LogUtils.Exception($"OnAreaUnlock exception, area:{area} mapClassId:{Container.ClassId} mapId:{Container.Id}", ex);
            }
        }


        public bool IsAreaUnlocked(int area)
        {
            return Info.DefUnlockedAreas.Contains(area) || UnlockedSet.Contains(area);
        }


        public int GridToArea(Pos2d pos)
        {
            if (!Info.PosAreaDict.TryGetValue(pos, out int area))
            {
                // Unknown area.
                return -1;
            }

            return area;
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
