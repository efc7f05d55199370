/*
 * Maps each serializable type the program uses to one ready-made MessagePack formatter object. A
 * static constructor walks a fixed table that pairs every type with an integer key. It turns each
 * key into a new formatter through a switch and stores the result in a second dictionary keyed by
 * the same type. GetFormatter then answers with a single dictionary lookup, returning the prebuilt
 * object or null. All 318 formatters are built once, eagerly, on first use of the class, and the
 * integer keys matter only as the link between the table and the switch.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Resolvers;
using MessagePack.Formatters;

namespace MessagePack.Resolvers
{
    using System;

    /// <summary>
    /// Only code in the same assembly can reach this class. It has no instance state, and the
    /// static constructor below fills both static dictionaries exactly once. The runtime runs that
    /// constructor before any member is first used, and runs it only once even if several threads
    /// make the first call at the same moment.
    /// </summary>
    internal static class GeneratedResolverGetFormatterHelper
    {
        /// <summary>
        /// Type-to-key table. Each listed type has a distinct integer from 0 to 317, and that
        /// integer is the case label CreateFormatter switches on. For example,
        /// typeof(List&lt;int&gt;) holds 6, and case 6 builds a ListFormatter&lt;int&gt;. The
        /// static constructor walks this table to build formatterMap.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;
        /// <summary>
        /// Type-to-instance cache that GetFormatter reads. Values are typed object because each
        /// formatter has a different generic type, such as DictionaryFormatter&lt;int, int&gt; or
        /// PlayerFormatter, and no single typed value can hold them all. The object stored under a
        /// type is the formatter built for that same type, but nothing here checks that pairing.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<Type, object> formatterMap;

        /// <summary>
        /// Builds both tables before anything else in the class can run. If the initializer or any
        /// single formatter constructor throws, the runtime wraps the exception in a
        /// TypeInitializationException. Every later use of this class then fails the same way, so
        /// one failing formatter disables lookup for all 318 types, not only its own. All
        /// formatters are allocated here even if only one type is ever requested.
        /// </summary>
        static GeneratedResolverGetFormatterHelper()
        {
            // The capacity of 318 equals the number of entries, so the dictionary is sized once
            // and does not grow while the initializer runs. A collection initializer calls Add for
            // each pair, so listing the same type twice throws ArgumentException at startup. Keys
            // are compared by exact Type, so List<int> at 6 and List<long> at 20 are separate
            // entries. A type absent from this list, such as List<Common.Quality>, gets no
            // formatter here.
            lookup = new global::System.Collections.Generic.Dictionary<Type, int>(318)
            {
                {typeof(global::System.Collections.Generic.Dictionary<int, global::Common.ActionRuntimeData>), 0},
                {typeof(global::System.Collections.Generic.Dictionary<int, int>), 1},
                {typeof(global::System.Collections.Generic.List<global::Common.Pos2d>), 2},
                {typeof(global::System.Collections.Generic.List<UnityEngine.Vector3>), 3},
                {typeof(global::System.Collections.Generic.HashSet<int>), 4},
                {typeof(global::System.Collections.Generic.Dictionary<string, global::Common.ItemParam>), 5},
                {typeof(global::System.Collections.Generic.List<int>), 6},
                {typeof(global::System.Collections.Generic.Dictionary<int, global::Common.ItemData>), 7},
                {typeof(global::System.Collections.Generic.Dictionary<global::Common.PropType, int>), 8},
                {typeof(global::System.Collections.Generic.List<global::Common.EcComponent>), 9},
                {typeof(global::System.Collections.Generic.Dictionary<int, global::Common.EcEntity>), 10},
                {typeof(global::System.Collections.Generic.Dictionary<global::Common.EquipPos, global::Common.ItemData>), 11},
                {typeof(global::System.Collections.Generic.List<global::Common.Direction>), 12},
                {typeof(global::System.Collections.Generic.Dictionary<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, global::Common.ItemData>>), 13},
                {typeof(global::System.Collections.Generic.List<global::Common.GamePlayerInfo>), 14},
                {typeof(global::System.Collections.Generic.List<global::Common.GameMonsterInfo>), 15},
                {typeof(global::System.Collections.Generic.List<global::Common.GameStepMsg>), 16},
                {typeof(global::System.Collections.Generic.List<global::Common.GameRoundMsg>), 17},
                {typeof(global::System.Collections.Generic.List<global::Common.AwardData>), 18},
                {typeof(global::System.Collections.Generic.List<global::Common.FactionInfo>), 19},
                {typeof(global::System.Collections.Generic.List<long>), 20},
                {typeof(global::System.Collections.Generic.HashSet<string>), 21},
                {typeof(global::System.Collections.Generic.List<global::Common.MySerializable>), 22},
                {typeof(global::System.Collections.Generic.Dictionary<int, global::Common.ItemParamSkill>), 23},
                {typeof(global::System.Collections.Generic.Dictionary<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, int>>), 24},
                {typeof(global::System.Collections.Generic.Dictionary<global::Common.EquipPos, int>), 25},
                {typeof(global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>>), 26},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerMapData>), 27},
                {typeof(global::System.Collections.Generic.Dictionary<global::Common.Quality, int>), 28},
                {typeof(global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::Common.Quality, int>>), 29},
                {typeof(global::System.Collections.Generic.Dictionary<string, string>), 30},
                {typeof(global::System.Collections.Generic.List<global::Common.TaskData>), 31},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData>), 32},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerAwardRequest>), 33},
                {typeof(global::System.Collections.Generic.List<global::Common.MessageData>), 34},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerHomeFurnitureEditAddInfo>), 35},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerHomeFurnitureEditRemoveInfo>), 36},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerHomeFurnitureEditMoveInfo>), 37},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerAwardMsg>), 38},
                {typeof(global::System.Collections.Generic.List<global::Common.PlayerStageSubmitSimpleData>), 39},
                {typeof(global::System.Collections.Generic.LinkedList<global::Common.RoundRuntimeData>), 40},
                {typeof(global::System.Collections.Generic.List<global::Common.SkillData>), 41},
                {typeof(global::System.Collections.Generic.List<global::Common.StageSpawnData>), 42},
                {typeof(global::System.Collections.Generic.List<global::Common.StageStateUpdateData>), 43},
                {typeof(global::System.Collections.Generic.List<string>), 44},
                {typeof(global::System.Collections.Generic.List<global::Common.Profession>), 45},
                {typeof(global::System.Collections.Generic.List<global::Common.EcEntity>), 46},
                {typeof(global::Common.ActionType), 47},
                {typeof(global::Common.SourceOperate), 48},
                {typeof(global::Common.HomeBehaviour), 49},
                {typeof(global::Common.Profession), 50},
                {typeof(global::Common.Jingjie), 51},
                {typeof(global::Common.SerializeType), 52},
                {typeof(global::Common.PropType), 53},
                {typeof(global::Common.EquipPos), 54},
                {typeof(global::Common.Direction), 55},
                {typeof(global::Common.ItemType), 56},
                {typeof(global::Common.LogLevel), 57},
                {typeof(global::Common.MapType), 58},
                {typeof(global::Common.Quality), 59},
                {typeof(global::Common.TaskState), 60},
                {typeof(global::Common.ElementType), 61},
                {typeof(global::Common.AuthInfo), 62},
                {typeof(global::Common.DeviceData), 63},
                {typeof(global::Common.AAALoginRequest), 64},
                {typeof(global::Common.AAALoginResponse), 65},
                {typeof(global::Common.AccountData), 66},
                {typeof(global::Common.ActionRuntimeData), 67},
                {typeof(global::Common.ActionAgentComponent), 68},
                {typeof(global::Common.ActionAwardComponent), 69},
                {typeof(global::Common.ActionBaseComponent), 70},
                {typeof(global::Common.ActionComponent), 71},
                {typeof(global::Common.ActionFurnitureUsingComponent), 72},
                {typeof(global::Common.Pos2d), 73},
                {typeof(global::Common.ActionGridMoveComponent), 74},
                {typeof(global::Common.ActionHomeAwardComponent), 75},
                {typeof(global::Common.ActionPathMoveComponent), 76},
                {typeof(global::Common.ActionSkillMoveComponent), 77},
                {typeof(global::Common.ActionTransferComponent), 78},
                {typeof(global::Common.ActionUseFurnitureComponent), 79},
                {typeof(global::Common.ActionWorldExploreComponent), 80},
                {typeof(global::Common.ActionWorldFlyComponent), 81},
                {typeof(global::Common.ActionWorldLandComponent), 82},
                {typeof(global::Common.RoundRuntimeData), 83},
                {typeof(global::Common.AddRoundDataModifaction), 84},
                {typeof(global::Common.AiAgentComponent), 85},
                {typeof(global::Common.AiBattleComponent), 86},
                {typeof(global::Common.AiComponent), 87},
                {typeof(global::Common.AreaAgentComponent), 88},
                {typeof(global::Common.AreaUnlockModifaction), 89},
                {typeof(global::Common.AsCookie), 90},
                {typeof(global::Common.AsGameEnd), 91},
                {typeof(global::Common.AsMapEntity), 92},
                {typeof(global::Common.ItemParam), 93},
                {typeof(global::Common.AwardData), 94},
                {typeof(global::Common.AwardSourceData), 95},
                {typeof(global::Common.BattleComponent), 96},
                {typeof(global::Common.BehKnockFlyComponent), 97},
                {typeof(global::Common.BoolData), 98},
                {typeof(global::Common.BroadcastRequest), 99},
                {typeof(global::Common.CharacterComponent), 100},
                {typeof(global::Common.ComponentDbWrapper), 101},
                {typeof(global::Common.ContainerDbWraper), 102},
                {typeof(global::Common.ItemData), 103},
                {typeof(global::Common.Corporation), 104},
                {typeof(global::Common.ItemParamSkill), 105},
                {typeof(global::Common.SourceInfo), 106},
                {typeof(global::Common.DamageComponent), 107},
                {typeof(global::Common.DebugChangeEquipModifaction), 108},
                {typeof(global::Common.DebugChangeSkillModifaction), 109},
                {typeof(global::Common.DebugCharacterControllerComponent), 110},
                {typeof(global::Common.EcComponent), 111},
                {typeof(global::Common.EcEntity), 112},
                {typeof(global::Common.EcContainer), 113},
                {typeof(global::Common.EquipAgentComponent), 114},
                {typeof(global::Common.FactionInfo), 115},
                {typeof(global::Common.FastLoginAuthInfo), 116},
                {typeof(global::Common.FreeGroundComponent), 117},
                {typeof(global::Common.GameCharacterComponent), 118},
                {typeof(global::Common.GameComponent), 119},
                {typeof(global::Common.GameCreateResponse), 120},
                {typeof(global::Common.GameDebugSetting), 121},
                {typeof(global::Common.GameDebugCenterComponent), 122},
                {typeof(global::Common.GameEndComponent), 123},
                {typeof(global::Common.GameEndModifaction), 124},
                {typeof(global::Common.GamePlayerInfo), 125},
                {typeof(global::Common.GameEnterRequest), 126},
                {typeof(global::Common.GameEntityAddMsg), 127},
                {typeof(global::Common.MySerializable), 128},
                {typeof(global::Common.GameEntityRemoveMsg), 129},
                {typeof(global::Common.GameFailedPlayerDieComponent), 130},
                {typeof(global::Common.GameLogicComponent), 131},
                {typeof(global::Common.GameMonsterInfo), 132},
                {typeof(global::Common.GameMonsterInfoList), 133},
                {typeof(global::Common.GameMonsterNormalComponent), 134},
                {typeof(global::Common.GameStepMsg), 135},
                {typeof(global::Common.GameRoundMsg), 136},
                {typeof(global::Common.GamePackMsg), 137},
                {typeof(global::Common.GamePosData), 138},
                {typeof(global::Common.GameResultMsg), 139},
                {typeof(global::Common.GameStartMsg), 140},
                {typeof(global::Common.PlayerGameEndListenerData), 141},
                {typeof(global::Common.GameStartRequest), 142},
                {typeof(global::Common.GameSucMonsterDieComponent), 143},
                {typeof(global::Common.GridGroundComponent), 144},
                {typeof(global::Common.GridMoverComponent), 145},
                {typeof(global::Common.GridTransformComponent), 146},
                {typeof(global::Common.HitComponent), 147},
                {typeof(global::Common.HomeActionFurnitureComponent), 148},
                {typeof(global::Common.HomeAiComponent), 149},
                {typeof(global::Common.HomeComponent), 150},
                {typeof(global::Common.HomeFurnitureComponent), 151},
                {typeof(global::Common.HomeFurnitureExitComponent), 152},
                {typeof(global::Common.HomeGroundComponent), 153},
                {typeof(global::Common.ImmediateDestroyComponent), 154},
                {typeof(global::Common.IntBoolData), 155},
                {typeof(global::Common.IntData), 156},
                {typeof(global::Common.IntDictData), 157},
                {typeof(global::Common.IntList), 158},
                {typeof(global::Common.IntSet), 159},
                {typeof(global::Common.IntStringData), 160},
                {typeof(global::Common.ItemAgentComponent), 161},
                {typeof(global::Common.ItemParamAutoIncrease), 162},
                {typeof(global::Common.ItemParamEquip), 163},
                {typeof(global::Common.ItemParamExpireTime), 164},
                {typeof(global::Common.ItemParamSelectable), 165},
                {typeof(global::Common.LevelComponent), 166},
                {typeof(global::Common.LineGroundComponent), 167},
                {typeof(global::Common.LoAwardDynComponent), 168},
                {typeof(global::Common.LoBehaviourAreaUnlockComponent), 169},
                {typeof(global::Common.LoBehaviourComponent), 170},
                {typeof(global::Common.LoBehaviourDestroyComponent), 171},
                {typeof(global::Common.LoBehaviourSpawnComponent), 172},
                {typeof(global::Common.LoBehaviourStateUpdateComponent), 173},
                {typeof(global::Common.LoEntityComponent), 174},
                {typeof(global::Common.LoEventComponent), 175},
                {typeof(global::Common.LoEventStageStateComponent), 176},
                {typeof(global::Common.LogicComponent), 177},
                {typeof(global::Common.LogicGlobalComponent), 178},
                {typeof(global::Common.LogRequest), 179},
                {typeof(global::Common.LoLevelComponent), 180},
                {typeof(global::Common.LongData), 181},
                {typeof(global::Common.LongList), 182},
                {typeof(global::Common.LoTransformComponent), 183},
                {typeof(global::Common.LoWorldStageComponent), 184},
                {typeof(global::Common.ManagerAliveData), 185},
                {typeof(global::Common.MapCharacterComponent), 186},
                {typeof(global::Common.MapCharacterSpawnerComponent), 187},
                {typeof(global::Common.MapComponent), 188},
                {typeof(global::Common.MapCreateResponse), 189},
                {typeof(global::Common.MapEntityAddMsg), 190},
                {typeof(global::Common.MapEntityRemoveMsg), 191},
                {typeof(global::Common.MapGameEndRequest), 192},
                {typeof(global::Common.EcModifaction), 193},
                {typeof(global::Common.MapModifactionMsg), 194},
                {typeof(global::Common.MapPlayerInfo), 195},
                {typeof(global::Common.MapPlayerUpdateMsg), 196},
                {typeof(global::Common.MapStartMsg), 197},
                {typeof(global::Common.McPlayerOnlineResponse), 198},
                {typeof(global::Common.MessageData), 199},
                {typeof(global::Common.MonsterComponent), 200},
                {typeof(global::Common.MonsterSpawnerComponent), 201},
                {typeof(global::Common.NewRoundModifaction), 202},
                {typeof(global::Common.ObjData), 203},
                {typeof(global::Common.ObjListData), 204},
                {typeof(global::Common.PassiveSkillAgentComponent), 205},
                {typeof(global::Common.PCCreateResponse), 206},
                {typeof(global::Common.PCLoadOrPrepareResponse), 207},
                {typeof(global::Common.PlayerMapData), 208},
                {typeof(global::Common.TaskData), 209},
                {typeof(global::Common.Player), 210},
                {typeof(global::Common.PlayerAwardMsg), 211},
                {typeof(global::Common.PlayerSingleAwardData), 212},
                {typeof(global::Common.PlayerAwardRequest), 213},
                {typeof(global::Common.PlayerAwardRequestList), 214},
                {typeof(global::Common.PlayerBagUpdateMsg), 215},
                {typeof(global::Common.PlayerChangeMapRequest), 216},
                {typeof(global::Common.PlayerConnectMsg), 217},
                {typeof(global::Common.PlayerDebugApplySkillRequest), 218},
                {typeof(global::Common.PlayerDebugChangeEquipRequest), 219},
                {typeof(global::Common.PlayerDebugChangeSkillRequest), 220},
                {typeof(global::Common.PlayerDebugMoveRequest), 221},
                {typeof(global::Common.PlayerDebugSpawnMonsterRequest), 222},
                {typeof(global::Common.PlayerDebugStageMopupRequest), 223},
                {typeof(global::Common.PlayerEndUseFurnitureRequest), 224},
                {typeof(global::Common.PlayerEquipLevelUpRequest), 225},
                {typeof(global::Common.PlayerRemoveItemsResponse), 226},
                {typeof(global::Common.PlayerEquipLevelUpResponse), 227},
                {typeof(global::Common.PlayerEquipRefineRequest), 228},
                {typeof(global::Common.PlayerEquipRefineResponse), 229},
                {typeof(global::Common.PlayerEquipSkillRequest), 230},
                {typeof(global::Common.PlayerGameNextRoundRequest), 231},
                {typeof(global::Common.PlayerGameRecordMsg), 232},
                {typeof(global::Common.PlayerHomeFurnitureEditAddInfo), 233},
                {typeof(global::Common.PlayerHomeFurnitureEditRemoveInfo), 234},
                {typeof(global::Common.PlayerHomeFurnitureEditMoveInfo), 235},
                {typeof(global::Common.PlayerHomeFurnitureEditRequest), 236},
                {typeof(global::Common.PlayerItemMergeRequest), 237},
                {typeof(global::Common.PlayerItemSplitRequest), 238},
                {typeof(global::Common.PlayerMapMoveRequest), 239},
                {typeof(global::Common.PlayerMapStopRequest), 240},
                {typeof(global::Common.PlayerMopUpStageRequest), 241},
                {typeof(global::Common.PlayerMopUpStageResponse), 242},
                {typeof(global::Common.PlayerOpenChestRequest), 243},
                {typeof(global::Common.PlayerSkillLevelUpRequest), 244},
                {typeof(global::Common.PlayerSkillLevelUpResponse), 245},
                {typeof(global::Common.PlayerSpawnerComponent), 246},
                {typeof(global::Common.PlayerStageBattleRequest), 247},
                {typeof(global::Common.PlayerStageLandRequest), 248},
                {typeof(global::Common.PlayerStageStageRequest), 249},
                {typeof(global::Common.PlayerStageSubmitSimpleData), 250},
                {typeof(global::Common.PlayerStageSubmitRequest), 251},
                {typeof(global::Common.PlayerStageTouchRequest), 252},
                {typeof(global::Common.PlayerStartStageRequest), 253},
                {typeof(global::Common.PlayerSwitchMapRequest), 254},
                {typeof(global::Common.PlayerTakeOffEquipRequest), 255},
                {typeof(global::Common.PlayerTakeOffSkillRequest), 256},
                {typeof(global::Common.PlayerTaskUpdateMsg), 257},
                {typeof(global::Common.PlayerTransferRequest), 258},
                {typeof(global::Common.PlayerUseFurnitureRequest), 259},
                {typeof(global::Common.PlayerWearEquipRequest), 260},
                {typeof(global::Common.PlayerWorldExploreRequest), 261},
                {typeof(global::Common.PlayerWorldFlyRequest), 262},
                {typeof(global::Common.PMAliveResponse), 263},
                {typeof(global::Common.PMConnectRequest), 264},
                {typeof(global::Common.Pos2dw), 265},
                {typeof(global::Common.PropComponent), 266},
                {typeof(global::Common.RemoveRoundDataModifaction), 267},
                {typeof(global::Common.RequestData), 268},
                {typeof(global::Common.ResponseData), 269},
                {typeof(global::Common.RoundComponent), 270},
                {typeof(global::Common.RoundDriverComponent), 271},
                {typeof(global::Common.SkillData), 272},
                {typeof(global::Common.SkillAgentComponent), 273},
                {typeof(global::Common.SkillComponent), 274},
                {typeof(global::Common.StageBehBattleComponent), 275},
                {typeof(global::Common.StageBehStageComponent), 276},
                {typeof(global::Common.StageBehSubmitComponent), 277},
                {typeof(global::Common.StageBehTouchComponent), 278},
                {typeof(global::Common.StageConLevelComponent), 279},
                {typeof(global::Common.StageResultAwardComponent), 280},
                {typeof(global::Common.StageResultAwardDynComponent), 281},
                {typeof(global::Common.StageResultAwardSpawnComponent), 282},
                {typeof(global::Common.StageResultDestroyComponent), 283},
                {typeof(global::Common.StageSpawnData), 284},
                {typeof(global::Common.StageResultSpawnSingleComponent), 285},
                {typeof(global::Common.StageStateUpdateData), 286},
                {typeof(global::Common.StageResultStateUpdateComponent), 287},
                {typeof(global::Common.StageResultUnlockAreaComponent), 288},
                {typeof(global::Common.StageSpawnerComponent), 289},
                {typeof(global::Common.StageStateUpdateModifaction), 290},
                {typeof(global::Common.StatusAutoDestroyComponent), 291},
                {typeof(global::Common.StatusBaseComponent), 292},
                {typeof(global::Common.StatusComponent), 293},
                {typeof(global::Common.StatusCountSkillComponent), 294},
                {typeof(global::Common.StatusDieComponent), 295},
                {typeof(global::Common.StatusHitSkillComponent), 296},
                {typeof(global::Common.StatusPropComponent), 297},
                {typeof(global::Common.StringArrayData), 298},
                {typeof(global::Common.StringData), 299},
                {typeof(global::Common.StringIntListData), 300},
                {typeof(global::Common.StringSet), 301},
                {typeof(global::Common.TakeOffEquipModifaction), 302},
                {typeof(global::Common.Team), 303},
                {typeof(global::Common.TestDb), 304},
                {typeof(global::Common.TimeToLiveComponent), 305},
                {typeof(global::Common.TransformComponent), 306},
                {typeof(global::Common.UIntData), 307},
                {typeof(global::Common.Vector3List), 308},
                {typeof(global::Common.Vector3w), 309},
                {typeof(global::Common.WearEquipModifaction), 310},
                {typeof(global::Common.WorldComponent), 311},
                {typeof(global::Common.WorldExploreMsg), 312},
                {typeof(global::Common.WorldStageComponent), 313},
                {typeof(global::Common.GroundComponent), 314},
                {typeof(global::Common.LoBaseComponent), 315},
                {typeof(global::Common.StageConditionComponent), 316},
                {typeof(global::Common.StageResultComponent), 317},
            };

            // Sized from lookup.Count, which is 318, because exactly one formatter is added per
            // table entry. The finished map therefore has the same key set as lookup.
            formatterMap = new global::System.Collections.Generic.Dictionary<Type, object>(lookup.Count);
            // The enumeration order of a Dictionary is not something to rely on, but nothing here
            // depends on it. Each formatter is created independently from its own key and stored
            // under its own type, so the finished map is the same whatever order the pairs arrive
            // in.
            foreach (var entry in lookup)
            {
                // CreateFormatter is called once per entry, so each type gets a single instance
                // that every later GetFormatter call for that type shares. For example,
                // typeof(Common.Quality) carries key 59 and yields one QualityFormatter. Add
                // cannot meet a duplicate, because the keys of lookup are already unique. Every
                // key from 0 to 317 has a case in the switch, so no null value is stored for the
                // current table.
                formatterMap.Add(entry.Key, CreateFormatter(entry.Value));
            }
        }

        /// <summary>
        /// Returns the prebuilt formatter for exactly the type t, or null when t is not in the
        /// table. For t = typeof(Dictionary&lt;Common.ItemType, Dictionary&lt;int,
        /// Common.ItemData&gt;&gt;), the call finds the DictionaryFormatter built from key 13. For
        /// t = typeof(HashSet&lt;long&gt;), it finds nothing and returns null. The call constructs
        /// nothing, because all formatters already exist. A null t makes Dictionary.TryGetValue
        /// throw ArgumentNullException.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            // TryGetValue leaves this as null when the type is not found.
            object formatter;
            // This is a single hash lookup on the Type key. Base types, interfaces and other
            // generic arguments of a listed type do not match, so a type must be listed exactly as
            // it will be requested.
            if (formatterMap.TryGetValue(t, out formatter)) return formatter;
            // Null is the only signal that this table has no formatter for t, so callers must
            // check for it before using the result.
            return null;
        }

        /// <summary>
        /// Turns a table key into a new formatter object. It builds a fresh instance on every call
        /// and keeps nothing, so caching happens only in formatterMap. Calling it twice with 6
        /// would give two distinct ListFormatter&lt;int&gt; objects. Every formatter here is
        /// created with no constructor arguments, so none of them takes settings from this class.
        /// </summary>
        static object CreateFormatter(int key)
        {
            // The case labels mirror the numbers in lookup one for one. To move or renumber an
            // entry, change the number in both places. Otherwise a type would be stored with
            // another type's formatter, for example List<int> receiving a DictionaryFormatter<int,
            // int>. That mistake would not be caught here, because the map stores every formatter
            // as object.
            switch (key)
            {
                // Keys 0 through 46 cover collection types and use the library's generic
                // formatters: fifteen DictionaryFormatter, twenty-nine ListFormatter, two
                // HashSetFormatter and one LinkedListFormatter. Each is closed over the exact type
                // arguments listed in lookup. So Dictionary<int, Common.ActionRuntimeData> here
                // and Dictionary<int, Common.ItemData> at key 7 get separate formatters. The
                // element type Common.ActionRuntimeData has its own entry at key 67.
                case 0: return new MessagePack.Formatters.DictionaryFormatter<int, global::Common.ActionRuntimeData>();
                // Dictionary<int, int> is the same closed type used as the inner value of key 24's
                // Dictionary<Common.ItemType, Dictionary<int, int>>. Each outer and inner closed
                // type listed still gets its own table entry.
                case 1: return new MessagePack.Formatters.DictionaryFormatter<int, int>();
                case 2: return new MessagePack.Formatters.ListFormatter<global::Common.Pos2d>();
                // Key 3 covers a List of the Unity engine Vector3. The Common.Vector3List type at
                // key 308 is a different Type, with its own formatter, so the two never share an
                // entry.
                case 3: return new MessagePack.Formatters.ListFormatter<global::UnityEngine.Vector3>();
                // HashSetFormatter<int> at key 4 and HashSetFormatter<string> at key 21 are the
                // only set formatters in this switch. A HashSet of any other element type gets
                // null from GetFormatter.
                case 4: return new MessagePack.Formatters.HashSetFormatter<int>();
                // The value type Common.ItemParam has its own formatter at key 93. Dictionaries of
                // a related element type, such as Common.ItemParamSkill at key 23, need their own
                // entry.
                case 5: return new MessagePack.Formatters.DictionaryFormatter<string, global::Common.ItemParam>();
                // List<int> at key 6 is not the same Type as Common.IntList at key 158 or the
                // HashSet<int> at key 4, so each has a separate formatter.
                case 6: return new MessagePack.Formatters.ListFormatter<int>();
                case 7: return new MessagePack.Formatters.DictionaryFormatter<int, global::Common.ItemData>();
                // Common.PropType is the key type of this dictionary and also has its own entry at
                // key 53 with PropTypeFormatter. Common.EquipPos at keys 11 and 25 and
                // Common.Quality at key 28 follow the same pattern.
                case 8: return new MessagePack.Formatters.DictionaryFormatter<global::Common.PropType, int>();
                // The element type Common.EcComponent has its own formatter at key 111. The list
                // formatter here is a separate object from that one.
                case 9: return new MessagePack.Formatters.ListFormatter<global::Common.EcComponent>();
                case 10: return new MessagePack.Formatters.DictionaryFormatter<int, global::Common.EcEntity>();
                case 11: return new MessagePack.Formatters.DictionaryFormatter<global::Common.EquipPos, global::Common.ItemData>();
                // A list of Common.Direction, a type that has its own entry at key 55.
                case 12: return new MessagePack.Formatters.ListFormatter<global::Common.Direction>();
                // Key 13 nests one dictionary inside another. The outer key is Common.ItemType,
                // and each value is a Dictionary<int, Common.ItemData>, the same closed type as
                // key 7. Keys 24 and 29 nest in the same way, with inner types matching keys 1 and
                // 28.
                case 13: return new MessagePack.Formatters.DictionaryFormatter<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, global::Common.ItemData>>();
                case 14: return new MessagePack.Formatters.ListFormatter<global::Common.GamePlayerInfo>();
                // List<Common.GameMonsterInfo> is a different Type from Common.GameMonsterInfoList
                // at key 133. A request for one never returns the other's formatter.
                case 15: return new MessagePack.Formatters.ListFormatter<global::Common.GameMonsterInfo>();
                case 16: return new MessagePack.Formatters.ListFormatter<global::Common.GameStepMsg>();
                case 17: return new MessagePack.Formatters.ListFormatter<global::Common.GameRoundMsg>();
                case 18: return new MessagePack.Formatters.ListFormatter<global::Common.AwardData>();
                case 19: return new MessagePack.Formatters.ListFormatter<global::Common.FactionInfo>();
                // List<long> at key 20 is separate from Common.LongList at key 182, which has its
                // own formatter.
                case 20: return new MessagePack.Formatters.ListFormatter<long>();
                case 21: return new MessagePack.Formatters.HashSetFormatter<string>();
                // The element type Common.MySerializable has its own entry at key 128. This list
                // formatter is still a separate entry.
                case 22: return new MessagePack.Formatters.ListFormatter<global::Common.MySerializable>();
                case 23: return new MessagePack.Formatters.DictionaryFormatter<int, global::Common.ItemParamSkill>();
                case 24: return new MessagePack.Formatters.DictionaryFormatter<global::Common.ItemType, global::System.Collections.Generic.Dictionary<int, int>>();
                case 25: return new MessagePack.Formatters.DictionaryFormatter<global::Common.EquipPos, int>();
                // Key 26 maps int to List<int>, and that inner list type is the same closed type
                // as key 6.
                case 26: return new MessagePack.Formatters.DictionaryFormatter<int, global::System.Collections.Generic.List<int>>();
                case 27: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerMapData>();
                // Common.Quality is both the key here and, nested, the inner key of key 29.
                // Quality itself has its own entry at key 59.
                case 28: return new MessagePack.Formatters.DictionaryFormatter<global::Common.Quality, int>();
                case 29: return new MessagePack.Formatters.DictionaryFormatter<int, global::System.Collections.Generic.Dictionary<global::Common.Quality, int>>();
                case 30: return new MessagePack.Formatters.DictionaryFormatter<string, string>();
                case 31: return new MessagePack.Formatters.ListFormatter<global::Common.TaskData>();
                case 32: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerSingleAwardData>();
                // List<Common.PlayerAwardRequest> at key 33 is not the same Type as
                // Common.PlayerAwardRequestList at key 214. Both are listed, each with its own
                // formatter.
                case 33: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerAwardRequest>();
                case 34: return new MessagePack.Formatters.ListFormatter<global::Common.MessageData>();
                // Keys 35 to 37 are lists of the three furniture-edit info types. Those element
                // types have their own entries at 233, 234 and 235, and the request type at 236 is
                // separate again.
                case 35: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerHomeFurnitureEditAddInfo>();
                case 36: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerHomeFurnitureEditRemoveInfo>();
                case 37: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerHomeFurnitureEditMoveInfo>();
                case 38: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerAwardMsg>();
                case 39: return new MessagePack.Formatters.ListFormatter<global::Common.PlayerStageSubmitSimpleData>();
                // Key 40 is the only LinkedList in the table. Its element type,
                // Common.RoundRuntimeData, has its own formatter at key 83.
                case 40: return new MessagePack.Formatters.LinkedListFormatter<global::Common.RoundRuntimeData>();
                case 41: return new MessagePack.Formatters.ListFormatter<global::Common.SkillData>();
                case 42: return new MessagePack.Formatters.ListFormatter<global::Common.StageSpawnData>();
                case 43: return new MessagePack.Formatters.ListFormatter<global::Common.StageStateUpdateData>();
                // List<string> at key 44 differs from HashSet<string> at key 21, and from
                // Common.StringArrayData at 298 and Common.StringSet at 301. Each of these needs
                // and has its own entry.
                case 44: return new MessagePack.Formatters.ListFormatter<string>();
                case 45: return new MessagePack.Formatters.ListFormatter<global::Common.Profession>();
                // Key 46 is the last collection entry. From key 47 on, every case builds a
                // formatter class from the MessagePack.Formatters.Common namespace for the
                // matching Common type.
                case 46: return new MessagePack.Formatters.ListFormatter<global::Common.EcEntity>();
                // Keys 47 to 61 form a block listed before the remaining Common types. Several of
                // them appear above as collection type arguments, for example Common.EquipPos at
                // keys 11 and 25, which has its own entry at 54.
                case 47: return new MessagePack.Formatters.Common.ActionTypeFormatter();
                case 48: return new MessagePack.Formatters.Common.SourceOperateFormatter();
                case 49: return new MessagePack.Formatters.Common.HomeBehaviourFormatter();
                case 50: return new MessagePack.Formatters.Common.ProfessionFormatter();
                case 51: return new MessagePack.Formatters.Common.JingjieFormatter();
                case 52: return new MessagePack.Formatters.Common.SerializeTypeFormatter();
                case 53: return new MessagePack.Formatters.Common.PropTypeFormatter();
                case 54: return new MessagePack.Formatters.Common.EquipPosFormatter();
                case 55: return new MessagePack.Formatters.Common.DirectionFormatter();
                case 56: return new MessagePack.Formatters.Common.ItemTypeFormatter();
                case 57: return new MessagePack.Formatters.Common.LogLevelFormatter();
                case 58: return new MessagePack.Formatters.Common.MapTypeFormatter();
                case 59: return new MessagePack.Formatters.Common.QualityFormatter();
                case 60: return new MessagePack.Formatters.Common.TaskStateFormatter();
                case 61: return new MessagePack.Formatters.Common.ElementTypeFormatter();
                // From key 62 to 317, each case pairs one Common type with the formatter class
                // named after it plus a Formatter suffix. When adding a type, follow the same
                // pattern in both lookup and this switch.
                case 62: return new MessagePack.Formatters.Common.AuthInfoFormatter();
                case 63: return new MessagePack.Formatters.Common.DeviceDataFormatter();
                case 64: return new MessagePack.Formatters.Common.AAALoginRequestFormatter();
                case 65: return new MessagePack.Formatters.Common.AAALoginResponseFormatter();
                case 66: return new MessagePack.Formatters.Common.AccountDataFormatter();
                case 67: return new MessagePack.Formatters.Common.ActionRuntimeDataFormatter();
                case 68: return new MessagePack.Formatters.Common.ActionAgentComponentFormatter();
                case 69: return new MessagePack.Formatters.Common.ActionAwardComponentFormatter();
                case 70: return new MessagePack.Formatters.Common.ActionBaseComponentFormatter();
                case 71: return new MessagePack.Formatters.Common.ActionComponentFormatter();
                case 72: return new MessagePack.Formatters.Common.ActionFurnitureUsingComponentFormatter();
                // Pos2d sits at key 73, between action components, and Pos2dw is a separate type
                // at key 265. A key number is only a pairing link, so its place in the sequence
                // has no effect on lookup.
                case 73: return new MessagePack.Formatters.Common.Pos2dFormatter();
                case 74: return new MessagePack.Formatters.Common.ActionGridMoveComponentFormatter();
                case 75: return new MessagePack.Formatters.Common.ActionHomeAwardComponentFormatter();
                case 76: return new MessagePack.Formatters.Common.ActionPathMoveComponentFormatter();
                case 77: return new MessagePack.Formatters.Common.ActionSkillMoveComponentFormatter();
                case 78: return new MessagePack.Formatters.Common.ActionTransferComponentFormatter();
                case 79: return new MessagePack.Formatters.Common.ActionUseFurnitureComponentFormatter();
                case 80: return new MessagePack.Formatters.Common.ActionWorldExploreComponentFormatter();
                case 81: return new MessagePack.Formatters.Common.ActionWorldFlyComponentFormatter();
                case 82: return new MessagePack.Formatters.Common.ActionWorldLandComponentFormatter();
                // RoundRuntimeData at key 83 is also the element type of the LinkedList at key 40.
                // Those two entries produce different formatter objects.
                case 83: return new MessagePack.Formatters.Common.RoundRuntimeDataFormatter();
                case 84: return new MessagePack.Formatters.Common.AddRoundDataModifactionFormatter();
                case 85: return new MessagePack.Formatters.Common.AiAgentComponentFormatter();
                case 86: return new MessagePack.Formatters.Common.AiBattleComponentFormatter();
                case 87: return new MessagePack.Formatters.Common.AiComponentFormatter();
                case 88: return new MessagePack.Formatters.Common.AreaAgentComponentFormatter();
                case 89: return new MessagePack.Formatters.Common.AreaUnlockModifactionFormatter();
                case 90: return new MessagePack.Formatters.Common.AsCookieFormatter();
                case 91: return new MessagePack.Formatters.Common.AsGameEndFormatter();
                case 92: return new MessagePack.Formatters.Common.AsMapEntityFormatter();
                case 93: return new MessagePack.Formatters.Common.ItemParamFormatter();
                // AwardData at key 94 is also the element type of the list at key 18.
                case 94: return new MessagePack.Formatters.Common.AwardDataFormatter();
                case 95: return new MessagePack.Formatters.Common.AwardSourceDataFormatter();
                case 96: return new MessagePack.Formatters.Common.BattleComponentFormatter();
                case 97: return new MessagePack.Formatters.Common.BehKnockFlyComponentFormatter();
                case 98: return new MessagePack.Formatters.Common.BoolDataFormatter();
                case 99: return new MessagePack.Formatters.Common.BroadcastRequestFormatter();
                case 100: return new MessagePack.Formatters.Common.CharacterComponentFormatter();
                case 101: return new MessagePack.Formatters.Common.ComponentDbWrapperFormatter();
                case 102: return new MessagePack.Formatters.Common.ContainerDbWraperFormatter();
                // ItemData at key 103 is the value type of the dictionaries at keys 7 and 11, and
                // of the nested dictionary at key 13.
                case 103: return new MessagePack.Formatters.Common.ItemDataFormatter();
                case 104: return new MessagePack.Formatters.Common.CorporationFormatter();
                case 105: return new MessagePack.Formatters.Common.ItemParamSkillFormatter();
                case 106: return new MessagePack.Formatters.Common.SourceInfoFormatter();
                case 107: return new MessagePack.Formatters.Common.DamageComponentFormatter();
                case 108: return new MessagePack.Formatters.Common.DebugChangeEquipModifactionFormatter();
                case 109: return new MessagePack.Formatters.Common.DebugChangeSkillModifactionFormatter();
                case 110: return new MessagePack.Formatters.Common.DebugCharacterControllerComponentFormatter();
                // EcComponent at 111 and EcEntity at 112 reappear as type arguments at keys 9, 10
                // and 46. Each of those collection formatters is a separate object from these two.
                case 111: return new MessagePack.Formatters.Common.EcComponentFormatter();
                case 112: return new MessagePack.Formatters.Common.EcEntityFormatter();
                case 113: return new MessagePack.Formatters.Common.EcContainerFormatter();
                case 114: return new MessagePack.Formatters.Common.EquipAgentComponentFormatter();
                case 115: return new MessagePack.Formatters.Common.FactionInfoFormatter();
                case 116: return new MessagePack.Formatters.Common.FastLoginAuthInfoFormatter();
                case 117: return new MessagePack.Formatters.Common.FreeGroundComponentFormatter();
                case 118: return new MessagePack.Formatters.Common.GameCharacterComponentFormatter();
                case 119: return new MessagePack.Formatters.Common.GameComponentFormatter();
                case 120: return new MessagePack.Formatters.Common.GameCreateResponseFormatter();
                case 121: return new MessagePack.Formatters.Common.GameDebugSettingFormatter();
                case 122: return new MessagePack.Formatters.Common.GameDebugCenterComponentFormatter();
                case 123: return new MessagePack.Formatters.Common.GameEndComponentFormatter();
                case 124: return new MessagePack.Formatters.Common.GameEndModifactionFormatter();
                case 125: return new MessagePack.Formatters.Common.GamePlayerInfoFormatter();
                case 126: return new MessagePack.Formatters.Common.GameEnterRequestFormatter();
                case 127: return new MessagePack.Formatters.Common.GameEntityAddMsgFormatter();
                case 128: return new MessagePack.Formatters.Common.MySerializableFormatter();
                case 129: return new MessagePack.Formatters.Common.GameEntityRemoveMsgFormatter();
                case 130: return new MessagePack.Formatters.Common.GameFailedPlayerDieComponentFormatter();
                case 131: return new MessagePack.Formatters.Common.GameLogicComponentFormatter();
                case 132: return new MessagePack.Formatters.Common.GameMonsterInfoFormatter();
                case 133: return new MessagePack.Formatters.Common.GameMonsterInfoListFormatter();
                case 134: return new MessagePack.Formatters.Common.GameMonsterNormalComponentFormatter();
                case 135: return new MessagePack.Formatters.Common.GameStepMsgFormatter();
                case 136: return new MessagePack.Formatters.Common.GameRoundMsgFormatter();
                case 137: return new MessagePack.Formatters.Common.GamePackMsgFormatter();
                case 138: return new MessagePack.Formatters.Common.GamePosDataFormatter();
                case 139: return new MessagePack.Formatters.Common.GameResultMsgFormatter();
                case 140: return new MessagePack.Formatters.Common.GameStartMsgFormatter();
                case 141: return new MessagePack.Formatters.Common.PlayerGameEndListenerDataFormatter();
                case 142: return new MessagePack.Formatters.Common.GameStartRequestFormatter();
                case 143: return new MessagePack.Formatters.Common.GameSucMonsterDieComponentFormatter();
                case 144: return new MessagePack.Formatters.Common.GridGroundComponentFormatter();
                case 145: return new MessagePack.Formatters.Common.GridMoverComponentFormatter();
                case 146: return new MessagePack.Formatters.Common.GridTransformComponentFormatter();
                case 147: return new MessagePack.Formatters.Common.HitComponentFormatter();
                case 148: return new MessagePack.Formatters.Common.HomeActionFurnitureComponentFormatter();
                case 149: return new MessagePack.Formatters.Common.HomeAiComponentFormatter();
                case 150: return new MessagePack.Formatters.Common.HomeComponentFormatter();
                case 151: return new MessagePack.Formatters.Common.HomeFurnitureComponentFormatter();
                case 152: return new MessagePack.Formatters.Common.HomeFurnitureExitComponentFormatter();
                case 153: return new MessagePack.Formatters.Common.HomeGroundComponentFormatter();
                case 154: return new MessagePack.Formatters.Common.ImmediateDestroyComponentFormatter();
                case 155: return new MessagePack.Formatters.Common.IntBoolDataFormatter();
                case 156: return new MessagePack.Formatters.Common.IntDataFormatter();
                case 157: return new MessagePack.Formatters.Common.IntDictDataFormatter();
                // Common.IntList and Common.IntSet at keys 158 and 159 are separate types from
                // List<int> and HashSet<int>. Each pair of names maps to different keys and
                // different formatters.
                case 158: return new MessagePack.Formatters.Common.IntListFormatter();
                case 159: return new MessagePack.Formatters.Common.IntSetFormatter();
                case 160: return new MessagePack.Formatters.Common.IntStringDataFormatter();
                case 161: return new MessagePack.Formatters.Common.ItemAgentComponentFormatter();
                case 162: return new MessagePack.Formatters.Common.ItemParamAutoIncreaseFormatter();
                case 163: return new MessagePack.Formatters.Common.ItemParamEquipFormatter();
                case 164: return new MessagePack.Formatters.Common.ItemParamExpireTimeFormatter();
                case 165: return new MessagePack.Formatters.Common.ItemParamSelectableFormatter();
                case 166: return new MessagePack.Formatters.Common.LevelComponentFormatter();
                case 167: return new MessagePack.Formatters.Common.LineGroundComponentFormatter();
                case 168: return new MessagePack.Formatters.Common.LoAwardDynComponentFormatter();
                case 169: return new MessagePack.Formatters.Common.LoBehaviourAreaUnlockComponentFormatter();
                case 170: return new MessagePack.Formatters.Common.LoBehaviourComponentFormatter();
                case 171: return new MessagePack.Formatters.Common.LoBehaviourDestroyComponentFormatter();
                case 172: return new MessagePack.Formatters.Common.LoBehaviourSpawnComponentFormatter();
                case 173: return new MessagePack.Formatters.Common.LoBehaviourStateUpdateComponentFormatter();
                case 174: return new MessagePack.Formatters.Common.LoEntityComponentFormatter();
                case 175: return new MessagePack.Formatters.Common.LoEventComponentFormatter();
                case 176: return new MessagePack.Formatters.Common.LoEventStageStateComponentFormatter();
                case 177: return new MessagePack.Formatters.Common.LogicComponentFormatter();
                case 178: return new MessagePack.Formatters.Common.LogicGlobalComponentFormatter();
                case 179: return new MessagePack.Formatters.Common.LogRequestFormatter();
                case 180: return new MessagePack.Formatters.Common.LoLevelComponentFormatter();
                case 181: return new MessagePack.Formatters.Common.LongDataFormatter();
                case 182: return new MessagePack.Formatters.Common.LongListFormatter();
                case 183: return new MessagePack.Formatters.Common.LoTransformComponentFormatter();
                case 184: return new MessagePack.Formatters.Common.LoWorldStageComponentFormatter();
                case 185: return new MessagePack.Formatters.Common.ManagerAliveDataFormatter();
                case 186: return new MessagePack.Formatters.Common.MapCharacterComponentFormatter();
                case 187: return new MessagePack.Formatters.Common.MapCharacterSpawnerComponentFormatter();
                case 188: return new MessagePack.Formatters.Common.MapComponentFormatter();
                case 189: return new MessagePack.Formatters.Common.MapCreateResponseFormatter();
                case 190: return new MessagePack.Formatters.Common.MapEntityAddMsgFormatter();
                case 191: return new MessagePack.Formatters.Common.MapEntityRemoveMsgFormatter();
                case 192: return new MessagePack.Formatters.Common.MapGameEndRequestFormatter();
                // Types whose names end in Modifaction, such as WearEquipModifaction at key 310
                // and AddRoundDataModifaction at key 84, each have their own key. Asking for the
                // EcModifaction type at key 193 returns only this formatter.
                case 193: return new MessagePack.Formatters.Common.EcModifactionFormatter();
                case 194: return new MessagePack.Formatters.Common.MapModifactionMsgFormatter();
                case 195: return new MessagePack.Formatters.Common.MapPlayerInfoFormatter();
                case 196: return new MessagePack.Formatters.Common.MapPlayerUpdateMsgFormatter();
                case 197: return new MessagePack.Formatters.Common.MapStartMsgFormatter();
                case 198: return new MessagePack.Formatters.Common.McPlayerOnlineResponseFormatter();
                case 199: return new MessagePack.Formatters.Common.MessageDataFormatter();
                case 200: return new MessagePack.Formatters.Common.MonsterComponentFormatter();
                case 201: return new MessagePack.Formatters.Common.MonsterSpawnerComponentFormatter();
                case 202: return new MessagePack.Formatters.Common.NewRoundModifactionFormatter();
                case 203: return new MessagePack.Formatters.Common.ObjDataFormatter();
                case 204: return new MessagePack.Formatters.Common.ObjListDataFormatter();
                case 205: return new MessagePack.Formatters.Common.PassiveSkillAgentComponentFormatter();
                case 206: return new MessagePack.Formatters.Common.PCCreateResponseFormatter();
                case 207: return new MessagePack.Formatters.Common.PCLoadOrPrepareResponseFormatter();
                case 208: return new MessagePack.Formatters.Common.PlayerMapDataFormatter();
                case 209: return new MessagePack.Formatters.Common.TaskDataFormatter();
                // Common.Player at key 210 uses PlayerFormatter. The many Player-prefixed request,
                // response and message types around it are separate types with separate
                // formatters, because matching is by exact Type.
                case 210: return new MessagePack.Formatters.Common.PlayerFormatter();
                case 211: return new MessagePack.Formatters.Common.PlayerAwardMsgFormatter();
                case 212: return new MessagePack.Formatters.Common.PlayerSingleAwardDataFormatter();
                case 213: return new MessagePack.Formatters.Common.PlayerAwardRequestFormatter();
                case 214: return new MessagePack.Formatters.Common.PlayerAwardRequestListFormatter();
                case 215: return new MessagePack.Formatters.Common.PlayerBagUpdateMsgFormatter();
                case 216: return new MessagePack.Formatters.Common.PlayerChangeMapRequestFormatter();
                case 217: return new MessagePack.Formatters.Common.PlayerConnectMsgFormatter();
                case 218: return new MessagePack.Formatters.Common.PlayerDebugApplySkillRequestFormatter();
                case 219: return new MessagePack.Formatters.Common.PlayerDebugChangeEquipRequestFormatter();
                case 220: return new MessagePack.Formatters.Common.PlayerDebugChangeSkillRequestFormatter();
                case 221: return new MessagePack.Formatters.Common.PlayerDebugMoveRequestFormatter();
                case 222: return new MessagePack.Formatters.Common.PlayerDebugSpawnMonsterRequestFormatter();
                case 223: return new MessagePack.Formatters.Common.PlayerDebugStageMopupRequestFormatter();
                case 224: return new MessagePack.Formatters.Common.PlayerEndUseFurnitureRequestFormatter();
                case 225: return new MessagePack.Formatters.Common.PlayerEquipLevelUpRequestFormatter();
                case 226: return new MessagePack.Formatters.Common.PlayerRemoveItemsResponseFormatter();
                case 227: return new MessagePack.Formatters.Common.PlayerEquipLevelUpResponseFormatter();
                case 228: return new MessagePack.Formatters.Common.PlayerEquipRefineRequestFormatter();
                case 229: return new MessagePack.Formatters.Common.PlayerEquipRefineResponseFormatter();
                case 230: return new MessagePack.Formatters.Common.PlayerEquipSkillRequestFormatter();
                case 231: return new MessagePack.Formatters.Common.PlayerGameNextRoundRequestFormatter();
                case 232: return new MessagePack.Formatters.Common.PlayerGameRecordMsgFormatter();
                case 233: return new MessagePack.Formatters.Common.PlayerHomeFurnitureEditAddInfoFormatter();
                case 234: return new MessagePack.Formatters.Common.PlayerHomeFurnitureEditRemoveInfoFormatter();
                case 235: return new MessagePack.Formatters.Common.PlayerHomeFurnitureEditMoveInfoFormatter();
                case 236: return new MessagePack.Formatters.Common.PlayerHomeFurnitureEditRequestFormatter();
                case 237: return new MessagePack.Formatters.Common.PlayerItemMergeRequestFormatter();
                case 238: return new MessagePack.Formatters.Common.PlayerItemSplitRequestFormatter();
                case 239: return new MessagePack.Formatters.Common.PlayerMapMoveRequestFormatter();
                case 240: return new MessagePack.Formatters.Common.PlayerMapStopRequestFormatter();
                case 241: return new MessagePack.Formatters.Common.PlayerMopUpStageRequestFormatter();
                case 242: return new MessagePack.Formatters.Common.PlayerMopUpStageResponseFormatter();
                case 243: return new MessagePack.Formatters.Common.PlayerOpenChestRequestFormatter();
                case 244: return new MessagePack.Formatters.Common.PlayerSkillLevelUpRequestFormatter();
                case 245: return new MessagePack.Formatters.Common.PlayerSkillLevelUpResponseFormatter();
                case 246: return new MessagePack.Formatters.Common.PlayerSpawnerComponentFormatter();
                case 247: return new MessagePack.Formatters.Common.PlayerStageBattleRequestFormatter();
                case 248: return new MessagePack.Formatters.Common.PlayerStageLandRequestFormatter();
                case 249: return new MessagePack.Formatters.Common.PlayerStageStageRequestFormatter();
                case 250: return new MessagePack.Formatters.Common.PlayerStageSubmitSimpleDataFormatter();
                case 251: return new MessagePack.Formatters.Common.PlayerStageSubmitRequestFormatter();
                case 252: return new MessagePack.Formatters.Common.PlayerStageTouchRequestFormatter();
                case 253: return new MessagePack.Formatters.Common.PlayerStartStageRequestFormatter();
                case 254: return new MessagePack.Formatters.Common.PlayerSwitchMapRequestFormatter();
                case 255: return new MessagePack.Formatters.Common.PlayerTakeOffEquipRequestFormatter();
                case 256: return new MessagePack.Formatters.Common.PlayerTakeOffSkillRequestFormatter();
                case 257: return new MessagePack.Formatters.Common.PlayerTaskUpdateMsgFormatter();
                case 258: return new MessagePack.Formatters.Common.PlayerTransferRequestFormatter();
                case 259: return new MessagePack.Formatters.Common.PlayerUseFurnitureRequestFormatter();
                case 260: return new MessagePack.Formatters.Common.PlayerWearEquipRequestFormatter();
                case 261: return new MessagePack.Formatters.Common.PlayerWorldExploreRequestFormatter();
                case 262: return new MessagePack.Formatters.Common.PlayerWorldFlyRequestFormatter();
                case 263: return new MessagePack.Formatters.Common.PMAliveResponseFormatter();
                case 264: return new MessagePack.Formatters.Common.PMConnectRequestFormatter();
                case 265: return new MessagePack.Formatters.Common.Pos2dwFormatter();
                case 266: return new MessagePack.Formatters.Common.PropComponentFormatter();
                case 267: return new MessagePack.Formatters.Common.RemoveRoundDataModifactionFormatter();
                case 268: return new MessagePack.Formatters.Common.RequestDataFormatter();
                case 269: return new MessagePack.Formatters.Common.ResponseDataFormatter();
                case 270: return new MessagePack.Formatters.Common.RoundComponentFormatter();
                case 271: return new MessagePack.Formatters.Common.RoundDriverComponentFormatter();
                case 272: return new MessagePack.Formatters.Common.SkillDataFormatter();
                case 273: return new MessagePack.Formatters.Common.SkillAgentComponentFormatter();
                case 274: return new MessagePack.Formatters.Common.SkillComponentFormatter();
                case 275: return new MessagePack.Formatters.Common.StageBehBattleComponentFormatter();
                case 276: return new MessagePack.Formatters.Common.StageBehStageComponentFormatter();
                case 277: return new MessagePack.Formatters.Common.StageBehSubmitComponentFormatter();
                case 278: return new MessagePack.Formatters.Common.StageBehTouchComponentFormatter();
                case 279: return new MessagePack.Formatters.Common.StageConLevelComponentFormatter();
                case 280: return new MessagePack.Formatters.Common.StageResultAwardComponentFormatter();
                case 281: return new MessagePack.Formatters.Common.StageResultAwardDynComponentFormatter();
                case 282: return new MessagePack.Formatters.Common.StageResultAwardSpawnComponentFormatter();
                case 283: return new MessagePack.Formatters.Common.StageResultDestroyComponentFormatter();
                case 284: return new MessagePack.Formatters.Common.StageSpawnDataFormatter();
                case 285: return new MessagePack.Formatters.Common.StageResultSpawnSingleComponentFormatter();
                case 286: return new MessagePack.Formatters.Common.StageStateUpdateDataFormatter();
                case 287: return new MessagePack.Formatters.Common.StageResultStateUpdateComponentFormatter();
                case 288: return new MessagePack.Formatters.Common.StageResultUnlockAreaComponentFormatter();
                case 289: return new MessagePack.Formatters.Common.StageSpawnerComponentFormatter();
                case 290: return new MessagePack.Formatters.Common.StageStateUpdateModifactionFormatter();
                case 291: return new MessagePack.Formatters.Common.StatusAutoDestroyComponentFormatter();
                case 292: return new MessagePack.Formatters.Common.StatusBaseComponentFormatter();
                case 293: return new MessagePack.Formatters.Common.StatusComponentFormatter();
                case 294: return new MessagePack.Formatters.Common.StatusCountSkillComponentFormatter();
                case 295: return new MessagePack.Formatters.Common.StatusDieComponentFormatter();
                case 296: return new MessagePack.Formatters.Common.StatusHitSkillComponentFormatter();
                case 297: return new MessagePack.Formatters.Common.StatusPropComponentFormatter();
                case 298: return new MessagePack.Formatters.Common.StringArrayDataFormatter();
                case 299: return new MessagePack.Formatters.Common.StringDataFormatter();
                case 300: return new MessagePack.Formatters.Common.StringIntListDataFormatter();
                case 301: return new MessagePack.Formatters.Common.StringSetFormatter();
                case 302: return new MessagePack.Formatters.Common.TakeOffEquipModifactionFormatter();
                case 303: return new MessagePack.Formatters.Common.TeamFormatter();
                // Common.TestDb at key 304 is listed like any other type, so its formatter is also
                // built in the static constructor along with the rest.
                case 304: return new MessagePack.Formatters.Common.TestDbFormatter();
                case 305: return new MessagePack.Formatters.Common.TimeToLiveComponentFormatter();
                case 306: return new MessagePack.Formatters.Common.TransformComponentFormatter();
                case 307: return new MessagePack.Formatters.Common.UIntDataFormatter();
                case 308: return new MessagePack.Formatters.Common.Vector3ListFormatter();
                case 309: return new MessagePack.Formatters.Common.Vector3wFormatter();
                case 310: return new MessagePack.Formatters.Common.WearEquipModifactionFormatter();
                case 311: return new MessagePack.Formatters.Common.WorldComponentFormatter();
                case 312: return new MessagePack.Formatters.Common.WorldExploreMsgFormatter();
                case 313: return new MessagePack.Formatters.Common.WorldStageComponentFormatter();
                // Keys 314 to 317 are appended after the run that ends at key 313. A new type can
                // go at the end the same way, with the next number, 318, provided the capacity of
                // lookup is raised and a matching case is added here.
                case 314: return new MessagePack.Formatters.Common.GroundComponentFormatter();
                case 315: return new MessagePack.Formatters.Common.LoBaseComponentFormatter();
                case 316: return new MessagePack.Formatters.Common.StageConditionComponentFormatter();
                // 317 is the highest key, and the lookup capacity of 318 counts keys 0 through
                // 317.
                case 317: return new MessagePack.Formatters.Common.StageResultComponentFormatter();
                // A key without a case returns null rather than throwing. If a new table entry had
                // no matching case, formatterMap would store null for that type, and GetFormatter
                // would return null just as for a type that is not listed.
                default: return null;
            }
        }
    }
}
