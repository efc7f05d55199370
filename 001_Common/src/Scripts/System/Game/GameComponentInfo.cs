/*
 * Static configuration for a game: scene name, manual play, background and fast-forward switches,
 * and per-faction entry data.
 */
using System;
using System.Collections.Generic;

namespace Common {
	[Serializable]
	public class GameComponentInfo: EcComponentInfo {
		public string SceneName;
		public bool AllowManual;
		public bool IsBackgroundGame;
		public bool AllowFastForward = true;

		public List<FactionInfo> FactionInfoList;
	}
}
