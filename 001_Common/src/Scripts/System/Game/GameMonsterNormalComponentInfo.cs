/*
 * Config for normal monster setup: a level and the list of monsters to place.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[Serializable]
	public class GameMonsterNormalComponentInfo: EcComponentInfo {
		public int Level;
		public List<GameMonsterInfo> Monsters;
	}
}
