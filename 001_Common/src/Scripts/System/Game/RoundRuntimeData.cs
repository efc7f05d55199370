using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode(1505)]
	[MessagePackObject]
	[JsonObject(MemberSerialization.OptOut)]
	public class RoundRuntimeData: MySerializable {
		[Key(0)] public int EntityId;
		[Key(1)] public float PreTime;
		[Key(2)] public float NextTime;
		[IgnoreMember, JsonIgnore] public RoundComponent RoundComponent;

		public override ushort GetOpCode() {
			return (ushort)Opcode.RoundRuntimeData;
		}
	}
}
