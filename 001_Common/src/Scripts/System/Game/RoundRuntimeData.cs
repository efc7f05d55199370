/*
 * One entity's slot in the turn queue: its id and timing values, plus a runtime link to its
 * RoundComponent that is not serialized.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.RoundRuntimeData)]
	[MessagePackObject]
	[JsonObject(MemberSerialization.OptOut)]
	public class RoundRuntimeData: MySerializable {
		[Key(0)] public int EntityId;
		[Key(1)] public float PreTime;
		[Key(2)] public float NextTime;
		/// <summary>
		/// Set by RoundDriverComponent in InsertData and again in Awake after restore.
		/// </summary>
		[IgnoreMember, JsonIgnore] public RoundComponent RoundComponent;

		public override ushort GetOpCode() {
			return (ushort)Opcode.RoundRuntimeData;
		}
	}
}
