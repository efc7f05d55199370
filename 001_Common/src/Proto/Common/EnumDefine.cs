using System;
using UnityEngine;

namespace Common
{
    public enum ActionType
    {
        [LangKey("ActionType_None")] None = 0,

        [LangKey("ActionType_Move")] Move,

        [LangKey("ActionType_Skill")] Skill,

        [LangKey("ActionType_Die")] Die,

        [LangKey("ActionType_Damage")] Damage,

        [LangKey("ActionType_Cure")] Cure,

        [LangKey("ActionType_SkillMove")] SkillMove,

        [LangKey("ActionType_Knockback")] Knockback,

        //status

        [LangKey("ActionType_Status")] Status = 50,

        [LangKey("ActionType_Restrict")] Restrict,

        [LangKey("ActionType_Stun")] Stun,

        [LangKey("ActionType_Silent")] Silent,

        [LangKey("ActionType_Confusion")] Confusion,

        //context
        [LangKey("ActionType_NavMove")] NavMove = 100,

        [LangKey("ActionType_Transfer")] Transfer,

        //home
        [LangKey("ActionType_HomeFurnitureUsing")] HomeFurnitureUsing = 200,

        [LangKey("ActionType_UsingFurniture")] UsingFurniture = 201,

        [LangKey("ActionType_EndUseFurniture")] EndUseFurniture = 202,

        [LangKey("ActionType_HomeAward")] HomeAward = 203,

        //world
        [LangKey("ActionType_WorldFly")] WorldFly = 300,

        [LangKey("ActionType_WorldExplore")] WorldExplore = 301,

        [LangKey("ActionType_WorldLand")] WorldLand = 302,
    }

    public enum ActionBehaviour
    {
        [LangKey("ActionBehaviour_Immediate")] Immediate = 0,
        [LangKey("ActionBehaviour_Paral")] Paral = 1,
        [LangKey("ActionBehaviour_Discard")] Discard = 2,
    }

    public enum AchievementState
    {
        [LangKey("AchievementState_Processing")]
        Processing = 0,
        [LangKey("AchievementState_Completed")]
        Completed = 1,
        [LangKey("AchievementState_Received")] 
        Received = 2,
    }

    public enum AchievementType
    {
        [LangKey("AchievementType_Main")] Main = 0,
        [LangKey("AchievementType_Side")] Side = 1,
    }
    
    public enum Age
    {
        [LangKey("Age_Adult")] Adult = 0,

        [LangKey("Age_Child")] Child,
    }

    public enum Difficulty
    {
        [LangKey("Difficulty_Brainless_2")] Brainless_2 = 0,

        [LangKey("Difficulty_Brainless_1")] Brainless_1,

        [LangKey("Difficulty_Brainless")] Brainless,

        [LangKey("Difficulty_Easy")] Easy,

        [LangKey("Difficulty_Normal")] Normal,

        [LangKey("Difficulty_Hard")] Hard,

        [LangKey("Difficulty_Nightmare")] Nightmare,

        [LangKey("Difficulty_Hell")] Hell,
    }

    public enum Direction
    {
        [LangKey("Direction_Up")] Up = 0,

        [LangKey("Direction_Down")] Down,

        [LangKey("Direction_Left")] Left,

        [LangKey("Direction_Right")] Right,
    }

    public enum ElementType
    {
        [LangKey("ElementType_None")] None = 0,

        [LangKey("ElementType_Jin")] Jin,

        [LangKey("ElementType_Mu")] Mu,

        [LangKey("ElementType_Shui")] Shui,

        [LangKey("ElementType_Huo")] Huo,

        [LangKey("ElementType_Tu")] Tu,

        [LangKey("ElementType_Yin")] Yin,

        [LangKey("ElementType_Yang")] Yang,

        [LangKey("ElementType_Hundun")] Hundun,
    }

    public enum EquipPos
    {
        [LangKey("EquipPos_Skin")] Skin = 1,
        //武器栏位
        [LangKey("EquipPos_Weapon")] Weapon = 10,
        [LangKey("EquipPos_Bell")] Bell = 11,
        [LangKey("EquipPos_Pot")] Pot = 12,
        [LangKey("EquipPos_Jade")] Jade = 13,
        //衣服栏位
        [LangKey("EquipPos_Body")] Body = 20,
        [LangKey("EquipPos_Face")] Face = 21,
        [LangKey("EquipPos_Hair")] Hair = 22,
    }

    public enum FunctionType
    {
        [LangKey("FunctionType_ItemMerge")] ItemMerge = 0,
        [LangKey("FunctionType_SecretArea")] SecretArea = 1,
        [LangKey("FunctionType_DemonBattlefield")] DemonBattlefield = 2,
        [LangKey("FunctionType_BattleAccelerate")] BattleAccelerate = 3,
    }

    public enum FurniturePlaceType
    {
        [LangKey("FurniturePlaceType_Wall")] Wall = 0,

        [LangKey("FurniturePlaceType_Ground")] Ground,

        [LangKey("FurniturePlaceType_NearGround")] NearGround,

        [LangKey("FurniturePlaceType_ReplaceOnly")] ReplaceOnly,
    }

    public enum GroundType
    {
        [LangKey("GroundType_None")] None = 0,

        [LangKey("GroundType_Wall")] Wall,

        [LangKey("GroundType_Block")] Block,

        [LangKey("GroundType_Water")] Water,
    }

    public enum HitTargetType
    {
        [LangKey("HitTargetType_Me")] Me = 0,

        [LangKey("HitTargetType_Enemy")] Enemy,

        [LangKey("HitTargetType_Friend")] Friend,

        [LangKey("HitTargetType_FriendNotMe")] FriendNotMe,

        [LangKey("HitTargetType_All")] All,

        [LangKey("HitTargetType_None")] None,
    }

    public enum HomeBehaviour
    {
        [LangKey("HomeBehaviour_Idle")] Idle = 0,

        [LangKey("HomeBehaviour_Muse")] Muse,

        [LangKey("HomeBehaviour_Study")] Study,

        [LangKey("HomeBehaviour_Train")] Train,

        [LangKey("HomeBehaviour_Rest")] Rest,

        [LangKey("HomeBehaviour_Sleep")] Sleep,

        [LangKey("HomeBehaviour_Eating")] Eating,

        [LangKey("HomeBehaviour_LevelUp")] LevelUp = 100,

        [LangKey("HomeBehaviour_JingjieUp")] JingjieUp,

        [LangKey("HomeBehaviour_SkillUp")] SkillUp,

        [LangKey("HomeBehaviour_EquipUp")] EquipUp,

        [LangKey("HomeBehaviour_Merge")] Merge,
    }

    public enum HomeFurnitureType
    {
        [LangKey("HomeFurnitureType_Bed")] Bed = 0,

        [LangKey("HomeFurnitureType_Chair")] Chair,

        [LangKey("HomeFurnitureType_Cattail")] Cattail,

        [LangKey("HomeFurnitureType_Desk")] Desk,

        [LangKey("HomeFurnitureType_Bookshelf")] Bookshelf,

        [LangKey("HomeFurnitureType_Jar")] Jar,

        [LangKey("HomeFurnitureType_Hang")] Hang,

        [LangKey("HomeFurnitureType_Tree")] Tree,

        [LangKey("HomeFurnitureType_Fire")] Fire,

        [LangKey("HomeFurnitureType_House")] House,

        [LangKey("HomeFurnitureType_Bg")] Bg,

        [LangKey("HomeFurnitureType_Ground")] Ground,

        [LangKey("HomeFurnitureType_Virtual")] Virtual,

        [LangKey("HomeFurnitureType_Chest")] Chest,

        [LangKey("HomeFurnitureType_Cloud")] Cloud,

        [LangKey("HomeFurnitureType_Cabinet")] Cabinet,

        [LangKey("HomeFurnitureType_Quilt")] Quilt,

        [LangKey("HomeFurnitureType_Screen")] Screen,

        [LangKey("HomeFurnitureType_StatueOfGod")] StatueOfGod,

        [LangKey("HomeFurnitureType_GatherSpiritFormation")] GatherSpiritFormation,
    }

    public enum HomeMoveType
    {
        [LangKey("HomeMoveType_Walk")] Walk = 0,

        [LangKey("HomeMoveType_Run")] Run,

        [LangKey("HomeMoveType_Transfer")] Transfer,
    }

    public enum HomePropType
    {
        [LangKey("HomePropType_MuseFactor")] MuseFactor = 0,

        [LangKey("HomePropType_StudyFactor")] StudyFactor,

        [LangKey("HomePropType_TrainFactor")] TrainFactor,

        [LangKey("HomePropType_RestFactor")] RestFactor,

        [LangKey("HomePropType_EatingFactor")] EatingFactor,

        [LangKey("HomePropType_SleepFactor")] SleepFactor,

        [LangKey("HomePropType_MuseInsightRate")] MuseInsightRate = 10,

        [LangKey("HomePropType_StudyInsightRate")] StudyInsightRate,

        [LangKey("HomePropType_TrainInsightRate")] TrainInsightRate,

        [LangKey("HomePropType_MuseInsightFactor")] MuseInsightFactor = 20,

        [LangKey("HomePropType_StudyInsightFactor")] StudyInsightFactor,

        [LangKey("HomePropType_TrainInsightFactor")] TrainInsightFactor,

        [LangKey("HomePropType_MuseInsightTime")] MuseInsightTime = 30,

        [LangKey("HomePropType_StudyInsightTime")] StudyInsightTime,

        [LangKey("HomePropType_TrainInsightTime")] TrainInsightTime,
    }

    public enum ItemGetType
    {
        [LangKey("ItemGetType_ItemMerge")] ItemMerge = 0,
        [LangKey("ItemGetType_Stage")] Stage,
        [LangKey("ItemGetType_Gacha")] Gacha,
        [LangKey("ItemGetType_StageSecretArea")] StageSecretArea,
    }

    public enum ItemParamType
    {
        [LangKey("ItemParamType_None")] None = 0,
        [LangKey("ItemParamType_ExpireTime")] ExpireTime,
        [LangKey("ItemParamType_SelectableItem")]
        SelectableItem,

        [LangKey("ItemParamType_Skill")] Skill,
    }

    public enum ItemType
    {
        [LangKey("ItemType_None")] None = 0,

        [LangKey("ItemType_Money")] Money = 1,

        [LangKey("ItemType_Prop")] Prop = 50,

        [LangKey("ItemType_ActiveSkill")] ActiveSkill = 100,

        [LangKey("ItemType_PassiveSkill")] PassiveSkill,

        [LangKey("ItemType_MainSkill")] MainSkill,

        [LangKey("ItemType_HomeFurniture")] HomeFurniture,

        [LangKey("ItemType_TupoDan")] TupoDan,

        [LangKey("ItemType_Material")] Material,

        [LangKey("ItemType_WuxingSpirit")] WuxingSpirit,

        [LangKey("ItemType_Plant")] Plant,

        [LangKey("ItemType_MonsterProduct")] MonsterProduct,

        [LangKey("ItemType_Mission")] Mission,

        [LangKey("ItemType_RandomReward")] RandomReward,

        [LangKey("ItemType_ActiveSkillPiece")] ActiveSkillPiece,

        [LangKey("ItemType_PassiveSkillPiece")] PassiveSkillPiece,

        [LangKey("ItemType_MainSkillPiece")] MainSkillPiece,

        [LangKey("ItemType_Sword")] Sword,

        [LangKey("ItemType_Bell")] Bell,

        [LangKey("ItemType_Pot")] Pot,

        [LangKey("ItemType_Jade")] Jade,

        [LangKey("ItemType_StrengthenMat")] StrengthenMat,

        [LangKey("ItemType_ComplexMat")] ComplexMat,

        [LangKey("ItemType_Chest")] Chest,
        [LangKey("ItemType_ALL")] ALL,
    }

    public enum Jingjie
    {
        [LangKey("Jingjie_Duanti")] Duanti = 1,

        [LangKey("Jingjie_Yinqi")] Yinqi = 2,

        [LangKey("Jingjie_Zhuji")] Zhuji = 3,

        [LangKey("Jingjie_Jiedan")] Jiedan = 4,

        [LangKey("Jingjie_Yuanying")] Yuanying = 5,

        [LangKey("Jingjie_Huashen")] Huashen = 6,

        [LangKey("Jingjie_Dixian")] Dixian = 7,

        [LangKey("Jingjie_Tianxian")] Tianxian = 8,

        [LangKey("Jingjie_Jinxian")] Jinxian = 9,

        [LangKey("Jingjie_Yasheng")] Yasheng = 10,

        [LangKey("Jingjie_Shengren")] Shengren = 11,

        [LangKey("Jingjie_Daozhu")] Daozhu = 12,
    }

    public enum LanguageType
    {
        [LangKey("LanguageType_zh_CN")] zh_CN = 0,

        [LangKey("LanguageType_en_US")] en_US = 1,

        [LangKey("LanguageType_zh_TW")] zh_TW = 2,
    }

    public enum LegacySerializeType
    {
        [LangKey("SerializeType_None")] None = 0,

        #region Entity

        [LangKey("SerializeType_MySerializable")] MySerializable = 100,

        [LangKey("SerializeType_Player")] Player = 101,

        [LangKey("SerializeType_EntityObject")] EcEntity = 102,

        [LangKey("SerializeType_Team")] Team = 103,

        [LangKey("SerializeType_Corporation")] Corporation = 104,

        #endregion

        #region Component

        [LangKey("SerializeType_EntityComponent")] EcComponent = 200,

        [LangKey("SerializeType_EcContainer")] EcContainer = 201,

        [LangKey("SerializeType_RoundComponent")] RoundComponent = 202,

        [LangKey("SerializeType_GridMoverComponent")] GridMoverComponent = 203,

        [LangKey("SerializeType_PropComponent")] PropComponent = 204,

        [LangKey("SerializeType_BattleComponent")] BattleComponent = 205,

        [LangKey("SerializeType_SkillAgentComponent")] SkillAgentComponent = 206,

        [LangKey("SerializeType_StatusComponent")] StatusComponent = 207,

        [LangKey("SerializeType_GridTransformComponent")] GridTransformComponent = 208,

        [LangKey("SerializeType_SkillComponent")] SkillComponent = 209,

        [LangKey("SerializeType_HitComponent")] HitComponent = 210,

        [LangKey("SerializeType_DamageComponent")] DamageComponent = 211,

        [LangKey("SerializeType_StatusPropComponent")] StatusPropComponent = 212,

        [LangKey("SerializeType_DamageStatusComponent")] DamageStatusComponent = 213,

        [LangKey("SerializeType_AiBattleComponent")] AiBattleComponent = 214,

        [LangKey("SerializeType_GridGroundComponent")] GridGroundComponent = 215,

        [LangKey("SerializeType_RoundDriverComponent")] RoundDriverComponent = 216,

        [LangKey("SerializeType_ActionAgentComponent")] ActionAgentComponent = 217,

        [LangKey("SerializeType_ActionGridMoveComponent")] ActionGridMoveComponent = 218,

        [LangKey("SerializeType_ActionComponent")] ActionComponent = 219,

        [LangKey("SerializeType_ActionBaseComponent")] ActionBaseComponent = 220,

        [LangKey("SerializeType_MonsterSpawnerComponent")] MonsterSpawnerComponent = 221,

        [LangKey("SerializeType_PlayerSpawnerComponent")] PlayerSpawnerComponent = 222,

        [LangKey("SerializeType_LevelComponent")] LevelComponent = 223,

        [LangKey("SerializeType_StatusBaseComponent")] StatusBaseComponent = 224,

        [LangKey("SerializeType_MonsterComponent")] MonsterComponent = 225,

        [LangKey("SerializeType_GameSucMonsterDieComponent")] GameSucMonsterDieComponent = 226,

        [LangKey("SerializeType_GameMonsterNormalComponent")] GameMonsterNormalComponent = 227,

        [LangKey("SerializeType_GameEndComponent")] GameEndComponent = 228,

        [LangKey("SerializeType_GameFailedPlayerDieComponent")] GameFailedPlayerDieComponent = 229,

        [LangKey("SerializeType_CharacterComponent")] CharacterComponent = 230,

        [LangKey("SerializeType_EquipAgentComponent")] EquipAgentComponent = 231,

        [LangKey("SerializeType_GameComponent")] GameComponent = 232,

        [LangKey("SerializeType_GameLogicComponent")] GameLogicComponent = 233,

        [LangKey("SerializeType_GameEntityComponent")] GameEntityComponent = 234,

        [LangKey("SerializeType_MapComponent")] MapComponent = 235,

        [LangKey("SerializeType_MapBuildingComponent")] MapBuildingComponent = 236,

        [LangKey("SerializeType_MapEntryComponent")] MapEntryComponent = 237,

        [LangKey("SerializeType_HomeFurnitureComponent")] HomeFurnitureComponent = 238,

        [LangKey("SerializeType_HomeActionFurnitureComponent")] HomeActionFurnitureComponent = 239,

        [LangKey("SerializeType_TransformComponent")] TransformComponent = 240,

        [LangKey("SerializeType_ActionPathMoveComponent")] ActionPathMoveComponent = 241,

        [LangKey("SerializeType_ActionMoveComponent")] ActionMoveComponent = 242,

        [LangKey("SerializeType_ActionAwardComponent")] ActionAwardComponent = 243,

        [LangKey("SerializeType_ActionHomeAwardComponent")] ActionHomeAwardComponent = 244,

        [LangKey("SerializeType_TimeToLiveComponent")] TimeToLiveComponent = 245,

        [LangKey("SerializeType_ActionFurnitureUsingComponent")] ActionFurnitureUsingComponent = 246,

        [LangKey("SerializeType_MapCharacterSpawnerComponent")] MapCharacterSpawnerComponent = 247,

        [LangKey("SerializeType_HomeGroundComponent")] HomeGroundComponent = 248,

        [LangKey("SerializeType_AiAgentComponent")] AiAgentComponent = 249,

        [LangKey("SerializeType_AiComponent")] AiComponent = 250,

        [LangKey("SerializeType_LineGroundComponent")] LineGroundComponent = 251,

        [LangKey("SerializeType_ImmediateDestroyComponent")] ImmediateDestroyComponent = 252,

        [LangKey("SerializeType_AreaAgentComponent")] AreaAgentComponent = 253,

        [LangKey("SerializeType_StageAreaComponent")] StageAreaComponent = 254,

        [LangKey("SerializeType_StageBehBattleComponent")] StageBehBattleComponent = 255,

        [LangKey("SerializeType_StageActiveByAreaComponent")] StageActiveByAreaComponent = 256,

        [LangKey("SerializeType_WorldBuildingSpawnComponent")] WorldBuildingSpawnComponent = 257,

        [LangKey("SerializeType_HomeFurnitureExitComponent")] HomeFurnitureExitComponent = 258,

        [LangKey("SerializeType_WorldComponent")] WorldComponent = 259,

        [LangKey("SerializeType_ActionWorldFlyComponent")] ActionWorldFlyComponent = 260,

        [LangKey("SerializeType_StageResultAwardComponent")] StageResultAwardComponent = 261,

        [LangKey("SerializeType_StageBehTouchComponent")] StageBehTouchComponent = 262,

        [LangKey("SerializeType_ActionWorldExploreComponent")] ActionWorldExploreComponent = 263,

        [LangKey("SerializeType_ActionWorldLandComponent")] ActionWorldLandComponent = 264,

        [LangKey("SerializeType_StageSpawnerComponent")] StageSpawnerComponent = 265,
        
        [LangKey("SerializeType_FreeGroundComponent")] FreeGroundComponent = 266,
        
        [LangKey("SerializeType_BehGridMoveComponent")] BehGridMoveComponent = 267,

        [LangKey("SerializeType_BehaviourComponent")] BehaviourComponent = 268,

        [LangKey("SerializeType_StepEntityComponent")] StepEntityComponent = 269,

        [LangKey("SerializeType_GameCharacterComponent")] GameCharacterComponent = 270,

        [LangKey("SerializeType_StatusDieComponent")] StatusDieComponent = 271, 

        [LangKey("SerializeType_WorldStageComponent")] WorldStageComponent = 272, 

        [LangKey("SerializeType_StageResultSpawnSingleComponent")] StageResultSpawnSingleComponent = 273, 

        [LangKey("SerializeType_StageResultDestroyComponent")] StageResultDestroyComponent = 274, 

        [LangKey("SerializeType_StageBehSubmitComponent")] StageBehSubmitComponent = 275, 

        [LangKey("SerializeType_StageConLevelComponent")] StageConLevelComponent = 276, 

        [LangKey("SerializeType_StageResultStateUpdateComponent")] StageResultStateUpdateComponent = 277, 

        [LangKey("SerializeType_StageResultUnlockAreaComponent")] StageResultUnlockAreaComponent = 278, 

        [LangKey("SerializeType_LoTransformComponent")] LoTransformComponent = 279,

        [LangKey("SerializeType_LoLevelComponent")] LoLevelComponent = 280, 

        [LangKey("SerializeType_LoWorldStageComponent")] LoWorldStageComponent = 281, 

        [LangKey("SerializeType_LoEntityComponent")] LoEntityComponent = 282,

        [LangKey("SerializeType_LogicGlobalComponent")] LogicGlobalComponent = 283,

        [LangKey("SerializeType_LoEventComponent")] LoEventComponent = 284,

        [LangKey("SerializeType_LoEventStageStateComponent")] LoEventStageStateComponent = 285, 

        [LangKey("SerializeType_LogicComponent")] LogicComponent = 286, 

        [LangKey("SerializeType_LoBehaviourComponent")] LoBehaviourComponent = 287, 

        [LangKey("SerializeType_LoBehaviourSpawnComponent")] LoBehaviourSpawnComponent = 288, 

        [LangKey("SerializeType_LoBehaviourAreaUnlockComponent")] LoBehaviourAreaUnlockComponent = 289, 

        [LangKey("SerializeType_LoBehaviourStateUpdateComponent")] LoBehaviourStateUpdateComponent = 290, 

        [LangKey("SerializeType_LoBehaviourDestroyComponent")] LoBehaviourDestroyComponent = 291,

        [LangKey("SerializeType_ActionTransferComponent")] ActionTransferComponent = 292, 

        [LangKey("SerializeType_StageBehStageComponent")] StageBehStageComponent = 293, 

        [LangKey("StageStateUpdateModifaction")] StageStateUpdateModifaction = 294,

        [LangKey("AddRoundDataModifaction")] AddRoundDataModifaction = 295,

        [LangKey("SerializeType_RoundDriveModifaction")] RoundDriveModifaction = 296,

        [LangKey("GameEndModifaction")] GameEndModifaction = 297,

        [LangKey("RemoveRoundDataModifaction")] RemoveRoundDataModifaction = 298,

        [LangKey("NewRoundModifaction")] NewRoundModifaction = 299,

        [LangKey("AreaUnlockModifaction")] AreaUnlockModifaction = 300,

        #endregion

        #region SimpleData

        [LangKey("SerializeType_GamePosData")] GamePosData = 1500,
        [LangKey("SerializeType_SourceInfo")] SourceInfo = 1501,
        [LangKey("SerializeType_AAAPlayerManagerInfo")] AAAPlayerManagerInfo = 1502,
        [LangKey("SerializeType_SkillRuntimeData")] SkillRuntimeData = 1503,
        [LangKey("SerializeType_SkillData")] SkillData = 1504,
        [LangKey("SerializeType_RoundRuntimeData")] RoundRuntimeData = 1505,
        [LangKey("SerializeType_ActionRuntimeData")] ActionRuntimeData = 1506,
        [LangKey("SerializeType_GamePlayerInfo")] GamePlayerInfo = 1507,
        [LangKey("SerializeType_TCTeamManagerInfo")] TCTeamManagerInfo = 1508,
        [LangKey("SerializeType_FastLoginAuthInfo")] FastLoginAuthInfo = 1509,
        [LangKey("SerializeType_GameMonsterInfo")] GameMonsterInfo = 1510,
        [LangKey("SerializeType_AwardData")] AwardData = 1511,
        [LangKey("SerializeType_ItemParam")] ItemParam = 1512,
        [LangKey("SerializeType_ItemParamExpireTime")] ItemParamExpireTime = 1513,
        [LangKey("SerializeType_ItemParamSelectable")] ItemParamSelectable = 1514,
        [LangKey("SerializeType_ItemData")] ItemData = 1515,
        [LangKey("SerializeType_AuthInfo")] AuthInfo = 1516,
        [LangKey("SerializeType_PlayerSingleAwardData")] PlayerSingleAwardData = 1517,
        [LangKey("SerializeType_ComponentDbWrapper")] ComponentDbWrapper = 1518,
        [LangKey("SerializeType_ContainerDbWraper")] ContainerDbWraper = 1519,
        [LangKey("SerializeType_PlayerMapData")] PlayerMapData = 1520,
        [LangKey("SerializeType_TestDb")] TestDb = 1521,
        [LangKey("SerializeType_ItemUpdateData")] ItemUpdateData = 1522,
        [LangKey("SerializeType_ItemUpdateDataList")] ItemUpdateDataList = 1523,
        [LangKey("SerializeType_GameMonsterInfoList")] GameMonsterInfoList = 1524,
        [LangKey("SerializeType_PlayerGameEndListenerData")] PlayerGameEndListenerData = 1525,
        [LangKey("SerializeType_SerializeType_PlayerGameEndListenerUserData")] PlayerGameEndListenerUserData = 1526,
        [LangKey("SerializeType_PlayerStageSubmitSimpleData")] PlayerStageSubmitSimpleData = 1527,
        [LangKey("SerializeType_StageSpawnData")] StageSpawnData = 1528,
        [LangKey("SerializeType_PlayerStartStageRequest")] PlayerStartStageRequest = 1529,
        [LangKey("SerializeType_ItemParamAutoIncrease")] ItemParamAutoIncrease = 1530,
        [LangKey("SerializeType_PlayerMopUpStageRequest")] PlayerMopUpStageRequest = 1531,
        [LangKey("SerializeType_PlayerMopUpStageResponse")] PlayerMopUpStageResponse = 1532,

        #endregion

        #region ListData

        [LangKey("SerializeType_BoolData")] BoolData = 2000,
        [LangKey("SerializeType_IntData")] IntData = 2001,
        [LangKey("SerializeType_IntDictData")] IntDictData = 2002,
        [LangKey("SerializeType_IntList")] IntList = 2003,
        [LangKey("SerializeType_StringData")] StringData = 2004,
        [LangKey("SerializeType_StringArrayData")] StringArrayData = 2005,
        [LangKey("SerializeType_UIntData")] UIntData = 2006,
        [LangKey("SerializeType_LongData")] LongData = 2007,
        [LangKey("SerializeType_LongList")] LongList = 2008,
        [LangKey("SerializeType_IntBoolData")] IntBoolData = 2009,
        [LangKey("SerializeType_IntStringData")] IntStringData = 2010,
        [LangKey("SerializeType_ObjData")] ObjData = 2011,
        [LangKey("SerializeType_ObjListData")] ObjListData = 2012,
        [LangKey("SerializeType_StringIntListData")] StringIntListData = 2013,
        [LangKey("SerializeType_RequestData")] RequestData = 2014,
        [LangKey("SerializeType_ResponseData")] ResponseData = 2015,
        [LangKey("SerializeType_MessageData")] MessageData = 2016,
        [LangKey("SerializeType_Vector3w")] Vector3w = 2017,

        [LangKey("SerializeType_StringSet")] StringSet = 2018,

        [LangKey("SerializeType_IntSet")] IntSet = 2019,

        [LangKey("SerializeType_Vector3List")] Vector3List = 2020,
        

        #endregion

        #region Message

        //common
        [LangKey("SerializeType_LogRequest")] LogRequest = 2100,

        //aaa
        [LangKey("SerializeType_AAAPMAliveRequest")] AAAPMAliveRequest = 2200,
        [LangKey("SerializeType_AAALoginRequest")] AAALoginRequest = 2201,
        [LangKey("SerializeType_AAALoginResponse")] AAALoginResponse = 2202,

        //pm
        [LangKey("SerializeType_PMAliveResponse")] PMAliveResponse = 2300,
        [LangKey("SerializeType_PMConnectRequest")] PMConnectRequest = 2301,

        //mc
        [LangKey("SerializeType_ManagerAliveData")] ManagerAliveData = 2500,
        [LangKey("SerializeType_BroadcastRequest")] BroadcastRequest = 2501,

        //mp
        [LangKey("SerializeType_PCLoadOrPrepareResponse")] PCLoadOrPrepareResponse = 2600,
        [LangKey("SerializeType_PCCreateResponse")] PCCreateResponse = 2601,

        //cm
        [LangKey("SerializeType_McPlayerOnlineResponse")] McPlayerOnlineResponse = 2700,

        //player
        [LangKey("SerializeType_PlayerConnectMsg")] PlayerConnectMsg = 3000,

        [LangKey("SerializeType_PlayerTransferRequest")] PlayerTransferRequest = 3001,

        [LangKey("SerializeType_PlayerGameRecordMsg")] PlayerGameRecordMsg = 3002,

        [LangKey("SerializeType_PlayerAwardRequest")] PlayerAwardRequest = 3003,

        [LangKey("SerializeType_PlayerAwardMsg")] PlayerAwardMsg = 3004,

        [LangKey("SerializeType_PlayerAwardRequestList")] PlayerAwardRequestList = 3005,

        [LangKey("SerializeType_PlayerMapStopRequest")] PlayerMapStopRequest = 3006,
    
        [LangKey("SerializeType_PlayerWorldExploreRequest")] PlayerWorldExploreRequest = 3007,

        [LangKey("SerializeType_PlayerStageBattleRequest")] PlayerStageBattleRequest = 3008,

        [LangKey("SerializeType_PlayerStageTouchRequest")] PlayerStageTouchRequest = 3009, 
        
        [LangKey("SerializeType_PlayerWorldFlyRequest")] PlayerWorldFlyRequest = 3010, 
    
        [LangKey("SerializeType_PlayerSwitchMapRequest")] PlayerSwitchMapRequest = 3011,  

        [LangKey("SerializeType_PlayerStageLandRequest")] PlayerStageLandRequest = 3012,  

        [LangKey("SerializeType_PlayerGameNextRoundRequest")] PlayerGameNextRoundRequest = 3013,
        
        [LangKey("SerializeType_PlayerStageSubmitRequest")] PlayerStageSubmitRequest = 3014,

        [LangKey("SerializeType_PlayerHomeFurnitureEditRequest")] PlayerHomeFurnitureEditRequest = 3015,

        [LangKey("SerializeType_PlayerBagUpdateMsg")] PlayerBagUpdateMsg = 3016,

        [LangKey("SerializeType_PlayerMapMoveRequest")] PlayerMapMoveRequest = 3017,

        [LangKey("SerializeType_PlayerStageStageRequest")] PlayerStageStageRequest = 3018,

        [LangKey("SerializeType_PlayerChangeMapRequest")] PlayerChangeMapRequest = 3019,

        //game
        [LangKey("SerializeType_GameStartMsg")] GameStartMsg = 4000,

        [LangKey("SerializeType_GameResultMsg")] GameResultMsg = 4001,

        [LangKey("SerializeType_GameRoundMsg")] GameRoundMsg = 4002,

        [LangKey("SerializeType_GameCreateResponse")] GameCreateResponse = 4003,

        [LangKey("SerializeType_GameEnterRequest")] GameEnterRequest = 4004,

        [LangKey("SerializeType_GameEntityRemoveMsg")] GameEntityRemoveMsg = 4005,

        [LangKey("SerializeType_GameEntityAddMsg")] GameEntityAddMsg = 4006,

        [LangKey("SerializeType_GameStepMsg")] GameStepMsg = 4007,
        
        [LangKey("SerializeType_GamePackMsg")] GamePackMsg = 4008,
        
        //map
        [LangKey("SerializeType_MapStartMsg")] MapStartMsg = 5000,

        [LangKey("SerializeType_MapCreateResponse")] MapCreateResponse = 5001,

        [LangKey("SerializeType_MapPlayerUpdateMsg")] MapPlayerUpdateMsg = 5002,

        [LangKey("SerializeType_MapEntityAddMsg")] MapEntityAddMsg = 5003,

        [LangKey("SerializeType_MapEntityRemoveMsg")] MapEntityRemoveMsg = 5004,

        [LangKey("SerializeType_MapModifactionMsg")] MapModifactionMsg = 5005,
        
        [LangKey("SerializeType_WorldExploreMsg")] 
        WorldExploreMsg = 5006,
        
        [LangKey("SerializeType_MapGameEndRequest")] 
        MapGameEndRequest = 5007,

        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCode("mpc", "1.0.7622.25613")]
    [GFrameCore.OpCode]
    public enum SerializeType : ushort
    {
        None = 0,
        MySerializable = 100,
        Player = 101,
        EcEntity = 102,
        Team = 103,
        Corporation = 104,
        EcComponent = 200,
        EcContainer = 201,
        RoundComponent = 202,
        GridMoverComponent = 203,
        PropComponent = 204,
        BattleComponent = 205,
        SkillAgentComponent = 206,
        StatusComponent = 207,
        GridTransformComponent = 208,
        SkillComponent = 209,
        HitComponent = 210,
        DamageComponent = 211,
        StatusPropComponent = 212,
        AiBattleComponent = 214,
        GridGroundComponent = 215,
        RoundDriverComponent = 216,
        ActionAgentComponent = 217,
        ActionComponent = 219,
        ActionBaseComponent = 220,
        MonsterSpawnerComponent = 221,
        PlayerSpawnerComponent = 222,
        LevelComponent = 223,
        StatusBaseComponent = 224,
        MonsterComponent = 225,
        GameSucMonsterDieComponent = 226,
        GameMonsterNormalComponent = 227,
        GameEndComponent = 228,
        GameFailedPlayerDieComponent = 229,
        CharacterComponent = 230,
        EquipAgentComponent = 231,
        GameComponent = 232,
        GameLogicComponent = 233,
        MapComponent = 235,
        HomeFurnitureComponent = 238,
        HomeActionFurnitureComponent = 239,
        TransformComponent = 240,
        ActionPathMoveComponent = 241,
        ActionAwardComponent = 243,
        ActionHomeAwardComponent = 244,
        TimeToLiveComponent = 245,
        ActionFurnitureUsingComponent = 246,
        MapCharacterSpawnerComponent = 247,
        HomeGroundComponent = 248,
        AiAgentComponent = 249,
        AiComponent = 250,
        LineGroundComponent = 251,
        ImmediateDestroyComponent = 252,
        AreaAgentComponent = 253,
        StageBehBattleComponent = 255,
        HomeFurnitureExitComponent = 258,
        WorldComponent = 259,
        ActionWorldFlyComponent = 260,
        StageResultAwardComponent = 261,
        StageBehTouchComponent = 262,
        ActionWorldExploreComponent = 263,
        ActionWorldLandComponent = 264,
        StageSpawnerComponent = 265,
        FreeGroundComponent = 266,
        GameCharacterComponent = 270,
        StatusDieComponent = 271,
        StageResultSpawnSingleComponent = 273,
        StageResultDestroyComponent = 274,
        StageBehSubmitComponent = 275,
        StageConLevelComponent = 276,
        StageResultStateUpdateComponent = 277,
        StageResultUnlockAreaComponent = 278,
        LoTransformComponent = 279,
        LoLevelComponent = 280,
        LoWorldStageComponent = 281,
        LoEntityComponent = 282,
        LogicGlobalComponent = 283,
        LoEventComponent = 284,
        LoEventStageStateComponent = 285,
        LogicComponent = 286,
        LoBehaviourComponent = 287,
        LoBehaviourSpawnComponent = 288,
        LoBehaviourAreaUnlockComponent = 289,
        LoBehaviourStateUpdateComponent = 290,
        LoBehaviourDestroyComponent = 291,
        ActionTransferComponent = 292,
        StageBehStageComponent = 293,
        StageStateUpdateModifaction = 294,
        AddRoundDataModifaction = 295,
        GameEndModifaction = 297,
        RemoveRoundDataModifaction = 298,
        NewRoundModifaction = 299,
        AreaUnlockModifaction = 300,
        GamePosData = 1500,
        SourceInfo = 1501,
        SkillData = 1504,
        RoundRuntimeData = 1505,
        ActionRuntimeData = 1506,
        GamePlayerInfo = 1507,
        FastLoginAuthInfo = 1509,
        GameMonsterInfo = 1510,
        AwardData = 1511,
        ItemParam = 1512,
        ItemParamExpireTime = 1513,
        ItemParamSelectable = 1514,
        ItemData = 1515,
        AuthInfo = 1516,
        PlayerSingleAwardData = 1517,
        ComponentDbWrapper = 1518,
        ContainerDbWraper = 1519,
        PlayerMapData = 1520,
        TestDb = 1521,
        GameMonsterInfoList = 1524,
        PlayerGameEndListenerData = 1525,
        PlayerStageSubmitSimpleData = 1527,
        StageSpawnData = 1528,
        PlayerStartStageRequest = 1529,
        PlayerMopUpStageRequest = 1531,
        PlayerMopUpStageResponse = 1532,
        StageResultAwardSpawnComponent = 1827,
        BoolData = 2000,
        IntData = 2001,
        IntDictData = 2002,
        IntList = 2003,
        StringData = 2004,
        StringArrayData = 2005,
        UIntData = 2006,
        LongData = 2007,
        LongList = 2008,
        IntBoolData = 2009,
        IntStringData = 2010,
        ObjData = 2011,
        ObjListData = 2012,
        StringIntListData = 2013,
        RequestData = 2014,
        ResponseData = 2015,
        MessageData = 2016,
        Vector3w = 2017,
        StringSet = 2018,
        IntSet = 2019,
        Vector3List = 2020,
        LogRequest = 2100,
        AAALoginRequest = 2201,
        AAALoginResponse = 2202,
        PlayerTaskUpdateMsg = 2247,
        PMAliveResponse = 2300,
        PMConnectRequest = 2301,
        ManagerAliveData = 2500,
        BroadcastRequest = 2501,
        PCLoadOrPrepareResponse = 2600,
        PCCreateResponse = 2601,
        McPlayerOnlineResponse = 2700,
        ActionSkillMoveComponent = 2783,
        PlayerConnectMsg = 3000,
        PlayerTransferRequest = 3001,
        PlayerGameRecordMsg = 3002,
        PlayerAwardRequest = 3003,
        PlayerAwardMsg = 3004,
        PlayerAwardRequestList = 3005,
        PlayerMapStopRequest = 3006,
        PlayerWorldExploreRequest = 3007,
        PlayerStageBattleRequest = 3008,
        PlayerStageTouchRequest = 3009,
        PlayerWorldFlyRequest = 3010,
        PlayerSwitchMapRequest = 3011,
        PlayerStageLandRequest = 3012,
        PlayerGameNextRoundRequest = 3013,
        PlayerStageSubmitRequest = 3014,
        PlayerHomeFurnitureEditRequest = 3015,
        PlayerBagUpdateMsg = 3016,
        PlayerMapMoveRequest = 3017,
        PlayerStageStageRequest = 3018,
        PlayerChangeMapRequest = 3019,
        GameStartMsg = 4000,
        GameResultMsg = 4001,
        GameRoundMsg = 4002,
        GameCreateResponse = 4003,
        GameEnterRequest = 4004,
        GameEntityRemoveMsg = 4005,
        GameEntityAddMsg = 4006,
        GameStepMsg = 4007,
        GamePackMsg = 4008,
        PlayerItemMergeRequest = 4836,
        MapStartMsg = 5000,
        MapCreateResponse = 5001,
        MapPlayerUpdateMsg = 5002,
        MapEntityAddMsg = 5003,
        MapEntityRemoveMsg = 5004,
        MapModifactionMsg = 5005,
        WorldExploreMsg = 5006,
        MapGameEndRequest = 5007,
        AsCookie = 5238,
        AsGameEnd = 6342,
        PlayerSkillLevelUpResponse = 6484,
        HomeComponent = 8214,
        PlayerDebugChangeSkillRequest = 8745,
        PlayerTakeOffSkillRequest = 11722,
        StatusAutoDestroyComponent = 12753,
        PlayerWearEquipRequest = 12999,
        ItemParamEquip = 13033,
        BehKnockFlyComponent = 14781,
        PlayerEndUseFurnitureRequest = 15477,
        TaskData = 16141,
        PlayerItemSplitRequest = 16976,
        WorldStageComponent = 17638,
        ItemParamAutoIncrease = 18938,
        HomeAiComponent = 19731,
        PlayerEquipSkillRequest = 20931,
        WearEquipModifaction = 21156,
        PlayerSkillLevelUpRequest = 21322,
        PlayerEquipRefineResponse = 22373,
        PlayerDebugSpawnMonsterRequest = 22987,
        PlayerDebugChangeEquipRequest = 23143,
        ActionGridMoveComponent = 24283,
        FactionInfo = 24348,
        PlayerEquipLevelUpRequest = 25101,
        LoAwardDynComponent = 25251,
        PlayerEquipLevelUpResponse = 25267,
        PlayerDebugMoveRequest = 25396,
        MapCharacterComponent = 25703,
        GameDebugCenterComponent = 25820,
        ItemAgentComponent = 25900,
        PlayerTakeOffEquipRequest = 26120,
        PlayerOpenChestRequest = 28741,
        MapPlayerInfo = 30266,
        GameStartRequest = 32834,
        AsMapEntity = 32897,
        DebugCharacterControllerComponent = 34713,
        AccountData = 35981,
        PlayerRemoveItemsResponse = 37946,
        ItemParamSkill = 39600,
        PlayerUseFurnitureRequest = 40372,
        PlayerDebugStageMopupRequest = 42190,
        TakeOffEquipModifaction = 45108,
        PlayerEquipRefineRequest = 45177,
        ActionUseFurnitureComponent = 45245,
        StatusHitSkillComponent = 46333,
        DeviceData = 48795,
        StageResultAwardDynComponent = 50293,
        DebugChangeSkillModifaction = 51746,
        PlayerDebugApplySkillRequest = 53297,
        DebugChangeEquipModifaction = 53724,
        PassiveSkillAgentComponent = 57063,
        StatusCountSkillComponent = 59253,
        Pos2dw = 60443,
        AwardSourceData = 60480,
    }

    public enum LimitCondition
    {
        [LangKey("LimitCondition_Jingjie")] Jingjie,
        [LangKey("LimitCondition_Level")] Level,
        [LangKey("LimitCondition_Stage")] Stage,
    }

    public enum LogLevel
    {
        [LangKey("LogLevel_Debug")] Debug = 0,

        [LangKey("LogLevel_Info")] Info,

        [LangKey("LogLevel_Warn")] Warn,

        [LangKey("LogLevel_Error")] Error,

        [LangKey("LogLevel_Fatal")] Fatal,
    }

    public enum MapNotifyType
    {
        [LangKey("MapNotifyType_GameEnd")] GameEnd = 0,
    }

    public enum MapType
    {
        [LangKey("MapType_Home")] Home = 0,

        [LangKey("MapType_Corporation")] Corporation,

        [LangKey("MapType_World")] World,

        [LangKey("MapType_Travel")] Travel,

        [LangKey("MapType_Dungeon")] Dungeon,

        [LangKey("MapType_UIHome")] UIHome,
    }

    public enum MonsterType
    {
        [LangKey("MonsterType_Normal")] Normal = 0,

        [LangKey("MonsterType_Elite")] Elite,

        [LangKey("MonsterType_Boss")] Boss,
    }

    
    public enum PlayerViewPart
    {
        [LangKey("PlayerViewPart_None")] None = 0,

        [LangKey("PlayerViewPart_Body")] Body,

        [LangKey("PlayerViewPart_Face")] Face,

        [LangKey("PlayerViewPart_Hair")] Hair,

        [LangKey("PlayerViewPart_Weapon")] Weapon = 4,

        [LangKey("PlayerViewPart_Defence")] Defence = 5,
    }

    public enum Profession
    {
        [LangKey("Profession_Fanren")] Fanren = 1,

        [LangKey("Profession_Jianxiu")] Jianxiu,

        [LangKey("Profession_Faxiu")] Faxiu,

        [LangKey("Profession_Tixiu")] Tixiu = 4,
    }

    public enum PropCatalog
    {
        Base,
        Addition,
        Hide,
        Skill,
    }

    public enum PropType
    {
        //raw
        [LangKey("PropType_Attack")] 
        Attack = 1,
        
        [LangKey("PropType_Defence")] 
        Defence,

        [LangKey("PropType_MaxHp")] 
        MaxHp,
        
        [LangKey("PropType_Speed")] 
        Speed,
        
        [LangKey("PropType_MaxMp")] 
        MaxMp,

        //at simulate

        [LangKey("PropType_Block")] 
        Block = 20,

        [LangKey("PropType_BasePrecise")] 
        BasePrecise,

        [LangKey("PropType_Precise")] 
        Precise,

        [LangKey("PropType_CritRate")] 
        CritRate,

        [LangKey("PropType_BaseCritAvoid")] 
        BaseCritAvoid,

        [LangKey("PropType_CritAvoid")] 
        CritAvoid,

        [LangKey("PropType_EffectRate")] 
        EffectRate,

        [LangKey("PropType_BaseEffectDodge")] 
        BaseEffectDodge,

        [LangKey("PropType_EffectDodge")]
        EffectDodge,

        [LangKey("PropType_BaseEffectRate")]
        BaseEffectRate,
        
        //percent

        [LangKey("PropType_MaxHpPercent")] 
        MaxHpPercent = 50,

        [LangKey("PropType_AttackPercent")] 
        AttackPercent,

        [LangKey("PropType_DefencePercent")] 
        DefencePercent,

        [LangKey("PropType_SpeedPercent")] 
        SpeedPercent,

        [LangKey("PropType_CritRatePercent")] 
        CritRatePercent,

        [LangKey("PropType_CritPowerPercent")] 
        CritPowerPercent,

        [LangKey("PropType_CritAvoidPercent")] 
        CritAvoidPercent,

        [LangKey("PropType_CritDefPercent")] 
        CritDefPercent,

        [LangKey("PropType_BlockPercent")] 
        BlockPercent,

        [LangKey("PropType_BlockValuePercent")] 
        BlockValuePercent,

        [LangKey("PropType_BlockAvoidPercent")] 
        BlockAvoidPercent,

        [LangKey("PropType_BlockPenetratePercent")] 
        BlockPenetratePercent,

        [LangKey("PropType_EffectRatePercent")] 
        EffectRatePercent,

        [LangKey("PropType_EffectDodgePercent")] 
        EffectDodgePercent,

        [LangKey("PropType_DmgAddPercent")] 
        DmgAddPercent,

        [LangKey("PropType_DmgReducePercent")]
        DmgReducePercent,

        //special-battle
        [LangKey("PropType_MoveDist")] 
        MoveDist = 100,

        [LangKey("PropType_SuckHp")] 
        SuckHp,

        [LangKey("PropType_RecoverHp")] 
        RecoverHp,
        
        [LangKey("PropType_Reflect")] 
        Reflect,

        [LangKey("PropType_Cure")]
        Cure,
        
        [LangKey("PropType_DmgAdd")] 
        DmgAdd,
        
        [LangKey("PropType_DmgReduce")] 
        DmgReduce,
        
        //special-skill
        [LangKey("PropType_CD")]
        CD = 150,
        
        [LangKey("PropType_SkillAttack1")]
        SkillAttack1 = 200,
        
        [LangKey("PropType_SkillAttack2")]
        SkillAttack2,
        
        [LangKey("PropType_SkillAttack3")]
        SkillAttack3,
        
        [LangKey("PropType_SkillAttack4")]
        SkillAttack4,
        
        [LangKey("PropType_SkillAttackValue1")]
        SkillAttackValue1 = 210,
        
        [LangKey("PropType_SkillAttackValue2")]
        SkillAttackValue2,
        
        [LangKey("PropType_SkillAttackValue3")]
        SkillAttackValue3,
        
        [LangKey("PropType_SkillAttackValue4")]
        SkillAttackValue4,
    }

    public enum Quality
    {
        [LangKey("Quality_White")] White = 0,

        [LangKey("Quality_Blue")] Blue = 1,

        [LangKey("Quality_Purple")] Purple = 2,

        [LangKey("Quality_Orange")] Orange = 3,

        [LangKey("Quality_Gold")] Gold = 4,
    }

    public enum ScopeType
    {
        [LangKey("ScopeType_Single")] Single = 0,

        [LangKey("ScopeType_Range")] Range,
    }

    public enum Sex
    {
        [LangKey("Sex_Male")] Male = 0,

        [LangKey("Sex_Female")] Female = 1,
    }

    public enum SkillRangeType
    {
        [LangKey("SkillRangeType_Near")] Near = 0,

        [LangKey("SkillRangeType_Far")] Far,
    }

    public enum SkillTargetType
    {
        [LangKey("SkillTargetType_Pos")] Pos = 0,

        [LangKey("SkillTargetType_Entity")] Entity,

        [LangKey("SkillTargetType_PosCanStand")] PosCanStand,
    }

    public enum SkillType
    {
        [LangKey("SkillType_Attack")] Attack = 0,

        [LangKey("SkillType_Debuff")] Debuff,

        [LangKey("SkillType_Buff")] Buff,

        [LangKey("SkillType_Cure")] Cure,
    }

    public enum SourceOperate
    {
        GameEnd,
        HomeStudy,
        HomeOffline,
        WorldStageAward,
        PlayerInit,

        WorldSubmitCost,

        ItemMerge,

        SkillLevelUp,

        SkillMerge,

        SkillRankUp,

        PlayerLevelUp,

        PlayerUpgrade,

        StageStart,

        StageMopUp,

        EquipLevelUp,

        EquipUpgrade,

        EquipRefine,

        OpenChest,

        ItemSplit,

        Achievement,

        DemonBattlefieldHangUp
    }

    public enum SqlTable
    {
        Global = 0,
        Player = 1,
        AccountData = 2,
    }

    public enum StageComponentType
    {
        [LangKey("StageComponentType_BehBattle")] BehBattle = 0,
        [LangKey("StageComponentType_BehSubmit")] BehSubmit = 1,
        [LangKey("StageComponentType_BehTouch")] BehTouch = 2,
        [LangKey("StageComponentType_BehStage")] BehStage = 3, 

        [LangKey("StageComponentType_ConLevel")]
        ConLevel = 100,

        [LangKey("StageComponentType_ResultAward")]
        ResultAward = 200,
        
        [LangKey("StageComponentType_ResultAwardSpawn")]
        ResultAwardSpawn = 206,
        
        [LangKey("StageComponentType_ResultDestroy")]
        ResultDestroy = 201,

        [LangKey("StageComponentType_ResultSpawnSingle")]
        ResultSpawnSingle = 202,

        [LangKey("StageComponentType_ResultStateUpdate")]
        ResultStateUpdate = 203,

        [LangKey("StageComponentType_ResultUnlockArea")]
        ResultUnlockArea = 204,

        [LangKey("StageComponentType_ResultAwardDyn")] ResultAwardDyn = 205,

        [LangKey("StageComponentType_None")] None = 500,
    }
    
    public enum StageResetType
    {
        [LangKey("StageResetType_None")] None = 0,

        [LangKey("StageResetType_Daily")] Daily,

        [LangKey("StageResetType_Reborn")] Reborn,
    }

    public enum StageType
    {
        [LangKey("StageType_None")]None = 0,
        [LangKey("StageType_Main")]Main, 

        [LangKey("StageType_SecretArea")]SecretArea, 

        [LangKey("StageType_DemonBattlefield")]DemonBattlefield, 
    }
}
