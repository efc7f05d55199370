/*
 * Serializable monster spawn entries and a list wrapper that converts implicitly to and from a
 * plain List, so the wrapper can carry the list through opcode-tagged serialization.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[Serializable]
	[ExplicitOpcode((ushort)Opcode.GameMonsterInfo)]
	[MessagePackObject]
	public class GameMonsterInfo: MySerializable {
		[Key(0)] public int Id;
		[Key(1)] public Pos2d Pos;
		/// <summary>
		/// New entries face left and use Const.MonsterFaction unless they are set otherwise.
		/// </summary>
		[Key(2)] public Direction Rot = Direction.Left;
		[Key(3)] public float LevelAdd;
		[Key(4)] public int Faction = Const.MonsterFaction;

		public override ushort GetOpCode() {
			return (ushort)Opcode.GameMonsterInfo;
		}
	}

	[Serializable]
	[ExplicitOpcode((ushort)Opcode.GameMonsterInfoList)]
	[MessagePackObject]
	public class GameMonsterInfoList: MySerializable {
		[Key(0)] public List<GameMonsterInfo> List;

		/// <summary>
		/// A null wrapper converts to null instead of throwing, so a missing list stays missing.
		/// </summary>
		public static implicit operator List<GameMonsterInfo>(GameMonsterInfoList list) {
			if(list == null)
				return null;
			else
				return list.List;
		}

		/// <summary>
		/// Wraps the given list by reference, so later changes to either side are seen by both.
		/// </summary>
		public static implicit operator GameMonsterInfoList(List<GameMonsterInfo> list) {
			if(list == null)
				return null;
			else
				return new GameMonsterInfoList() { List = list };
		}

		public override ushort GetOpCode() {
			return (ushort)Opcode.GameMonsterInfoList;
		}
	}
}
