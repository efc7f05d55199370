/*
 * Record that is both a PetaPoco row of table TestDb and a MessagePack message. Id is the primary
 * key and is set by the caller rather than generated. Each property maps to the same-named column,
 * and keys 0 to 3 fix the wire order.
 */
using System;
using System.Collections.Generic;
using Common;
using GFrameCore;
using MessagePack;
using PetaPoco;

namespace Common
{
    /// <summary>
    /// TestDb 对应的RpcId是1521
    /// </summary>
	[ExplicitOpcode((ushort)Opcode.TestDb)]
	[MessagePackObject(false)]
	[TableName("TestDb")]
	[PrimaryKey("Id", AutoIncrement = false)]
	public class TestDb : MySerializable,IPoco
	{
		//主键索引
		/// <summary>
		/// 玩家ID
		/// </summary>
		[Key(0)]
		[Column("Id")]
		public System.Int64 Id { get; set; }

		/// <summary>
		/// 玩家职业
		/// </summary>
		[Key(1)]
		[Column("Profession")]
		public Profession Profession { get; set; }
		/// <summary>
		/// 名字
		/// </summary>
		[Key(2)]
		[Column("Name")]
		public System.String Name { get; set; }
		/// <summary>
		/// 职业列表
		/// </summary>
		[Key(3)]
		[Column("ProfessionList")]
		public List<Profession> ProfessionList { get; set; }
		public override ushort GetOpCode()
        {
            return (ushort)Opcode.TestDb;
        }
	}
}
