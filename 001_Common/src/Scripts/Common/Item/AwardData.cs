using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
/// <summary>
/// 奖励数据
/// </summary>
[ExplicitOpcode((ushort)Opcode.AwardData)]
[MessagePackObject]
public class AwardData : MySerializable
{
	/// <summary>
	/// 所在包裹索引
	/// </summary>
	[Key(0)]
	public int Index;
	/// <summary>
	/// 物品Id
	/// </summary>
	[Key(1)]
	public int Id;

	/// <summary>
	/// 物品数量
	/// </summary>
	[Key(2)]
	public int Amount;

	/// <summary>
	/// 物品附加的参数
	/// </summary>
	[Key(3)]
	public Dictionary<string, ItemParam> ParamDict;

	/// <summary>
	/// 溢价币
	/// </summary>
	[Key(4)]
	public int Agiotage;
	[Key(5)]
	public int AgiotageId;

	/// <summary>
	/// Must return the same opcode as the ExplicitOpcode attribute on the class; keep the two
	/// identical.
	/// </summary>
	public override ushort GetOpCode() { return (ushort)Opcode.AwardData; }
}
}
