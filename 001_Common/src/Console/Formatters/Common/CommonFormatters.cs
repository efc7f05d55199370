/*
 * Converts player state to and from MessagePack positional arrays. PlayerMapData and TaskData are
 * small records, and Player is the full character record whose Maps and Tasks lists hold values of
 * those two types. Each Serialize writes an array header with its field count, then the fields in
 * a fixed order, and returns the bytes written. Each Deserialize reads the header, assigns
 * elements by index, skips any index without a case, and reports the total bytes consumed. The
 * write order and the case numbers together are the whole contract between the two sides.
 */
using Common;

using MessagePack;

using System.Collections.Generic;

namespace MessagePack.Formatters.Common
{
    /// <summary>
    /// Writes PlayerMapData as [MapType, MapId, ClassId, Active]. MapId is written as a 64-bit
    /// integer and ClassId as a 32-bit one.
    /// </summary>
    public sealed class PlayerMapDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerMapData>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerMapData value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Four elements, one per write below. The fixarray header form can encode at most 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 4);

            // MapType goes through the resolver, so its wire form is whatever the resolver's
            // formatter for that type produces.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.MapType>().Serialize(ref bytes, offset, value.MapType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.MapId);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ClassId);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Active);
            return offset - startOffset;
        }

        public global::Common.PlayerMapData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __MapType__ = default(global::Common.MapType);
            var __MapId__ = default(long);
            var __ClassId__ = default(int);
            var __IsActive__ = default(bool);

            // The local __IsActive__ is read at index 3 and stored in the Active property. A
            // three-element payload therefore leaves Active false.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __MapType__ = formatterResolver.GetFormatterWithVerify<global::Common.MapType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __MapId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        __ClassId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                    __IsActive__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // Reports the header plus all four elements, or fewer if the payload was shorter.
            readSize = offset - startOffset;

            // The object is built after the loop, so fields missing from the payload keep their
            // default values.
            var ____result = new global::Common.PlayerMapData();
            ____result.MapType = __MapType__;
            ____result.MapId = __MapId__;
            ____result.ClassId = __ClassId__;
            ____result.Active = __IsActive__;
            return ____result;
        }
    }

    /// <summary>
    /// Writes TaskData as five elements: TaskId, TaskClassId, CompletedTimes, TaskState, and the
    /// AdditionParams map from string to string.
    /// </summary>
    public sealed class TaskDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.TaskData>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.TaskData value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // The count 5 must follow the field list. A sixth field means writing 6 here and
            // adding case 5 in Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);

            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.TaskId);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.TaskClassId);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.CompletedTimes);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.TaskState>().Serialize(ref bytes, offset, value.TaskState, formatterResolver);
            // AdditionParams uses the resolver's Dictionary<string, string> formatter, so both
            // keys and values are strings on the wire.
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<string, string>>().Serialize(ref bytes, offset, value.AdditionParams, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.TaskData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __TaskId__ = default(int);
            var __TaskClassId__ = default(int);
            var __CompletedTimes__ = default(int);
            var __TaskState__ = default(global::Common.TaskState);
            var __AdditionParams__ = default(Dictionary<string, string>);

            // Example: a payload of length 4 yields TaskState but leaves AdditionParams null. A
            // payload of length 6 reads all five fields and skips index 5.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __TaskId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __TaskClassId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __CompletedTimes__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        // TaskState is decoded by the same resolver formatter that encoded it in
                        // Serialize, so both sides must use resolvers that agree on that type.
                        __TaskState__ = formatterResolver.GetFormatterWithVerify<global::Common.TaskState>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __AdditionParams__ = formatterResolver.GetFormatterWithVerify<Dictionary<string, string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // The sum of the header and element sizes lets a containing List<TaskData> formatter
            // find the next task.
            readSize = offset - startOffset;

            // Assignment happens only once every element has been read, so no half-filled TaskData
            // escapes when a read fails.
            var ____result = new global::Common.TaskData();
            ____result.TaskId = __TaskId__;
            ____result.TaskClassId = __TaskClassId__;
            ____result.CompletedTimes = __CompletedTimes__;
            ____result.TaskState = __TaskState__;
            ____result.AdditionParams = __AdditionParams__;

            return ____result;
        }
    }


    /// <summary>
    /// Writes the full Player record as a 28-element array, indices 0 to 27 in the order of the
    /// writes below, and rebuilds it by the same indices.
    /// </summary>
    public sealed class PlayerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.Player>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.Player value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Unlike the other formatters, this uses WriteArrayHeader, because 28 exceeds the 15
            // that a fixarray header can hold. WriteArrayHeader picks a wider header form for
            // counts above that.
            offset += global::MessagePack.MessagePackBinary.WriteArrayHeader(ref bytes, offset, 28);

            // Indices 0 to 8 are Id, Profession, Name, Icon, CreateTime, Level, Jingjie, Qi and
            // Gm. Id and CreateTime are written as 64-bit integers, Level and Qi as 32-bit ones.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.Id);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Profession>().Serialize(ref bytes, offset, value.Profession, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Icon, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.CreateTime);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Level);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Jingjie>().Serialize(ref bytes, offset, value.Jingjie, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Qi);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Gm);
            // Indices 9 to 14 hold equipment and inventory. Nested types such as the ItemType to
            // Dictionary<int, int> map need resolver formatters for every key and value type they
            // contain.
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<ItemType, Dictionary<int, int>>>().Serialize(ref bytes, offset, value.EquipedSkills, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<EquipPos, int>>().Serialize(ref bytes, offset, value.Equips, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ItemIndex);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, ItemData>>().Serialize(ref bytes, offset, value.Items, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, List<int>>>().Serialize(ref bytes, offset, value.ItemIdDict, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Serialize(ref bytes, offset, value.BagItems, formatterResolver);

            // Index 15 is the Maps list, whose PlayerMapData elements are encoded through the
            // resolver.
            offset += formatterResolver.GetFormatterWithVerify<List<PlayerMapData>>().Serialize(ref bytes, offset, value.Maps, formatterResolver);

            // Indices 16 to 21 are CorporationId, the three reward maps keyed by int, StageLayer
            // and PictureIds.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.CorporationId);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Serialize(ref bytes, offset, value.RewardPercentAtTimes, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, Dictionary<Quality, int>>>().Serialize(ref bytes, offset, value.RewardQualityAtTimes, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, List<int>>>().Serialize(ref bytes, offset, value.RewardAtTimes, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Serialize(ref bytes, offset, value.StageLayer, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<List<int>>().Serialize(ref bytes, offset, value.PictureIds, formatterResolver);

            // Indices 22 to 25 are the demon battlefield layer, its hang-up reward map and two
            // Int64 values. Index 26 is Tasks and index 27 is the AchievementRewards set.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.DemonBattlefieldLayer);
            offset += formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Serialize(ref bytes, offset, value.DemonBattleFieldHangUpReward, formatterResolver);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.LastDemonBattlefieldHangUpRewardTime);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.LastDemonBattlefieldHangUpRefreshTime);
            offset += formatterResolver.GetFormatterWithVerify<List<TaskData>>().Serialize(ref bytes, offset, value.Tasks, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<HashSet<int>>().Serialize(ref bytes, offset, value.AchievementRewards, formatterResolver);

            // The writes between the header and here must number exactly 28. A mismatch leaves a
            // malformed array, and readers would consume the wrong bytes as fields.
            return offset - startOffset;
        }

        public global::Common.Player Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // A payload with fewer than 28 elements is accepted. Missing trailing fields keep the
            // defaults declared below.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // Each local starts at its type's default, so absent collections become null rather
            // than empty, and absent numbers become 0.
            var __Id__ = default(long);
            var __Profession__ = default(global::Common.Profession);
            var __Name__ = default(string);
            var __Icon__ = default(string);
            var __CreateTime__ = default(long);
            var __Level__ = default(int);
            var __Jingjie__ = default(global::Common.Jingjie);
            var __Qi__ = default(int);
            var __Gm__ = default(bool);
            var __EquipSkills__ = default(Dictionary<ItemType, Dictionary<int, int>>);
            var __Equips__ = default(Dictionary<EquipPos, int>);
            var __ItemIndex__ = default(int);
            var __Items__ = default(Dictionary<int, ItemData>);
            var __ItemIdDict__ = default(Dictionary<int, List<int>>);
            var __BagItems__ = default(Dictionary<int, int>);
            var __Maps__ = default(List<PlayerMapData>);
            var __CorporationId__ = default(long);
            var __RewardPercentAtTimes__ = default(Dictionary<int, int>);
            var __RewardQualityAtTimes__ = default(Dictionary<int, Dictionary<Quality, int>>);
            var __RewardAtTimes__ = default(Dictionary<int, List<int>>);
            var __StageLayer__ = default(Dictionary<int, int>);
            var __PictureIds__ = default(List<int>);
            var __DemonBattlefieldLayer__ = default(int);
            var __DemonBattleFieldHangUpReward__ = default(Dictionary<int, int>);
            var __LastDemonBattlefieldHangUpRewardTime__ = default(long);
            var __LastDemonBattlefieldHangUpRefreshTime__ = default(long);
            var __Tasks__ = default(List<TaskData>);
            var __AchievementRewards__ = default(HashSet<int>);

            // Cases map index to field exactly as the writes in Serialize do. If either side is
            // reordered, every later index goes to the wrong field. For example, index 8 would no
            // longer hold the Gm boolean, and ReadBoolean would fail on a map.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __Id__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Profession__ = formatterResolver.GetFormatterWithVerify<global::Common.Profession>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __Icon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __CreateTime__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        __Level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        __Jingjie__ = formatterResolver.GetFormatterWithVerify<global::Common.Jingjie>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        __Qi__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __Gm__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 9:
                        // The local __EquipSkills__ receives index 9 and is assigned to
                        // EquipedSkills after the loop.
                        __EquipSkills__ = formatterResolver.GetFormatterWithVerify<Dictionary<ItemType, Dictionary<int, int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        __Equips__ = formatterResolver.GetFormatterWithVerify<Dictionary<EquipPos, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 11:
                        __ItemIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 12:
                        __Items__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, ItemData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 13:
                        __ItemIdDict__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, List<int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 14:
                        __BagItems__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 15:
                        __Maps__ = formatterResolver.GetFormatterWithVerify<List<PlayerMapData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 16:
                        // CorporationId is read as Int64, matching the WriteInt64 at the same
                        // position in Serialize.
                        __CorporationId__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 17:
                        __RewardPercentAtTimes__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 18:
                        __RewardQualityAtTimes__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, Dictionary<Quality, int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 19:
                        __RewardAtTimes__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, List<int>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 20:
                        __StageLayer__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 21:
                        __PictureIds__ = formatterResolver.GetFormatterWithVerify<List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 22:
                        __DemonBattlefieldLayer__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 23:
                        __DemonBattleFieldHangUpReward__ = formatterResolver.GetFormatterWithVerify<Dictionary<int, int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 24:
                        // Indices 24 and 25 are both Int64 values. Swapping their order on one
                        // side would silently exchange them, with no read error.
                        __LastDemonBattlefieldHangUpRewardTime__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 25:
                        __LastDemonBattlefieldHangUpRefreshTime__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 26:
                        // Index 26 decodes the whole task list in one step. Each TaskData element
                        // is read by the resolver's formatter for that type.
                        __Tasks__ = formatterResolver.GetFormatterWithVerify<List<TaskData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 27:
                        __AchievementRewards__ = formatterResolver.GetFormatterWithVerify<HashSet<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;

                    // Indices 28 and up are skipped whole by ReadNextBlock. A longer array still
                    // parses, and offset ends after the last element.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // The reported size covers all 28 elements, or however many the payload held, plus the
            // header.
            readSize = offset - startOffset;

            // The Player is built only after every element has been read, so a failure inside any
            // case leaves no half-filled object.
            var ____result = new global::Common.Player();
            ____result.Id = __Id__;
            ____result.Profession = __Profession__;
            ____result.Name = __Name__;
            ____result.Icon = __Icon__;
            ____result.CreateTime = __CreateTime__;
            ____result.Level = __Level__;
            ____result.Jingjie = __Jingjie__;
            ____result.Qi = __Qi__;
            ____result.Gm = __Gm__;
            ____result.EquipedSkills = __EquipSkills__;
            ____result.Equips = __Equips__;
            ____result.ItemIndex = __ItemIndex__;
            ____result.Items = __Items__;
            ____result.ItemIdDict = __ItemIdDict__;
            ____result.BagItems = __BagItems__;
            ____result.Maps = __Maps__;
            ____result.CorporationId = __CorporationId__;
            ____result.RewardPercentAtTimes = __RewardPercentAtTimes__;
            ____result.RewardQualityAtTimes = __RewardQualityAtTimes__;
            ____result.RewardAtTimes = __RewardAtTimes__;
            ____result.StageLayer = __StageLayer__;
            ____result.PictureIds = __PictureIds__;
            ____result.DemonBattlefieldLayer = __DemonBattlefieldLayer__;
            ____result.DemonBattleFieldHangUpReward = __DemonBattleFieldHangUpReward__;
            ____result.LastDemonBattlefieldHangUpRewardTime = __LastDemonBattlefieldHangUpRewardTime__;
            ____result.LastDemonBattlefieldHangUpRefreshTime = __LastDemonBattlefieldHangUpRefreshTime__;
            ____result.Tasks = __Tasks__;
            ____result.AchievementRewards = __AchievementRewards__;
            return ____result;
        }
    }
}
