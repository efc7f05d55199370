/*
 * Runtime data of a grid cell (its config and the entities on it) and the serializable cell config
 * of position and ground type.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[Serializable]
	[ExplicitOpcode((ushort)Opcode.GamePosData)]
	[MessagePackObject]
	[JsonObject(MemberSerialization.OptOut)]
	public class GamePosData: MySerializable {
		/// <summary>
		/// Both members are ignored by MessagePack and Json, so a serialized GamePosData carries
		/// neither of them.
		/// </summary>
		[IgnoreMember, JsonIgnore] public GamePosInfo Info;
		[IgnoreMember, JsonIgnore] public HashSet<EcEntity> Entitys = new HashSet<EcEntity>();

		public override ushort GetOpCode() {
			return (ushort)Opcode.GamePosData;
		}
	}

	[Serializable]
	public class GamePosInfo {
		public Pos2d Pos;
		public GroundType GroundType;
	}
}
