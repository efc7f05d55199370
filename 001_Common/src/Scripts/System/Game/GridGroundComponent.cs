/*
 * Grid ground for a game. It holds per-cell data and a bitmask of ground types per cell, and uses
 * them for standing checks, nearest-free-cell search and A* pathfinding. Awake builds the cell
 * dictionary from the config and computes every mask. EnterPos and LeavePos then keep cell
 * occupancy and masks in step as grid transforms move. Conversions between world coordinates and
 * grid cells use OriginPos and Const.GameGridSize.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common {
	[Serializable]
	public class GridGroundComponentInfo: EcComponentInfo {
		public Vector3 OriginPos;
		public Pos2d Size;
		/// <summary>
		/// Cells that are not listed here use DefPosInfo when an entity first enters them.
		/// </summary>
		public List<GamePosInfo> PosInfos = new List<GamePosInfo>();
		public GamePosInfo DefPosInfo = new GamePosInfo();
	}

	[ExplicitOpcode((ushort)Opcode.GridGroundComponent)]
	[MessagePackObject]
	public class GridGroundComponent : GameLogicComponent<GridGroundComponentInfo> {
		#region Unsave
		[IgnoreMember, JsonIgnore] public Dictionary<Pos2d, GamePosData> PosDataDict = new Dictionary<Pos2d, GamePosData>();

		/// <summary>
		/// Indexed [x, y] and sized from Info.Size in Awake. Each value ORs bit (GroundType - 1) of
		/// the cell's own ground type and of each occupant's ground type; None adds no bit.
		/// </summary>
		private int[,] GroundMasks;
		#endregion

		#region EcComponent
		public override void Awake() {
			foreach(var posInfo in Info.PosInfos) {
				GamePosData data = new GamePosData();
				data.Info = posInfo;
				// Dictionary.Add throws on a position listed twice, so each position may appear
				// only once in PosInfos.
				PosDataDict.Add(posInfo.Pos, data);
			}

			// Every cell gets a mask here, including cells with no data, which get the default
			// mask of 0.
			GroundMasks = new int[Info.Size.X, Info.Size.Y];
			for(int i = 0; i < Info.Size.X; i++) {
				for(int j = 0; j < Info.Size.Y; j++) {
					UpdateGroundMask(new Pos2d(i, j));
				}
			}
		}

		/// <summary>
		/// Cells outside the array are logged and skipped.
		/// </summary>
		private void UpdateGroundMask(Pos2d pos) {
			if(pos.X < 0 || pos.Y < 0 || pos.X >= GroundMasks.GetLength(0) || pos.Y >= GroundMasks.GetLength(1)) {
				LogUtils.Error(string.Format("pos out of range, pos:{0}", pos));
				return;
			}

			GamePosData data = GetPosData(pos);
			if(data == null) {
				GroundMasks[pos.X, pos.Y] = GetDefMask();
				return;
			}

			int mask = 0;
			if(data.Info.GroundType != GroundType.None)
				mask = 1 << ((int)data.Info.GroundType - 1);

			foreach(EcEntity entity in data.Entitys) {
				if(entity.GridTransform.Info.GroundType != GroundType.None)
					mask |= 1 << ((int)entity.GridTransform.Info.GroundType - 1);
			}

			GroundMasks[pos.X, pos.Y] = mask;
		}

		private int GetDefMask() {
			return 0;
		}

		/// <summary>
		/// Each body offset is mapped to a world cell and the entity is removed from it. This
		/// relies on EnterPos having created data for every cell it occupied.
		/// </summary>
		public void LeavePos(GridTransformComponent transform) {
			foreach(var range in transform.Info.BodyRanges) {
				Pos2d pos = transform.LocalToWorldPos(range);
				GetPosData(pos).Entitys.Remove(transform.Entity);
				UpdateGroundMask(pos);
			}
		}

		public void EnterPos(GridTransformComponent transform) {
			foreach(var range in transform.Info.BodyRanges) {
				Pos2d pos = transform.LocalToWorldPos(range);
				GamePosData data = GetPosData(pos);
				// The first entry into an unlisted cell creates its data, which shares the single
				// DefPosInfo instance.
				if(data == null) {
					data = new GamePosData();
					data.Info = Info.DefPosInfo;
					PosDataDict.Add(pos, data);
				}
				data.Entitys.Add(transform.Entity);
				// The mask is recomputed after each occupancy change, so the standing and path
				// checks see the current occupants.
				UpdateGroundMask(pos);
			}
		}

		public void AddTransform(GridTransformComponent transform) {
			EnterPos(transform);
		}

		public void RemoveTransform(GridTransformComponent transform) {
			LeavePos(transform);
		}

		/// <summary>
		/// Has no bounds check, so callers must pass a cell inside Info.Size.
		/// </summary>
		public int GetGroundMask(Pos2d pos) {
			return GroundMasks[pos.X, pos.Y];
		}

		public GamePosData GetPosData(Pos2d pos) {
			GamePosData data;
			PosDataDict.TryGetValue(pos, out data);
			return data;
		}

		public GamePosData GetPosData(int x, int y) {
			return GetPosData(new Pos2d(x, y));
		}
		#endregion

		public List<Pos2d> FindPath(Pos2d sourcePos, Pos2d targetPos, List<Pos2d> bodyRanges, int moveMask, int moveDist, int preferDist, bool preciseTarget) {
			// Passes the live mask array, so the path reflects occupancy at call time.
			return AStarUtils.FindPath(GroundMasks, sourcePos, targetPos, bodyRanges, moveMask, moveDist, preferDist, preciseTarget);
		}

		public Vector3 GridToPos(Pos2d grid) {
			return new Vector3((Info.OriginPos.x + Const.GameGridSize * grid.X),
				Info.OriginPos.y,
				(Info.OriginPos.z + Const.GameGridSize * grid.Y));
		}

		public Pos2d PosToGrid(Vector3 pos) {
			// The half-cell offset makes the truncation in DirToGrid snap to the nearest cell.
			// With a cell size of 1, x = 0.6 becomes 1.1, which gives cell 1.
			Vector3 dir = pos - Info.OriginPos + new Vector3(Const.GameGridSize / 2f, 0, Const.GameGridSize / 2f);
			return DirToGrid(dir);
		}

		public Vector3 GridToDir(Pos2d grid) {
			return new Vector3((Const.GameGridSize * grid.X), 0, (Const.GameGridSize * grid.Y));
		}

		public Pos2d DirToGrid(Vector3 dir) {
			return new Pos2d((int)(dir.x / Const.GameGridSize), (int)(dir.z / Const.GameGridSize));
		}

		/// <summary>
		/// Up is the identity rotation (facing +z); the other directions look along the matching
		/// world axis, and unknown values fall back to identity.
		/// </summary>
		public Quaternion DirToRotation(Direction dir) {
			switch(dir) {
			case Direction.Up:
				return Quaternion.identity;
			case Direction.Down:
				return Quaternion.LookRotation(Vector3.back);
			case Direction.Right:
				return Quaternion.LookRotation(Vector3.right);
			case Direction.Left:
				return Quaternion.LookRotation(Vector3.left);
			default:
				return Quaternion.identity;
			}
		}

		/// <summary>
		/// Checks every body offset turned by dir from pos. Cells on the whitelist are accepted
		/// without a check, and the first blocked cell returns false.
		/// </summary>
		public bool CanStand(Pos2d pos, Direction dir, List<Pos2d> bodyRanges, int moveMask, List<Pos2d> whiteList = null) {
			foreach(var range in bodyRanges) {
				Pos2d rangePos = pos + dir * range;
				if(whiteList == null || !whiteList.Contains(rangePos)) {
					if(!CanStand(rangePos, moveMask))
						return false;
				}
			}

			return true;
		}

		public bool CanStand(Pos2d pos, int moveMask) {
			if(pos.X < 0 || pos.X >= Info.Size.X || pos.Y < 0 || pos.Y >= Info.Size.Y)
				return false;

			// A cell is standable only if every bit in its mask is also in moveMask. For example,
			// moveMask 1 against cell mask 3 leaves bit 2, so the cell is blocked.
			if(((~moveMask) & GroundMasks[pos.X, pos.Y]) != 0)
				return false;
			return true;
		}

		public bool FindNearCanStandPos(Pos2d targetPos, Direction dir, List<Pos2d> bodyRanges, int moveMask, int maxDist, out Pos2d resultPos, List<Pos2d> whiteList = null) {
			// A negative maxDist becomes 10. The target itself is tried first, and otherwise the
			// search around it is left to MyMath.LoopOut with the same standing test.
			if(maxDist < 0)
				maxDist = 10;
			if(CanStand(targetPos, dir, bodyRanges, moveMask, whiteList)) {
				resultPos = targetPos;
				return true;
			}

			return MyMath.LoopOut(targetPos, maxDist, (Pos2d pos, int dist) => {
				if(CanStand(pos, dir, bodyRanges, moveMask, whiteList))
					return true;
				return false;
			}, out resultPos, true);
		}

		public override ushort GetOpCode() {
			return (ushort)Opcode.GridGroundComponent;
		}
	}
}
