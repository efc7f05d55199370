/*
 * Defines the parameter objects that ItemData keeps in ParamDict, each stored under its class
 * name. A fresh ItemParamExpireTime holds NO_EXPIRE_TIME, so it cannot expire until an earlier
 * time is set. ItemParamAutoIncrease's LastUpdateTime is in TimeManager's millisecond time, as
 * ItemData.Count reads it.
 */
using System;
using System.Collections.Generic;

using GFrameCore;
using MessagePack;

namespace Common
{
/// <summary>
/// 道具参数
/// </summary>
[ExplicitOpcode((ushort)Opcode.ItemParam)]
[MessagePackObject]
public class ItemParam : MySerializable
{
	public override ushort GetOpCode() { return (ushort)Opcode.ItemParam; }
}

/// <summary>
/// 道具过期时间
/// </summary>
[ExplicitOpcode((ushort)Opcode.ItemParamExpireTime)]
[MessagePackObject]
public class ItemParamExpireTime : ItemParam
{
	/// <summary>
	/// 这个时间表示无法过期
	/// </summary>
	public static DateTime NO_EXPIRE_TIME = new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// 过期时间
	/// </summary>
	[Key(0)]
	public DateTime ExpireTime = NO_EXPIRE_TIME;

	/// <summary>
	/// ExpireTime是否是一个有效的过期时间？
	/// </summary>
	public bool CanExpire() { return ExpireTime < NO_EXPIRE_TIME; }

	public override ushort GetOpCode() { return (ushort)Opcode.ItemParamExpireTime; }
}

/// <summary>
/// 道具可选择
/// </summary>
[ExplicitOpcode((ushort)Opcode.ItemParamSelectable)]
[MessagePackObject]
public class ItemParamSelectable : ItemParam
{
	/// <summary>
	/// Starts as an empty dictionary, not null, on each instance.
	/// </summary>
	[Key(0)]
	public Dictionary<int, int> IdCountDict = new Dictionary<int, int>();

	public override ushort GetOpCode() { return (ushort)Opcode.ItemParamSelectable; }
}

/// <summary>
/// 道具自动增长
/// </summary>
public class ItemParamAutoIncrease : ItemParam
{
	/// <summary>
	/// 上次更新的时间
	/// </summary>
	[Key(0)]
	public long LastUpdateTime;

	public override ushort GetOpCode() { return (ushort)Opcode.ItemParamAutoIncrease; }
}
}
