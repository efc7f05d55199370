/*
 * Serializable description of a faction: its id plus lists of entry positions and entry
 * directions, both starting empty.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common {
	[Serializable]
	[MessagePackObject]
	public class FactionInfo: MySerializable {
		[Key(0)] public int Faction;
		[Key(1)] public List<Pos2d> EntryPosList = new List<Pos2d>();
		[Key(2)] public List<Direction> EntryDirList = new List<Direction>();

		public override ushort GetOpCode() {
			return (ushort)Opcode.FactionInfo;
		}
	}
}
