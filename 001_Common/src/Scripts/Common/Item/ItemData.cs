/*
 * Holds one inventory item, mapped to the ItemData table by PetaPoco, sent with MessagePack, with
 * computed members excluded from JSON. Extra per-item state lives in ParamDict, keyed by each
 * parameter's class name. Count reads and writes _Count; for an item with an ItemParamAutoIncrease
 * it also adds growth since LastUpdateTime, using rates from the lazily loaded Info.
 */
using System;
using System.Collections.Generic;

using MessagePack;
using PetaPoco;
using GFrameCore;
using Newtonsoft.Json;

namespace Common
{
/// <summary>
/// 物品数据
/// </summary>
[ExplicitOpcode((ushort)Opcode.ItemData)]
[MessagePackObject]
[TableName("ItemData")]
[PrimaryKey("RowId", AutoIncrement = true)]
public class ItemData : MySerializable, IAutoIncrementKeyPoco
{
	/// <summary>
	/// Filled by Info on first read and not refreshed if Id changes afterwards.
	/// </summary>
	private ItemInfo _Info;

	/// <summary>
	/// Id
	/// </summary>
	[Key(0)]
	[Column("RowId")]
	public ulong RowId { get; set; }

	/// <summary>
	/// 玩家Id
	/// </summary>
	[Key(1)]
	[Column("PlayerId")]
	public long PlayerId { get; set; }

	/// <summary>
	/// 包裹中的序号
	/// </summary>
	[Key(2)]
	[Column("ItemIndex")]
	public int ItemIndex { get; set; }

	/// <summary>
	/// 物品Id
	/// </summary>
	[Key(3)]
	[Column("Id")]
	public int Id { get; set; }

	/// <summary>
	/// 物品数量
	/// </summary>
	[Key(4)]
	[Column("Count")]
	public int _Count { get; set; }

	[IgnoreMember]
	[Ignore]
	[JsonIgnore]
	public int Count
	{
		get
		{
			var autoIncrease = GetParam<ItemParamAutoIncrease>();
			if (autoIncrease != null)
			{
				var maxCount = Info.AutoIncreaseMaxCount;
				if (_Count >= maxCount)
				{
					return _Count;
				}

				// Growth is elapsed hours times AutoIncreaseSpd, truncated and capped: _Count 3 at
				// speed 2 after 1.75 hours gives min(max, 6).
				var elapHour = Formula.SecondToHour(TimeManager.Instance.CalcTimeElapsed(autoIncrease.LastUpdateTime));
				var spd = Info.AutoIncreaseSpd;
				return Math.Min(maxCount, (int)(_Count + elapHour * spd));
			}
			return _Count;
		}
		set
		{
			var autoIncrease = GetParam<ItemParamAutoIncrease>();
			if (autoIncrease != null)
			{
				// Before storing, LastUpdateTime is moved back by the unfinished part of the next
				// unit so that part is kept. Speed 2 over 1.25 hours accrues 2.5, and the leftover
				// 0.5 unit, 0.25 hours of growth, is placed before now. At or above the maximum
				// the timer restarts at now.
				if (Count < Info.AutoIncreaseMaxCount)
				{
					var elapHour = Formula.SecondToHour(TimeManager.Instance.CalcTimeElapsed(autoIncrease.LastUpdateTime));
					var spd = Info.AutoIncreaseSpd;
					var t = Formula.HourToSecond((spd * elapHour - (int)(spd * elapHour)) / spd);
					autoIncrease.LastUpdateTime = TimeManager.AddSeconds(TimeManager.Instance.GetTime(), -t);
				}
				else
				{
					autoIncrease.LastUpdateTime = TimeManager.Instance.GetTime();
				}
			}
			_Count = value;
		}
	}

	/// <summary>
	/// 参数
	/// </summary>
	[Key(5)]
	[Column("ParamDict")]
	public Dictionary<string, ItemParam> ParamDict { get; set; }

	[IgnoreMember]
	[Ignore]
	public ulong UniqueId
	{
		get { return RowId; }
		set { RowId = value; }
	}

	[IgnoreMember]
	[Ignore]
	[JsonIgnore]
	public ItemInfo Info
	{
		get
		{
			if (_Info == null)
			{
				_Info = ItemManager.Instance.GetInfo(Id);
			}
			return _Info;
		}
	}

	[IgnoreMember]
	[Ignore]
	[JsonIgnore]
	public Player Player { get; set; }

	/// <summary>
	/// Looks up by typeof(T).Name, the key AddParam uses for the stored object's own type, so a
	/// subclass stored under its own name is not found through its base type.
	/// </summary>
	public T GetParam<T>() where T : ItemParam
	{
		if (ParamDict == null) return null;

		if (!ParamDict.TryGetValue(typeof(T).Name, out var param))
		{
			return null;
		}
		return param as T;
	}

	public bool ExistParam(Type t)
	{
		return ParamDict != null && ParamDict.ContainsKey(t.Name);
	}

	public void AddParam(ItemParam p)
	{
		if (ParamDict == null)
		{
			ParamDict = new Dictionary<string, ItemParam>();
		}
		ParamDict[p.GetType().Name] = p;
	}

	public void RemoveParam(Type t)
	{
		if (ParamDict == null) return;
		ParamDict.Remove(t.Name);
	}

	#region 快捷方法

	/// <summary>
	/// 道具是否有过期性
	/// </summary>
	public bool CanExpire()
	{
		var expire = GetParam<ItemParamExpireTime>();
		return expire != null && expire.CanExpire();
	}

	/// <summary>
	/// 道具是否已过期
	/// </summary>
	public bool IsExpired()
	{
		var expire = GetParam<ItemParamExpireTime>();
		if (expire == null)
		{
			return false;
		}
		if (!expire.CanExpire())
		{
			return false;
		}
		return TimeManager.Instance.GetDateTime() > expire.ExpireTime;
	}

	#endregion

	public override ushort GetOpCode() { return (ushort)Opcode.ItemData; }
}
}
