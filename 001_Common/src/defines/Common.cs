/*
 * Shared definitions for the whole program. They cover game-wide tuning values and item and map
 * groupings in Const, numeric error codes in ErrCode, login-type strings, and the numeric
 * identifiers for server messages and requests. MsgType and ReqType each build a reverse table in
 * their static constructor, mapping every public static field value to its field name, so their
 * ToString lookups work from the first access with no setup call. Identifiers in those two classes
 * are offsets from a private base, and FormatReqId takes that base off again. Members declared
 * const are copied into callers at compile time, while the many plain static fields stay
 * assignable at run time.
 */
using GameConfig;
using GFrameCommon;
using System;
using System.Collections.Generic;

namespace Common {
    /// <summary>
    /// Mixes const members, which are fixed at build time, with ordinary static fields, whose
    /// initializers run in declaration order during type initialization; that order matters for
    /// values derived from earlier fields, such as GameOfflineDestroyDelay.
    /// </summary>
    public class Const {
        /// <summary>
        /// Private base for the handle numbers; only the constants derived from it are visible
        /// outside Const.
        /// </summary>
        private const int HANDLE_START = 204;
        public const int LOCAL_LOG_HANDLE = HANDLE_START;
        public const int PRE_HANDLE_COUNT = 6;
        /// <summary>
        /// Sits PRE_HANDLE_COUNT places after the local log handle: 204 + 6 = 210.
        /// </summary>
        public const int AAA_HANDLE = LOCAL_LOG_HANDLE + PRE_HANDLE_COUNT;

        /// <summary>
        /// As const values, the address and port are compiled into any assembly that reads them, so
        /// changing them means rebuilding those callers too.
        /// </summary>
        public const string Ip = "127.0.0.1";
        public const int Port = 9222;
        public const string CONFIG_PATH = "Config/";
        /// <summary>
        /// Joined at compile time from CONFIG_PATH, giving "Config/EC/"; both paths end in a slash
        /// so a file name can be appended directly.
        /// </summary>
        public const string EC_CONFIG_PATH = CONFIG_PATH + "EC/";
        public const float Epsilon = 0.00001f;

        /// <summary>
        /// 怪物阵营
        /// </summary>
        public const int MonsterFaction = 127;

        public const int GameMaxRound = 2000;
        /// <summary>
        /// Declared static rather than const, so unlike the neighbouring limits it can be
        /// reassigned at run time.
        /// </summary>
        public static int DEF_NODE_WEIGHT = 10000;
        public const int RootEntityId = 1;

        /// <summary>
        /// 手动配置实体id上限
        /// </summary>
        public const int ManualConfigEtityIdMax = 500;
        /// <summary>
        /// 策划预排实体id上限
        /// </summary>
        public const int PreConfigEntityIdMax = 1000;

        /// <summary>
        /// 金钱id
        /// </summary>
        public static int MoneyId = 1;
        /// <summary>
        /// 钻石id
        /// </summary>
        public static int DiamonId = 2;
        /// <summary>
        /// 人物经验
        /// </summary>
        public static int PlayerExpItemId = 50;
        /// <summary>
        /// 精魄id
        /// </summary>
        public static int SpriteId = 52;
        /// <summary>
        /// 感悟id
        /// </summary>
        public static int GanwuId = 53;
        public const float HomeRandomBehPadding = 0.5f;
        /// <summary>
        /// DateTime cannot be a C# const, so this fixed UTC instant is a static field, which also
        /// leaves it assignable.
        /// </summary>
        public static DateTime DailyStartTimeUtc = new DateTime(2020, 6, 7, 20, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Lists the same three map types that GetMapDefClassId handles; a type added here without
        /// a matching case there would log an error and get 0.
        /// </summary>
        public static List<MapType> MapTypeArray = new List<MapType>() {
            MapType.Home,
            MapType.World,
            MapType.Corporation
        };
        /// <summary>
        /// Round timing values are plain floats and can be tuned at run time; only
        /// GameOfflineDestroyDelay is derived from another of them.
        /// </summary>
        public static float GameRoundOperateTime = 30f;
        public static float GameRoundOverTime = 2f;
        public static float GameEndDestroyDelay = 180f;
        /// <summary>
        /// Computed once during type initialization as 180 + 120 = 300; GameEndDestroyDelay is
        /// declared above, so it is already set here, but later changes to it do not carry over to
        /// this value.
        /// </summary>
        public static float GameOfflineDestroyDelay = GameEndDestroyDelay + 120;
        public static float GameRoundPrepareTime = 1f;
        public static string DefPlayerIcon = "1";
        public static string DefPlayerName = "";
        public static float GameGridSize = 1.5f;
        public static float EditorGridSize = 0.5f;
        /// <summary>
        /// A one-element list holding Pos2d.Zero; it is a single shared instance, so anything added
        /// to it changes the default seen by every reader.
        /// </summary>
        public static List<Pos2d> DefRange = new List<Pos2d>() { Pos2d.Zero };
        public static string WORLD_STAGE_CLICK_MASK = "Click";
        public static string UI_MASK = "UI";


        /// <summary>
        /// A set rather than a list, so membership is tested with Contains; it holds one source.
        /// </summary>
        public static HashSet<SourceOperate> BagSourceOperates = new HashSet<SourceOperate> {
            SourceOperate.WorldStageAward,
        };
        public static float DefTurnTime = 0.5f;
        /// <summary>
        /// Another fixed UTC instant kept in a static field for the same reason as
        /// DailyStartTimeUtc.
        /// </summary>
        public static DateTime DATETIME_NONE = new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public static float WorldMoveSpeed = 5;
        public static float HomeWalkSpeed = 1.2f;
        public static float HomeMoveSpeed = 4;
        public static float GameMoveTime = 0.5f;
        public static float ElementTypeFactor = 1.3f;//属性伤害系数
        public static int DebugGameClassId = 1999;
        public static int WorldItemEntityId = 9999;
        /// <summary>
        /// Union of the four kinds in EquipTypes and the three in SkillTypes; none of the skill
        /// piece kinds are included.
        /// </summary>
        public static List<ItemType> ExpensiveItemTypes = new List<ItemType>() {
            ItemType.Sword,
            ItemType.Bell,
            ItemType.Pot,
            ItemType.Jade,
            ItemType.ActiveSkill,
            ItemType.MainSkill,
            ItemType.PassiveSkill
        };
        /// <summary>
        /// Subset of EquipTypes that holds only Sword.
        /// </summary>
        public static List<ItemType> WeaponTypes = new List<ItemType> { ItemType.Sword };
        /// <summary>
        /// The four equipment kinds; ExpensiveItemTypes repeats them alongside the skill kinds.
        /// </summary>
        public static List<ItemType> EquipTypes = new List<ItemType> {
            ItemType.Sword,
            ItemType.Bell,
            ItemType.Pot,
            ItemType.Jade
        };
        /// <summary>
        /// SkillTypes and SkillPieceTypes list Main, Active and Passive in the same order, so an
        /// index into one names the matching kind in the other.
        /// </summary>
        public static List<ItemType> SkillTypes = new List<ItemType>() { ItemType.MainSkill, ItemType.ActiveSkill, ItemType.PassiveSkill };
        public static List<ItemType> SkillPieceTypes = new List<ItemType>() { ItemType.MainSkillPiece, ItemType.ActiveSkillPiece, ItemType.PassiveSkillPiece };
        /// <summary>
        /// Maps each supported map type to a fixed class id: Home gives 3, World gives 100 and
        /// Corporation gives 200. Any other value is logged as an error and yields 0, so 0 marks an
        /// unsupported type.
        /// </summary>
        public static int GetMapDefClassId(MapType mapType) {
            switch (mapType) {
                case MapType.Home: return 3;
                case MapType.World: return 100;
                case MapType.Corporation: return 200;
                default:
                    // Logging before returning leaves a trace of the bad value, because the 0
                    // result alone does not say which type was asked for.
                    LogUtils.Error($"GetMapDefClassId mapType unsupported, mapType:{mapType}");
                    return 0;
            }
        }
        /// <summary>
        /// Two multipliers, 1 and 2, in ascending order.
        /// </summary>
        public static List<float> BattleSpeeds = new List<float>() { 1, 2 };
        public static int OPEN_CHEST_MAX_COUNT = 10;
    }

    /// <summary>
    /// Adds application error codes to the network layer's base codes. The section comments group
    /// them: AAA from 200, PC from 300, MC from 400, SQL from 900, and Player, Map, Home, World and
    /// Game sections starting at 1100, 2100, 3100, 4100 and 5100. As consts, these values are
    /// compiled into every caller.
    /// </summary>
    public class ErrCode : GodNetClient.NetCore.ErrCode {
        /// <summary>
        /// General request-handling failures sit in the 100s, below the first named section.
        /// </summary>
        public const int UNHANDLED_EXCEPTION = 101;

        public const int NO_RESPONSE = 102;

        public const int REQUEST_ERROR = 103;

        public const int NO_INIT_ERROR = 104;

        public const int OVERLOAD_ERROR = 108;
        public const int SERVICE_NOT_READY = 109;

        //AAA
        public const int AAA_PLAYER_NODE_NOT_EXIST = 200;

        public const int AAA_PLAYER_BUSY = 201;

        public const int AAA_PLAYER_NOT_EXIST = 202;

        public const int AAA_PM_NOT_READY = 203;

        public const int AAA_FULL_UPDATE = 204;

        public const int AAA_HOT_UPDATE = 205;

        public const int AAA_ACCOUNT_TYPE_UNSUPPORTED = 206;

        public const int AAA_PLAYER_BAN = 207;

        public const int AAA_CREATE_PLAYER_FAILED = 208;

        public const int AAA_LINK_ERROR = 209;

        //PC
        public const int PC_NO_PLAYER_MANAGER_AVALIABLE = 300;

        public const int PC_PLAYER_LOCKED = 301;

        //MC
        public const int MC_PLAYER_NOT_IN_MAP = 400;

        public const int MC_PLAYER_ONLINE = 401;

        public const int MC_MANAGER_NOT_AVALIABLE = 402;

        //SQL
        public const int SQL_UNCONNECTED = 900;

        public const int SQL_REQUEST_ERROR = 901;

        public const int SQL_QUERY_FAIELD = 902;

        public const int SQL_INSERT_FAIELD = 903;

        public const int SQL_UPDATE_FAIELD = 904;

        public const int SQL_DELETE_FAIELD = 905;

        public const int SQL_DELETE_NOTHING = 906;

        //Player
        public const int PLAYER_NOT_EXIST = 1100;

        public const int PLAYER_CONNECTION_ERROR = 1101;

        public const int PLAYER_COOKIE_ERROR = 1102;

        public const int PLAYER_LINK_ERROR = 1103;

        public const int PLAYER_EXIST = 1104;

        public const int PLAYER_PRE_REQUEST_NOT_END = 1105;

        public const int PLAYER_NOT_IN_SOURCE_MAP = 1106;

        public const int PLAYER_SOURCE_TARGET_MAP_SAME_TYPE = 1107;

        public const int PLAYER_ALREADY_IN_TARGET_MAP = 1108;

        public const int PLAYER_ITEM_NOT_EXIST = 1109;

        public const int PLAYER_MAP_NOT_EXIST = 1110;

        public const int PLAYER_STAGE_NOT_AVAILABLE = 1011;

        public const int PLAYER_STAGE_NOT_EXIST = 1012;

        public const int PLAYER_GAME_NOT_EXIST = 1113;

        public const int PLAYER_EQUIPT_TYPE_POS_ERROR = 1114;

        public const int PLAYER_ITEM_ID_WRONG = 1115;

        public const int PLAYER_ITEM_NOT_ENOUGH = 1116;

        public const int PLAYER_EXP_NOT_ENOUGH = 1117;

        public const int PLAYER_JINGJIE_NOT_ENOUGH = 1118;

        public const int PLAYER_LEVEL_NOT_ENOUGH = 1119;

        public const int PLAYER_ITEM_MERGE_FORMULA_NOT_EXIST = 1120;

        public const int PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH = 1121;

        public const int PLAYER_SKILL_LEVEL_UP_EXP_NOT_ENOUGH = 1122;

        public const int PLAYER_SKILL_LEVEL_OVER_UPPER_LIMIT = 1123;

        public const int PLAYER_SKILL_ALREADY_HAVE = 1124;

        public const int PLAYER_SKILL_NOT_EXIST = 1125;

        public const int PLAYER_SKILL_RANK_OVER_UPPER_LIMIT = 1126;

        public const int PLAYER_STAGE_REPEAT_COUNT_FULL = 1027;

        public const int PLAYER_STAGE_NOT_ALLOW_USER_START = 1028;

        public const int PLAYER_SKILL_SKILL_SLOT_NOT_EXIST = 1129;

        public const int PLAYER_STAGE_COST_NOT_ENOUGH = 1030;

        public const int PLAYER_STAGE_FIRST_NOT_SUPPORT_MOP_UP = 1031;

        public const int PLAYER_STAGE_NOT_SUPPORT_MOP_UP = 1032;

        public const int PLAYER_USER_START_STAGE_REQUEST_ERROR = 1033;

        public const int PLAYER_EQUIP_TYPE_PROFESSION_ERROR = 1134;

        public const int PLAYER_EQUIP_LEVEL_NOT_ENOUGH = 1135;

        public const int PLAYER_EQUIP_RANK_NOT_ENOUGH = 1136;

        public const int PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT = 1137;

        public const int PLAYER_EQUIP_RANK_OVER_UPPER_LIMIT = 1138;

        public const int PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT = 1139;

        public const int PLAYER_EQUIP_REFINE_MATERIAL_ERROR = 1140;

        public const int PLAYER_EQUIP_REFINE_MATERIAL_NOT_ENOUGH = 1141;

        public const int PLAYER_EQUIP_CAN_NOT_REFINE = 1142;

        public const int PLAYER_MONEY_NOT_ENOUGH = 1143;
        public const int PLAYER_GANWU_NOT_ENOUGH = 1144;

        public const int PLAYER_FUNCTION_LIMITED = 1145;

        public const int PLAYER_NOT_GM = 1146;

        public const int PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH = 1147;

        public const int PLAYER_NAME_NOT_EMPTY = 1148;

        public const int PLAYER_NAME_TOO_LONG = 1149;
        public const int PLAYER_NAME_TOO_ILLEGAL = 1150;

        //Map
        public const int MAP_NOT_EXIST = 2100;

        public const int MAP_BUILDING_NOT_EXIST = 2101;

        public const int MAP_ACTION_DISCARD = 2102;

        public const int MAP_END_USE_FURNITURE_FAILED = 2103;

        public const int MAP_MOVE_ACTION_DISCARD = 2104;

        public const int MAP_MOVE_ACTION_BREAK = 2105;

        public const int MAP_USE_FURNITURE_ACTION_DISCARD = 2106;

        public const int MAP_ENTITY_NOT_EXIST = 2107;

        public const int MAP_ENTITY_CLASS_ID_WRONG = 2108;

        //Home
        public const int HOME_FURNITURE_BUSY = 3100;

        public const int HOME_CHARACTER_BUSY = 3101;

        public const int HOME_CHARACTER_NOT_USING_FURNITURE = 3102;

        public const int HOME_FURNITURE_POS_NOT_EXIST = 3103;

        public const int HOME_FURNITURE_POS_FULL = 3104;

        public const int HOME_COMPONENT_NOT_EXIST = 3105;

        public const int HOME_HAS_OWNER = 3106;

        public const int HOME_PLAYER_NOT_OWNER = 3107;

        public const int HOME_FURNITURE_OWNER_ERROR = 3108;

        public const int HOME_AI_NOT_EXIST = 3009;


        public const int HOME_FURNITURE_NOT_EXIST = 3110;
        public const int HOME_FURNITURE_NOT_A_EXIT = 3111;
        public const int HOME_EXIT_FURNITURE_NOT_SUPPORT_MAP_TYPE = 3112;
        public const int HOME_FURNITURE_CAN_NOT_PICK_UP = 3113;
        public const int HOME_TRANSFER_DISCARD = 3114;

        //World
        public const int WORLD_STAGE_NOT_ACTIVED = 4100;

        public const int WORLD_STAGE_NOT_BATTLEABLE = 4101;

        public const int WORLD_COMPONENT_NOT_EXIST = 4102;

        public const int WORLD_PLAYER_NOT_OWNER = 4103;

        public const int WORLD_ALREADY_HAS_OWNER = 4104;

        public const int WORLD_STAGE_NOT_TOUCHABLE = 4105;

        public const int WORLD_AREA_NOT_UNLOCKED = 4106;
        public const int WORLD_AREA_FULL = 4107;
        public const int WORLD_CHARACTER_NOT_EXIST = 4108;
        public const int WORLD_STAGE_NOT_EXIST = 4109;
        public const int WORLD_STAGE_NOT_AREA_LOCK = 4110;
        public const int WORLD_PLAYER_NOT_EXIST = 4111;
        public const int WORLD_CHARACTER_NOT_LAND = 4112;
        public const int WORLD_STAGE_SUBMIT_NOT_MATCH = 4113;

        //Game
        public const int GAME_NOT_EXIST = 5100;

        public const int GAME_ROUND_NOT_MATCH = 5101;

        public const int GAME_NOT_ALLOW_FAST_FORWARD = 5002;

        public const int GAME_END = 5003;

        public const int GAME_ENTITY_NOT_EXIST = 5004;

        public const int GAME_POS_CANNOT_STAND = 5005;

        public const int GAME_PLAYER_NOT_EXIST = 5006;

        public const int GAME_PLAYER_NOT_CURRENT_ROUND = 5007;

        public const int GAME_NOT_WAITING_PLAYER_OPERATE = 5008;
    }

    /// <summary>
    /// Login kinds are strings rather than an enum, matching the string AccountType fields of
    /// AAALoginRequest and AccountData.
    /// </summary>
    public class LoginType {
        public const string FAST = "fast";
        public const string WEIXIN = "weixin";
        public const string PHONE = "phone";
        public const string EDITOR_TEST = "editor_test";
        public const string QQ = "qq";
    }

    /// <summary>
    /// Server message identifiers, each MSG_START (11000) plus an offset grouped by hundreds: 100s
    /// for player messages, 200s for game messages, 300s for map messages.
    /// </summary>
    public class MsgType {
        private const int MSG_START = 11000;
        /// <summary>
        /// Filled once by the static constructor and only read after that by ToString.
        /// </summary>
        static Dictionary<int, string> MsgType2StringDict;
        // player
        public const int PLAYER_LOGIN_REPLACE = MSG_START + 100;
        public const int PLAYER_CONNECT = MSG_START + 101;
        public const int PLAYER_AWARD = MSG_START + 102;
        public const int PLAYER_KICK_OUT = MSG_START + 103;
        public const int PLAYER_BAG_CLEAR = MSG_START + 104;
        public const int PLAYER_BAG_ITEM_ADD = MSG_START + 105;
        public const int PLAYER_BAG_ITEM_REMOVE = MSG_START + 106;
        public const int PLAYER_STAGE_COMPLETE = MSG_START + 107;
        public const int PLAYER_MAP_DATA_ADD = MSG_START + 108;
        public const int PLAYER_MAP_DATA_REMOVE = MSG_START + 109;
        public const int PLAYER_MAP_ACTIVE = MSG_START + 110;
        public const int PLAYER_MAP_DEACTIVE = MSG_START + 111;
        public const int PLAYER_TASK_UPDATE = MSG_START + 112;


        // game
        public const int GAME_DESTROY = MSG_START + 200;
        public const int GAME_START = MSG_START + 201;
        public const int GAME_ROUND = MSG_START + 202;
        public const int PLAYER_GAME_RESULT = MSG_START + 203;
        public const int GAME_PACK = MSG_START + 204;
        public const int GAME_ENTITY_ADD = MSG_START + 205;
        public const int GAME_ENTITY_REMOVE = MSG_START + 206;
        public const int GAME_MODIFACTION_RUN = MSG_START + 207;


        public const int MAP_START = MSG_START + 300;
        public const int MAP_DESTROY = MSG_START + 301;
        public const int MAP_ENTITY_REMOVE = MSG_START + 302;
        public const int MAP_ENTITY_ADD = MSG_START + 303;
        public const int MAP_LEAVE = MSG_START + 304;
        public const int MAP_PLAYER_UPDATE = MSG_START + 305;
        public const int MAP_MODIFACTION_RUN = MSG_START + 306;


        /// <summary>
        /// Reflection over public static fields picks up exactly the public const identifiers,
        /// because MSG_START and the dictionary are private. Each value is unboxed to int and
        /// mapped to its field name; if two names shared a value, whichever is enumerated last
        /// would win.
        /// </summary>
        static MsgType() {
            MsgType2StringDict = new Dictionary<int, string>();
            var reqtypes = typeof(MsgType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            foreach (var f in reqtypes) {
                MsgType2StringDict[(int)f.GetValue(null)] = f.Name;
            }
        }
        /// <summary>
        /// Returns the field name for a known id; for example, 11101 gives "PLAYER_CONNECT". An
        /// unknown id gives an empty string rather than null, so callers can log the result
        /// directly.
        /// </summary>
        public static string ToString(int reqType) {
            string str = null;
            MsgType2StringDict.TryGetValue(reqType, out str);
            if (str != null) {
                return str;
            }
            return "";
        }
        /// <summary>
        /// Takes off the base; for example, 11203 (PLAYER_GAME_RESULT) becomes 203. There is no
        /// range check, so an id below 11000 comes out negative.
        /// </summary>
        public static int FormatReqId(int id) {
            return id - MSG_START;
        }
    }

    /// <summary>
    /// Request identifiers, each RPC_START (1000) plus a section offset: logging at 100, aaa at
    /// 200, sql at 900, player requests at 1000 with debug requests from 1900, pm at 2000, manager
    /// at 3100 and gm at 3200.
    /// </summary>
    public class ReqType {
        const int RPC_START = 1000;
        /// <summary>
        /// Built once by the static constructor; this table is separate from MsgType's, so
        /// PLAYER_CONNECT resolves to 2002 here and to 11101 there.
        /// </summary>
        static Dictionary<int, string> ReqType2StringDict;
        public const int CLIENT_LOG = RPC_START + 100;    //客户端日志
        /// <summary>
        /// The four log levels follow CLIENT_LOG directly and run from 1101 to 1104.
        /// </summary>
        public const int LOG_DEBUG = CLIENT_LOG + 1;
        public const int LOG_INFO = CLIENT_LOG + 2;
        public const int LOG_WARN = CLIENT_LOG + 3;
        public const int LOG_ERROR = CLIENT_LOG + 4;

        // aaa
        public const int AAA_LOGIN = RPC_START + 200;


        // sql
        public const int SQL_QUERY = RPC_START + 900;
        public const int SQL_INSERT = RPC_START + 901;
        public const int SQL_UPDATE = RPC_START + 902;
        public const int SQL_DELETE = RPC_START + 903;
        public const int SQL_STATE_CHANGE = RPC_START + 904;
        public const int SQL_UPDATE_SELF = RPC_START + 905;
        public const int SQL_STATEMENT_QUERY = RPC_START + 906;
        public const int SQL_COMPLEX_SQL = RPC_START + 907;

        // player
        public const int PLAYER_TRANSFER = RPC_START + 1000;
        public const int PLAYER_START_STAGE = RPC_START + 1001;
        public const int PLAYER_CONNECT = RPC_START + 1002;
        public const int PLAYER_LEVEL_UP = RPC_START + 1003;
        public const int PLAYER_UPGRADE = RPC_START + 1004;
        public const int PLAYER_OPEN_CHEST = RPC_START + 1005;
        public const int PLAYER_USE_FURNITURE = RPC_START + 1006;
        public const int PLAYER_END_USE_FURNITURE = RPC_START + 1007;
        public const int PLAYER_WORLD_EXPLORE = RPC_START + 1008;
        public const int PLAYER_STAGE_BATTLE = RPC_START + 1009;
        public const int PLAYER_STAGE_TOUCH = RPC_START + 1010;
        public const int PLAYER_WORLD_FLY = RPC_START + 1011;
        public const int PLAYER_SWITCH_MAP = RPC_START + 1012;
        public const int PLAYER_WORLD_LAND = RPC_START + 1013;
        public const int PLAYER_GAME_NEXT_ROUND = RPC_START + 1014;
        public const int PLAYER_GAME_FAST_FORWARD = RPC_START + 1015;
        public const int PLAYER_LEAVE_GAME = RPC_START + 1016;
        public const int PLAYER_STAGE_SUBMIT = RPC_START + 1017;
        public const int PLAYER_HOME_FURNITURE_EDIT = RPC_START + 1018;
        public const int PLAYER_ITEM_MERGE = RPC_START + 1019;
        public const int PLAYER_ITEM_SPLIT = RPC_START + 1020;
        public const int PLAYER_MAP_MOVE = RPC_START + 1021;
        public const int PLAYER_MAP_STOP = RPC_START + 1022;
        public const int PLAYER_SKILL_RANK_UP = RPC_START + 1023;
        public const int PLAYER_SKILL_LEVEL_UP = RPC_START + 1024;
        public const int PLAYER_SKILL_MERGE = RPC_START + 1025;
        public const int PLAYER_STAGE_STAGE = RPC_START + 1026;
        public const int PLAYER_EQUIP_SKILL = RPC_START + 1027;
        public const int PLAYER_TAKE_OFF_SKILL = RPC_START + 1028;
        public const int PLAYER_WEAR_EQUIP = RPC_START + 1029;
        public const int PLAYER_TAKE_OFF_EQUIP = RPC_START + 1030;
        public const int PLAYER_MOP_UP_STAGE = RPC_START + 1031;
        public const int PLAYER_EQUIP_LEVEL_UP = RPC_START + 1032;
        public const int PLAYER_EQUIP_UPGRADE = RPC_START + 1033;
        public const int PLAYER_EQUIP_REFINE = RPC_START + 1034;
        public const int PLAYER_GAME_START = RPC_START + 1035;
        public const int PLAYER_GET_ACHIEVEMENT_REWARD = RPC_START + 1036;
        public const int PLAYER_GET_DEMON_BATTLEFIELD_HANG_UP_REWARD = RPC_START + 1037;
        public const int PLAYER_CHANGE_ICON = RPC_START + 1038;
        public const int PLAYER_CHANGE_NAME = RPC_START + 1039;

        public const int PLAYER_START_DEBUG_GAME = RPC_START + 1900;    //测试游戏
        public const int PLAYER_DEBUG_CHANGE_EQUIP = RPC_START + 1901;
        public const int PLAYER_DEBUG_CHANGE_SKILL = RPC_START + 1902;
        public const int PLAYER_DEBUG_MOVE = RPC_START + 1903;
        public const int PLAYER_DEBUG_APPLY_SKILL = RPC_START + 1904;
        public const int PLAYER_DEBUG_SPAWN_MONSTER = RPC_START + 1905;
        public const int PLAYER_DEBUG_START_STAGE = RPC_START + 1906;
        public const int PLAYER_DEBUG_STAGE_MOPUP = RPC_START + 1907;
        // pm
        public const int PM_CONNECT = RPC_START + 2000;

        // manager
        public const int MANAGER_ALIVE = RPC_START + 3100;
        public const int MANAGER_BROADCAST = RPC_START + 3101;

        #region gm
        public const int GM_AAA_CLOSE_NODE = RPC_START + 3200;
        #endregion


        /// <summary>
        /// Same reflection pass as in MsgType. RPC_START has no access modifier and is therefore
        /// private, so it is left out and only the public identifiers are recorded.
        /// </summary>
        static ReqType() {
            ReqType2StringDict = new Dictionary<int, string>();
            var reqtypes = typeof(ReqType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            foreach (var f in reqtypes) {
                ReqType2StringDict[(int)f.GetValue(null)] = f.Name;
            }
        }
        /// <summary>
        /// Gives the field name for an id, for example 2002 gives "PLAYER_CONNECT"; an id that is
        /// not defined here gives an empty string.
        /// </summary>
        public static string ToString(int reqType) {
            string str = null;
            ReqType2StringDict.TryGetValue(reqType, out str);
            if (str != null) {
                return str;
            }
            return "";
        }
        /// <summary>
        /// Takes off RPC_START; for example, PLAYER_CONNECT (2002) becomes 1002.
        /// </summary>
        public static int FormatReqId(int id) {
            return id - RPC_START;
        }
    }
}
