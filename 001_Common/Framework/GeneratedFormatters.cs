/*
 * Supplies MessagePack formatters for the game's Common types. GeneratedResolver answers each
 * GetFormatter<T> from a per-type static cache, filled by one call to
 * GeneratedResolverGetFormatterHelper, so that lookup runs once per T. Most classes in the second
 * namespace are empty sealed subclasses of DynamicFormatter<T>, each fixing one T. The base picks
 * a built-in MessagePack resolver the first time that T is written or read, and forwards every
 * call to the formatter it returns. Member values inside T are looked up through the resolver the
 * caller passes in, so the caller's resolver still decides how nested fields are written.
 */
using System;
using MessagePack.Formatters;
using MessagePack.Formatters.Common;

namespace MessagePack.Resolvers
{
    /// <summary>mpc 生成解析器的入口；表在 GeneratedResolverGetFormatterHelper</summary>
    public class GeneratedResolver : IFormatterResolver
    {
        /// <summary>
        /// GeneratedResolver keeps no instance state, so this one object can serve every caller.
        /// </summary>
        public static readonly IFormatterResolver Instance = new GeneratedResolver();

        /// <summary>
        /// No lookup happens here: the answer for T was fixed when FormatterCache&lt;T&gt; was
        /// first touched. A null from the helper comes back as null, which lets a chain such as
        /// NetMessageSerializer's composite resolver move on to its next resolver.
        /// </summary>
        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// Each closed FormatterCache&lt;T&gt; has its own static field, so the cache needs no
        /// dictionary or lock. The runtime runs each initializer once, on first access.
        /// </summary>
        static class FormatterCache<T>
        {
            /// <summary>
            /// If the helper returns an object that is not an IMessagePackFormatter&lt;T&gt;, this
            /// cast throws inside the type initializer, and every later access for that T throws
            /// TypeInitializationException.
            /// </summary>
            public static readonly IMessagePackFormatter<T> Formatter = (IMessagePackFormatter<T>)GeneratedResolverGetFormatterHelper.GetFormatter(typeof(T));
        }
    }
}

namespace MessagePack.Formatters.Common
{
    /// <summary>生成器输出没有随源码留下的格式器：把类型交给 MessagePack 自带的动态解析器，
    /// 带 [MessagePackObject] 的按 Key，其余按成员名</summary>
    public class DynamicFormatter<T> : IMessagePackFormatter<T>
    {
        /// <summary>
        /// This runs on the first Serialize or Deserialize for this T, not when the formatter is
        /// created. Enums and types marked [MessagePackObject] (checked with inherit set to true)
        /// go to StandardResolver; everything else goes to ContractlessStandardResolver. Under the
        /// first branch, changing a [Key] alters the stored layout; under the second, renaming a
        /// member does. GetFormatterWithVerify throws when no formatter can be built. Lazy's
        /// default mode caches that exception, so each later call for T rethrows it, and it is
        /// thread-safe, so concurrent first calls build Inner only once.
        /// </summary>
        static readonly Lazy<IMessagePackFormatter<T>> Inner = new Lazy<IMessagePackFormatter<T>>(() =>
            (typeof(T).IsEnum || typeof(T).IsDefined(typeof(MessagePackObjectAttribute), true)
                ? Resolvers.StandardResolver.Instance
                : Resolvers.ContractlessStandardResolver.Instance).GetFormatterWithVerify<T>());

        /// <summary>
        /// formatterResolver is handed on unchanged, so the members of T are looked up in the
        /// caller's resolver. If that resolver maps a base type to BaseSerializable, a nested field
        /// keeps its subclass. The return value is the byte count written from offset, and the
        /// array may be replaced by a larger one through the ref.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
        {
            return Inner.Value.Serialize(ref bytes, offset, value, formatterResolver);
        }

        /// <summary>
        /// readSize comes straight from the inner formatter. A caller reading several values in a
        /// row must add it to its offset itself, or the next value is read from the wrong place.
        /// </summary>
        public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            return Inner.Value.Deserialize(bytes, offset, formatterResolver, out readSize);
        }
    }

    /// <summary>
    /// Like each class below, this one is sealed and adds nothing, so writing SerializeType is
    /// wholly the base's work. A member added here would never be called by the base.
    /// </summary>
    public sealed class SerializeTypeFormatter : DynamicFormatter<global::Common.SerializeType> { }
    /// <summary>
    /// global:: is required: inside MessagePack.Formatters.Common, the bare name Common would bind
    /// to this namespace itself instead of to the game's Common types.
    /// </summary>
    public sealed class PropTypeFormatter : DynamicFormatter<global::Common.PropType> { }
    public sealed class EquipPosFormatter : DynamicFormatter<global::Common.EquipPos> { }
    /// <summary>
    /// Direction is switched on with constant cases in MyMath.Rotate, so it is an enum and takes
    /// the StandardResolver branch, which writes its numeric value. Renumbering or reordering
    /// Direction members changes what existing bytes decode to.
    /// </summary>
    public sealed class DirectionFormatter : DynamicFormatter<global::Common.Direction> { }
    public sealed class ItemTypeFormatter : DynamicFormatter<global::Common.ItemType> { }
    public sealed class LogLevelFormatter : DynamicFormatter<global::Common.LogLevel> { }
    public sealed class MapTypeFormatter : DynamicFormatter<global::Common.MapType> { }
    public sealed class QualityFormatter : DynamicFormatter<global::Common.Quality> { }
    public sealed class TaskStateFormatter : DynamicFormatter<global::Common.TaskState> { }
    public sealed class ElementTypeFormatter : DynamicFormatter<global::Common.ElementType> { }
    public sealed class AuthInfoFormatter : DynamicFormatter<global::Common.AuthInfo> { }
    public sealed class DeviceDataFormatter : DynamicFormatter<global::Common.DeviceData> { }
    /// <summary>
    /// Covers the request that ConnectManager.Login fills with AccountType, Version, AuthInfo and
    /// DeviceData. The nested AuthInfo and DeviceData values get their formatters from the resolver
    /// passed into Serialize, not from this class.
    /// </summary>
    public sealed class AAALoginRequestFormatter : DynamicFormatter<global::Common.AAALoginRequest> { }
    /// <summary>
    /// Reads the reply that ConnectManager.Login copies into MeManager: Ip, Port, Handle, PlayerId
    /// and Cookie. Renaming one of those members, or changing its key under the keyed branch, means
    /// bytes written with the old layout no longer fill it.
    /// </summary>
    public sealed class AAALoginResponseFormatter : DynamicFormatter<global::Common.AAALoginResponse> { }
    public sealed class AccountDataFormatter : DynamicFormatter<global::Common.AccountData> { }
    /// <summary>
    /// The instance holds no state of its own, and Inner is static per closed type, so any number
    /// of these objects share one built-in formatter.
    /// </summary>
    public sealed class ActionRuntimeDataFormatter : DynamicFormatter<global::Common.ActionRuntimeData> { }
    public sealed class ActionAgentComponentFormatter : DynamicFormatter<global::Common.ActionAgentComponent> { }
    public sealed class ActionAwardComponentFormatter : DynamicFormatter<global::Common.ActionAwardComponent> { }
    public sealed class ActionBaseComponentFormatter : DynamicFormatter<global::Common.ActionBaseComponent> { }
    public sealed class ActionComponentFormatter : DynamicFormatter<global::Common.ActionComponent> { }
    public sealed class ActionFurnitureUsingComponentFormatter : DynamicFormatter<global::Common.ActionFurnitureUsingComponent> { }
    /// <summary>
    /// Pos2d is the grid cell type that MyMath adds and measures. Whether it is written by key or
    /// by member name is decided on first use, by whether it carries [MessagePackObject].
    /// </summary>
    public sealed class Pos2dFormatter : DynamicFormatter<global::Common.Pos2d> { }
    public sealed class ActionGridMoveComponentFormatter : DynamicFormatter<global::Common.ActionGridMoveComponent> { }
    public sealed class ActionHomeAwardComponentFormatter : DynamicFormatter<global::Common.ActionHomeAwardComponent> { }
    public sealed class ActionPathMoveComponentFormatter : DynamicFormatter<global::Common.ActionPathMoveComponent> { }
    public sealed class ActionSkillMoveComponentFormatter : DynamicFormatter<global::Common.ActionSkillMoveComponent> { }
    public sealed class ActionTransferComponentFormatter : DynamicFormatter<global::Common.ActionTransferComponent> { }
    public sealed class ActionUseFurnitureComponentFormatter : DynamicFormatter<global::Common.ActionUseFurnitureComponent> { }
    public sealed class ActionWorldExploreComponentFormatter : DynamicFormatter<global::Common.ActionWorldExploreComponent> { }
    public sealed class ActionWorldFlyComponentFormatter : DynamicFormatter<global::Common.ActionWorldFlyComponent> { }
    public sealed class ActionWorldLandComponentFormatter : DynamicFormatter<global::Common.ActionWorldLandComponent> { }
    /// <summary>
    /// RoundRuntimeData gets its own closed DynamicFormatter type, so its resolver choice and
    /// first-use cost are separate from ActionRuntimeData's, however alike the two types look.
    /// </summary>
    public sealed class RoundRuntimeDataFormatter : DynamicFormatter<global::Common.RoundRuntimeData> { }
    public sealed class AddRoundDataModifactionFormatter : DynamicFormatter<global::Common.AddRoundDataModifaction> { }
    public sealed class AiAgentComponentFormatter : DynamicFormatter<global::Common.AiAgentComponent> { }
    public sealed class AiBattleComponentFormatter : DynamicFormatter<global::Common.AiBattleComponent> { }
    public sealed class AiComponentFormatter : DynamicFormatter<global::Common.AiComponent> { }
    public sealed class AreaAgentComponentFormatter : DynamicFormatter<global::Common.AreaAgentComponent> { }
    public sealed class AreaUnlockModifactionFormatter : DynamicFormatter<global::Common.AreaUnlockModifaction> { }
    public sealed class AsCookieFormatter : DynamicFormatter<global::Common.AsCookie> { }
    public sealed class AsGameEndFormatter : DynamicFormatter<global::Common.AsGameEnd> { }
    public sealed class AsMapEntityFormatter : DynamicFormatter<global::Common.AsMapEntity> { }
    public sealed class ItemParamFormatter : DynamicFormatter<global::Common.ItemParam> { }
    public sealed class AwardDataFormatter : DynamicFormatter<global::Common.AwardData> { }
    public sealed class AwardSourceDataFormatter : DynamicFormatter<global::Common.AwardSourceData> { }
    public sealed class BattleComponentFormatter : DynamicFormatter<global::Common.BattleComponent> { }
    public sealed class BehKnockFlyComponentFormatter : DynamicFormatter<global::Common.BehKnockFlyComponent> { }
    public sealed class BoolDataFormatter : DynamicFormatter<global::Common.BoolData> { }
    public sealed class BroadcastRequestFormatter : DynamicFormatter<global::Common.BroadcastRequest> { }
    public sealed class CharacterComponentFormatter : DynamicFormatter<global::Common.CharacterComponent> { }
    /// <summary>
    /// Under the contractless branch, bytes written before a member was renamed no longer set it:
    /// the old key is skipped and the member keeps its default.
    /// </summary>
    public sealed class ComponentDbWrapperFormatter : DynamicFormatter<global::Common.ComponentDbWrapper> { }
    public sealed class ContainerDbWraperFormatter : DynamicFormatter<global::Common.ContainerDbWraper> { }
    public sealed class ItemDataFormatter : DynamicFormatter<global::Common.ItemData> { }
    public sealed class CorporationFormatter : DynamicFormatter<global::Common.Corporation> { }
    public sealed class ItemParamSkillFormatter : DynamicFormatter<global::Common.ItemParamSkill> { }
    public sealed class SourceInfoFormatter : DynamicFormatter<global::Common.SourceInfo> { }
    public sealed class DamageComponentFormatter : DynamicFormatter<global::Common.DamageComponent> { }
    public sealed class DebugChangeEquipModifactionFormatter : DynamicFormatter<global::Common.DebugChangeEquipModifaction> { }
    public sealed class DebugChangeSkillModifactionFormatter : DynamicFormatter<global::Common.DebugChangeSkillModifaction> { }
    public sealed class DebugCharacterControllerComponentFormatter : DynamicFormatter<global::Common.DebugCharacterControllerComponent> { }
    public sealed class EcComponentFormatter : DynamicFormatter<global::Common.EcComponent> { }
    /// <summary>
    /// Under the keyed branch with integer [Key] numbers, the keys are positions in the written
    /// array. Renumbering a member moves its value, and a member given a new higher key reads as
    /// its default from bytes written before it existed.
    /// </summary>
    public sealed class EcEntityFormatter : DynamicFormatter<global::Common.EcEntity> { }
    public sealed class EcContainerFormatter : DynamicFormatter<global::Common.EcContainer> { }
    public sealed class EquipAgentComponentFormatter : DynamicFormatter<global::Common.EquipAgentComponent> { }
    public sealed class FactionInfoFormatter : DynamicFormatter<global::Common.FactionInfo> { }
    public sealed class FastLoginAuthInfoFormatter : DynamicFormatter<global::Common.FastLoginAuthInfo> { }
    public sealed class FreeGroundComponentFormatter : DynamicFormatter<global::Common.FreeGroundComponent> { }
    public sealed class GameCharacterComponentFormatter : DynamicFormatter<global::Common.GameCharacterComponent> { }
    public sealed class GameComponentFormatter : DynamicFormatter<global::Common.GameComponent> { }
    public sealed class GameCreateResponseFormatter : DynamicFormatter<global::Common.GameCreateResponse> { }
    public sealed class GameDebugSettingFormatter : DynamicFormatter<global::Common.GameDebugSetting> { }
    public sealed class GameDebugCenterComponentFormatter : DynamicFormatter<global::Common.GameDebugCenterComponent> { }
    public sealed class GameEndComponentFormatter : DynamicFormatter<global::Common.GameEndComponent> { }
    public sealed class GameEndModifactionFormatter : DynamicFormatter<global::Common.GameEndModifaction> { }
    public sealed class GamePlayerInfoFormatter : DynamicFormatter<global::Common.GamePlayerInfo> { }
    public sealed class GameEnterRequestFormatter : DynamicFormatter<global::Common.GameEnterRequest> { }
    public sealed class GameEntityAddMsgFormatter : DynamicFormatter<global::Common.GameEntityAddMsg> { }
    /// <summary>
    /// MySerializable carries [MessagePackObject], so this takes the StandardResolver branch. The
    /// built-in formatter works from the declared type, so a subclass instance passed through here
    /// is written with MySerializable's members only and read back as a plain MySerializable.
    /// Keeping the subclass needs the root serializer, reached through BaseSerializable.
    /// </summary>
    public sealed class MySerializableFormatter : DynamicFormatter<global::Common.MySerializable> { }
    public sealed class GameEntityRemoveMsgFormatter : DynamicFormatter<global::Common.GameEntityRemoveMsg> { }
    public sealed class GameFailedPlayerDieComponentFormatter : DynamicFormatter<global::Common.GameFailedPlayerDieComponent> { }
    public sealed class GameLogicComponentFormatter : DynamicFormatter<global::Common.GameLogicComponent> { }
    public sealed class GameMonsterInfoFormatter : DynamicFormatter<global::Common.GameMonsterInfo> { }
    public sealed class GameMonsterInfoListFormatter : DynamicFormatter<global::Common.GameMonsterInfoList> { }
    public sealed class GameMonsterNormalComponentFormatter : DynamicFormatter<global::Common.GameMonsterNormalComponent> { }
    /// <summary>
    /// Nothing in DynamicFormatter writes an opcode, so a value formatted through this class
    /// carries no type tag; any tag comes from the root serializer.
    /// </summary>
    public sealed class GameStepMsgFormatter : DynamicFormatter<global::Common.GameStepMsg> { }
    public sealed class GameRoundMsgFormatter : DynamicFormatter<global::Common.GameRoundMsg> { }
    public sealed class GamePackMsgFormatter : DynamicFormatter<global::Common.GamePackMsg> { }
    public sealed class GamePosDataFormatter : DynamicFormatter<global::Common.GamePosData> { }
    public sealed class GameResultMsgFormatter : DynamicFormatter<global::Common.GameResultMsg> { }
    public sealed class GameStartMsgFormatter : DynamicFormatter<global::Common.GameStartMsg> { }
    public sealed class PlayerGameEndListenerDataFormatter : DynamicFormatter<global::Common.PlayerGameEndListenerData> { }
    public sealed class GameStartRequestFormatter : DynamicFormatter<global::Common.GameStartRequest> { }
    public sealed class GameSucMonsterDieComponentFormatter : DynamicFormatter<global::Common.GameSucMonsterDieComponent> { }
    public sealed class GridGroundComponentFormatter : DynamicFormatter<global::Common.GridGroundComponent> { }
    public sealed class GridMoverComponentFormatter : DynamicFormatter<global::Common.GridMoverComponent> { }
    public sealed class GridTransformComponentFormatter : DynamicFormatter<global::Common.GridTransformComponent> { }
    public sealed class HitComponentFormatter : DynamicFormatter<global::Common.HitComponent> { }
    public sealed class HomeActionFurnitureComponentFormatter : DynamicFormatter<global::Common.HomeActionFurnitureComponent> { }
    public sealed class HomeAiComponentFormatter : DynamicFormatter<global::Common.HomeAiComponent> { }
    public sealed class HomeComponentFormatter : DynamicFormatter<global::Common.HomeComponent> { }
    public sealed class HomeFurnitureComponentFormatter : DynamicFormatter<global::Common.HomeFurnitureComponent> { }
    public sealed class HomeFurnitureExitComponentFormatter : DynamicFormatter<global::Common.HomeFurnitureExitComponent> { }
    public sealed class HomeGroundComponentFormatter : DynamicFormatter<global::Common.HomeGroundComponent> { }
    public sealed class ImmediateDestroyComponentFormatter : DynamicFormatter<global::Common.ImmediateDestroyComponent> { }
    public sealed class IntBoolDataFormatter : DynamicFormatter<global::Common.IntBoolData> { }
    public sealed class IntDataFormatter : DynamicFormatter<global::Common.IntData> { }
    public sealed class IntDictDataFormatter : DynamicFormatter<global::Common.IntDictData> { }
    /// <summary>
    /// Neither branch writes the type's own name, so renaming or moving IntList leaves its bytes
    /// unchanged, as long as its member names or keys stay the same.
    /// </summary>
    public sealed class IntListFormatter : DynamicFormatter<global::Common.IntList> { }
    public sealed class IntSetFormatter : DynamicFormatter<global::Common.IntSet> { }
    public sealed class IntStringDataFormatter : DynamicFormatter<global::Common.IntStringData> { }
    public sealed class ItemAgentComponentFormatter : DynamicFormatter<global::Common.ItemAgentComponent> { }
    public sealed class ItemParamAutoIncreaseFormatter : DynamicFormatter<global::Common.ItemParamAutoIncrease> { }
    public sealed class ItemParamEquipFormatter : DynamicFormatter<global::Common.ItemParamEquip> { }
    public sealed class ItemParamExpireTimeFormatter : DynamicFormatter<global::Common.ItemParamExpireTime> { }
    public sealed class ItemParamSelectableFormatter : DynamicFormatter<global::Common.ItemParamSelectable> { }
    public sealed class LevelComponentFormatter : DynamicFormatter<global::Common.LevelComponent> { }
    public sealed class LineGroundComponentFormatter : DynamicFormatter<global::Common.LineGroundComponent> { }
    public sealed class LoAwardDynComponentFormatter : DynamicFormatter<global::Common.LoAwardDynComponent> { }
    public sealed class LoBehaviourAreaUnlockComponentFormatter : DynamicFormatter<global::Common.LoBehaviourAreaUnlockComponent> { }
    public sealed class LoBehaviourComponentFormatter : DynamicFormatter<global::Common.LoBehaviourComponent> { }
    public sealed class LoBehaviourDestroyComponentFormatter : DynamicFormatter<global::Common.LoBehaviourDestroyComponent> { }
    public sealed class LoBehaviourSpawnComponentFormatter : DynamicFormatter<global::Common.LoBehaviourSpawnComponent> { }
    public sealed class LoBehaviourStateUpdateComponentFormatter : DynamicFormatter<global::Common.LoBehaviourStateUpdateComponent> { }
    public sealed class LoEntityComponentFormatter : DynamicFormatter<global::Common.LoEntityComponent> { }
    public sealed class LoEventComponentFormatter : DynamicFormatter<global::Common.LoEventComponent> { }
    public sealed class LoEventStageStateComponentFormatter : DynamicFormatter<global::Common.LoEventStageStateComponent> { }
    public sealed class LogicComponentFormatter : DynamicFormatter<global::Common.LogicComponent> { }
    public sealed class LogicGlobalComponentFormatter : DynamicFormatter<global::Common.LogicGlobalComponent> { }
    public sealed class LogRequestFormatter : DynamicFormatter<global::Common.LogRequest> { }
    public sealed class LoLevelComponentFormatter : DynamicFormatter<global::Common.LoLevelComponent> { }
    public sealed class LongDataFormatter : DynamicFormatter<global::Common.LongData> { }
    public sealed class LongListFormatter : DynamicFormatter<global::Common.LongList> { }
    public sealed class LoTransformComponentFormatter : DynamicFormatter<global::Common.LoTransformComponent> { }
    public sealed class LoWorldStageComponentFormatter : DynamicFormatter<global::Common.LoWorldStageComponent> { }
    public sealed class ManagerAliveDataFormatter : DynamicFormatter<global::Common.ManagerAliveData> { }
    public sealed class MapCharacterComponentFormatter : DynamicFormatter<global::Common.MapCharacterComponent> { }
    public sealed class MapCharacterSpawnerComponentFormatter : DynamicFormatter<global::Common.MapCharacterSpawnerComponent> { }
    public sealed class MapComponentFormatter : DynamicFormatter<global::Common.MapComponent> { }
    public sealed class MapCreateResponseFormatter : DynamicFormatter<global::Common.MapCreateResponse> { }
    public sealed class MapEntityAddMsgFormatter : DynamicFormatter<global::Common.MapEntityAddMsg> { }
    public sealed class MapEntityRemoveMsgFormatter : DynamicFormatter<global::Common.MapEntityRemoveMsg> { }
    public sealed class MapGameEndRequestFormatter : DynamicFormatter<global::Common.MapGameEndRequest> { }
    /// <summary>
    /// GSerializable.Clone round-trips through these formatters, so whatever the chosen branch
    /// leaves out, such as members marked [IgnoreMember], is lost in a clone of EcModifaction.
    /// </summary>
    public sealed class EcModifactionFormatter : DynamicFormatter<global::Common.EcModifaction> { }
    public sealed class MapModifactionMsgFormatter : DynamicFormatter<global::Common.MapModifactionMsg> { }
    public sealed class MapPlayerInfoFormatter : DynamicFormatter<global::Common.MapPlayerInfo> { }
    public sealed class MapPlayerUpdateMsgFormatter : DynamicFormatter<global::Common.MapPlayerUpdateMsg> { }
    public sealed class MapStartMsgFormatter : DynamicFormatter<global::Common.MapStartMsg> { }
    public sealed class McPlayerOnlineResponseFormatter : DynamicFormatter<global::Common.McPlayerOnlineResponse> { }
    /// <summary>
    /// For a class T, the built-in formatters write null as a single nil and read a nil back as
    /// null, so code receiving a MessageData member must allow for null.
    /// </summary>
    public sealed class MessageDataFormatter : DynamicFormatter<global::Common.MessageData> { }
    public sealed class MonsterComponentFormatter : DynamicFormatter<global::Common.MonsterComponent> { }
    public sealed class MonsterSpawnerComponentFormatter : DynamicFormatter<global::Common.MonsterSpawnerComponent> { }
    public sealed class NewRoundModifactionFormatter : DynamicFormatter<global::Common.NewRoundModifaction> { }
    public sealed class ObjDataFormatter : DynamicFormatter<global::Common.ObjData> { }
    public sealed class ObjListDataFormatter : DynamicFormatter<global::Common.ObjListData> { }
    public sealed class PassiveSkillAgentComponentFormatter : DynamicFormatter<global::Common.PassiveSkillAgentComponent> { }
    public sealed class PCCreateResponseFormatter : DynamicFormatter<global::Common.PCCreateResponse> { }
    public sealed class PlayerBagUpdateMsgFormatter : DynamicFormatter<global::Common.PlayerBagUpdateMsg> { }
    public sealed class PlayerChangeMapRequestFormatter : DynamicFormatter<global::Common.PlayerChangeMapRequest> { }
    public sealed class PlayerConnectMsgFormatter : DynamicFormatter<global::Common.PlayerConnectMsg> { }
    public sealed class PlayerDebugApplySkillRequestFormatter : DynamicFormatter<global::Common.PlayerDebugApplySkillRequest> { }
    public sealed class PlayerDebugChangeEquipRequestFormatter : DynamicFormatter<global::Common.PlayerDebugChangeEquipRequest> { }
    public sealed class PlayerDebugChangeSkillRequestFormatter : DynamicFormatter<global::Common.PlayerDebugChangeSkillRequest> { }
    public sealed class PlayerDebugMoveRequestFormatter : DynamicFormatter<global::Common.PlayerDebugMoveRequest> { }
    public sealed class PlayerDebugSpawnMonsterRequestFormatter : DynamicFormatter<global::Common.PlayerDebugSpawnMonsterRequest> { }
    public sealed class PlayerDebugStageMopupRequestFormatter : DynamicFormatter<global::Common.PlayerDebugStageMopupRequest> { }
    public sealed class PlayerEndUseFurnitureRequestFormatter : DynamicFormatter<global::Common.PlayerEndUseFurnitureRequest> { }
    public sealed class PlayerEquipLevelUpRequestFormatter : DynamicFormatter<global::Common.PlayerEquipLevelUpRequest> { }
    public sealed class PlayerRemoveItemsResponseFormatter : DynamicFormatter<global::Common.PlayerRemoveItemsResponse> { }
    public sealed class PlayerEquipLevelUpResponseFormatter : DynamicFormatter<global::Common.PlayerEquipLevelUpResponse> { }
    public sealed class PlayerEquipRefineRequestFormatter : DynamicFormatter<global::Common.PlayerEquipRefineRequest> { }
    public sealed class PlayerEquipRefineResponseFormatter : DynamicFormatter<global::Common.PlayerEquipRefineResponse> { }
    public sealed class PlayerEquipSkillRequestFormatter : DynamicFormatter<global::Common.PlayerEquipSkillRequest> { }
    public sealed class PlayerGameNextRoundRequestFormatter : DynamicFormatter<global::Common.PlayerGameNextRoundRequest> { }
    public sealed class PlayerGameRecordMsgFormatter : DynamicFormatter<global::Common.PlayerGameRecordMsg> { }
    public sealed class PlayerHomeFurnitureEditAddInfoFormatter : DynamicFormatter<global::Common.PlayerHomeFurnitureEditAddInfo> { }
    public sealed class PlayerHomeFurnitureEditRemoveInfoFormatter : DynamicFormatter<global::Common.PlayerHomeFurnitureEditRemoveInfo> { }
    public sealed class PlayerHomeFurnitureEditMoveInfoFormatter : DynamicFormatter<global::Common.PlayerHomeFurnitureEditMoveInfo> { }
    public sealed class PlayerHomeFurnitureEditRequestFormatter : DynamicFormatter<global::Common.PlayerHomeFurnitureEditRequest> { }
    public sealed class PlayerItemMergeRequestFormatter : DynamicFormatter<global::Common.PlayerItemMergeRequest> { }
    public sealed class PlayerItemSplitRequestFormatter : DynamicFormatter<global::Common.PlayerItemSplitRequest> { }
    public sealed class PlayerMapMoveRequestFormatter : DynamicFormatter<global::Common.PlayerMapMoveRequest> { }
    public sealed class PlayerMapStopRequestFormatter : DynamicFormatter<global::Common.PlayerMapStopRequest> { }
    public sealed class PlayerMopUpStageRequestFormatter : DynamicFormatter<global::Common.PlayerMopUpStageRequest> { }
    public sealed class PlayerMopUpStageResponseFormatter : DynamicFormatter<global::Common.PlayerMopUpStageResponse> { }
    public sealed class PlayerOpenChestRequestFormatter : DynamicFormatter<global::Common.PlayerOpenChestRequest> { }
    public sealed class PlayerSkillLevelUpRequestFormatter : DynamicFormatter<global::Common.PlayerSkillLevelUpRequest> { }
    public sealed class PlayerSkillLevelUpResponseFormatter : DynamicFormatter<global::Common.PlayerSkillLevelUpResponse> { }
    public sealed class PlayerSpawnerComponentFormatter : DynamicFormatter<global::Common.PlayerSpawnerComponent> { }
    public sealed class PlayerStageBattleRequestFormatter : DynamicFormatter<global::Common.PlayerStageBattleRequest> { }
    public sealed class PlayerStageLandRequestFormatter : DynamicFormatter<global::Common.PlayerStageLandRequest> { }
    public sealed class PlayerStageStageRequestFormatter : DynamicFormatter<global::Common.PlayerStageStageRequest> { }
    public sealed class PlayerStageSubmitSimpleDataFormatter : DynamicFormatter<global::Common.PlayerStageSubmitSimpleData> { }
    /// <summary>
    /// Under the contractless branch only public fields and properties are written, so state kept
    /// in a private field of PlayerStageSubmitRequest does not survive a round trip or a Clone.
    /// </summary>
    public sealed class PlayerStageSubmitRequestFormatter : DynamicFormatter<global::Common.PlayerStageSubmitRequest> { }
    public sealed class PlayerStageTouchRequestFormatter : DynamicFormatter<global::Common.PlayerStageTouchRequest> { }
    public sealed class PlayerStartStageRequestFormatter : DynamicFormatter<global::Common.PlayerStartStageRequest> { }
    public sealed class PlayerSwitchMapRequestFormatter : DynamicFormatter<global::Common.PlayerSwitchMapRequest> { }
    public sealed class PlayerTakeOffEquipRequestFormatter : DynamicFormatter<global::Common.PlayerTakeOffEquipRequest> { }
    public sealed class PlayerTakeOffSkillRequestFormatter : DynamicFormatter<global::Common.PlayerTakeOffSkillRequest> { }
    public sealed class PlayerTaskUpdateMsgFormatter : DynamicFormatter<global::Common.PlayerTaskUpdateMsg> { }
    public sealed class PlayerTransferRequestFormatter : DynamicFormatter<global::Common.PlayerTransferRequest> { }
    public sealed class PlayerUseFurnitureRequestFormatter : DynamicFormatter<global::Common.PlayerUseFurnitureRequest> { }
    public sealed class PlayerWearEquipRequestFormatter : DynamicFormatter<global::Common.PlayerWearEquipRequest> { }
    public sealed class PlayerWorldExploreRequestFormatter : DynamicFormatter<global::Common.PlayerWorldExploreRequest> { }
    public sealed class PlayerWorldFlyRequestFormatter : DynamicFormatter<global::Common.PlayerWorldFlyRequest> { }
    public sealed class PMAliveResponseFormatter : DynamicFormatter<global::Common.PMAliveResponse> { }
    public sealed class PMConnectRequestFormatter : DynamicFormatter<global::Common.PMConnectRequest> { }
    public sealed class Pos2dwFormatter : DynamicFormatter<global::Common.Pos2dw> { }
    public sealed class PropComponentFormatter : DynamicFormatter<global::Common.PropComponent> { }
    public sealed class RemoveRoundDataModifactionFormatter : DynamicFormatter<global::Common.RemoveRoundDataModifaction> { }
    public sealed class RequestDataFormatter : DynamicFormatter<global::Common.RequestData> { }
    public sealed class ResponseDataFormatter : DynamicFormatter<global::Common.ResponseData> { }
    public sealed class RoundComponentFormatter : DynamicFormatter<global::Common.RoundComponent> { }
    public sealed class RoundDriverComponentFormatter : DynamicFormatter<global::Common.RoundDriverComponent> { }
    public sealed class SkillDataFormatter : DynamicFormatter<global::Common.SkillData> { }
    public sealed class SkillAgentComponentFormatter : DynamicFormatter<global::Common.SkillAgentComponent> { }
    public sealed class SkillComponentFormatter : DynamicFormatter<global::Common.SkillComponent> { }
    public sealed class StageBehBattleComponentFormatter : DynamicFormatter<global::Common.StageBehBattleComponent> { }
    public sealed class StageBehStageComponentFormatter : DynamicFormatter<global::Common.StageBehStageComponent> { }
    public sealed class StageBehSubmitComponentFormatter : DynamicFormatter<global::Common.StageBehSubmitComponent> { }
    public sealed class StageBehTouchComponentFormatter : DynamicFormatter<global::Common.StageBehTouchComponent> { }
    public sealed class StageConLevelComponentFormatter : DynamicFormatter<global::Common.StageConLevelComponent> { }
    public sealed class StageResultAwardComponentFormatter : DynamicFormatter<global::Common.StageResultAwardComponent> { }
    public sealed class StageResultAwardDynComponentFormatter : DynamicFormatter<global::Common.StageResultAwardDynComponent> { }
    public sealed class StageResultAwardSpawnComponentFormatter : DynamicFormatter<global::Common.StageResultAwardSpawnComponent> { }
    public sealed class StageResultDestroyComponentFormatter : DynamicFormatter<global::Common.StageResultDestroyComponent> { }
    /// <summary>
    /// If a type marked [MessagePackObject] has a public member with neither [Key] nor
    /// [IgnoreMember], StandardResolver refuses to build its formatter. That error appears on the
    /// first write or read, through Inner, not at start-up.
    /// </summary>
    public sealed class StageSpawnDataFormatter : DynamicFormatter<global::Common.StageSpawnData> { }
    public sealed class StageResultSpawnSingleComponentFormatter : DynamicFormatter<global::Common.StageResultSpawnSingleComponent> { }
    public sealed class StageStateUpdateDataFormatter : DynamicFormatter<global::Common.StageStateUpdateData> { }
    public sealed class StageResultStateUpdateComponentFormatter : DynamicFormatter<global::Common.StageResultStateUpdateComponent> { }
    public sealed class StageResultUnlockAreaComponentFormatter : DynamicFormatter<global::Common.StageResultUnlockAreaComponent> { }
    public sealed class StageSpawnerComponentFormatter : DynamicFormatter<global::Common.StageSpawnerComponent> { }
    public sealed class StageStateUpdateModifactionFormatter : DynamicFormatter<global::Common.StageStateUpdateModifaction> { }
    public sealed class StatusAutoDestroyComponentFormatter : DynamicFormatter<global::Common.StatusAutoDestroyComponent> { }
    public sealed class StatusBaseComponentFormatter : DynamicFormatter<global::Common.StatusBaseComponent> { }
    public sealed class StatusComponentFormatter : DynamicFormatter<global::Common.StatusComponent> { }
    public sealed class StatusCountSkillComponentFormatter : DynamicFormatter<global::Common.StatusCountSkillComponent> { }
    public sealed class StatusDieComponentFormatter : DynamicFormatter<global::Common.StatusDieComponent> { }
    public sealed class StatusHitSkillComponentFormatter : DynamicFormatter<global::Common.StatusHitSkillComponent> { }
    public sealed class StatusPropComponentFormatter : DynamicFormatter<global::Common.StatusPropComponent> { }
    public sealed class StringArrayDataFormatter : DynamicFormatter<global::Common.StringArrayData> { }
    public sealed class StringDataFormatter : DynamicFormatter<global::Common.StringData> { }
    public sealed class StringIntListDataFormatter : DynamicFormatter<global::Common.StringIntListData> { }
    public sealed class StringSetFormatter : DynamicFormatter<global::Common.StringSet> { }
    public sealed class TakeOffEquipModifactionFormatter : DynamicFormatter<global::Common.TakeOffEquipModifaction> { }
    public sealed class TeamFormatter : DynamicFormatter<global::Common.Team> { }
    public sealed class TestDbFormatter : DynamicFormatter<global::Common.TestDb> { }
    public sealed class TimeToLiveComponentFormatter : DynamicFormatter<global::Common.TimeToLiveComponent> { }
    public sealed class TransformComponentFormatter : DynamicFormatter<global::Common.TransformComponent> { }
    public sealed class UIntDataFormatter : DynamicFormatter<global::Common.UIntData> { }
    public sealed class Vector3ListFormatter : DynamicFormatter<global::Common.Vector3List> { }
    public sealed class Vector3wFormatter : DynamicFormatter<global::Common.Vector3w> { }
    public sealed class WearEquipModifactionFormatter : DynamicFormatter<global::Common.WearEquipModifaction> { }
    public sealed class WorldComponentFormatter : DynamicFormatter<global::Common.WorldComponent> { }
    public sealed class WorldExploreMsgFormatter : DynamicFormatter<global::Common.WorldExploreMsg> { }
    public sealed class WorldStageComponentFormatter : DynamicFormatter<global::Common.WorldStageComponent> { }
    /// <summary>
    /// These are only declarations, so their order has no effect. A formatter is used only where
    /// some resolver returns an instance of it.
    /// </summary>
    public sealed class GroundComponentFormatter : DynamicFormatter<global::Common.GroundComponent> { }
    public sealed class LoBaseComponentFormatter : DynamicFormatter<global::Common.LoBaseComponent> { }
    public sealed class StageConditionComponentFormatter : DynamicFormatter<global::Common.StageConditionComponent> { }
    /// <summary>
    /// A formatter here matches only requests for exactly its T. In NetMessageSerializer's
    /// composite resolver, StageResultComponentFormatter therefore answers a request for
    /// StageResultComponent but not for any subclass of it.
    /// </summary>
    public sealed class StageResultComponentFormatter : DynamicFormatter<global::Common.StageResultComponent> { }
}
