/*
 * Carries a player's map-level profile for broadcast with MessagePack; the key numbers, not field
 * order, set the wire layout, and key 5 is unused.
 */
using System.Collections.Generic;

using GFrameCore;
using MessagePack;

namespace Common
{
/// <summary>
/// 场景上玩家的简单信息，用于广播等场合
/// </summary>
[MessagePackObject]
public class MapPlayerInfo : MySerializable
{
    /// <summary>
    /// 玩家唯一Id
    /// </summary>
    [Key(0)]
    public long Id;

    [Key(1)]
    public Profession Profession;

    /// <summary>
    /// 玩家昵称
    /// </summary>
    [Key(2)]
    public string Name;

    /// <summary>
    /// 头像
    /// </summary>
    [Key(3)]
    public string Icon;

    [Key(6)]
    public int Level;

    [Key(7)]
    public Jingjie Jingjie;

    [Key(8)]
    public bool Gm;

    [Key(4)]
    public Dictionary<EquipPos, ItemData> Equips = new Dictionary<EquipPos, ItemData>();

    public MapPlayerInfo() { }

    public Dictionary<PropType, int> CalcProps()
    {
        // Props depend only on profession and Jingjie: the profession's JingjieMapPropId table is
        // read at the Jingjie level, and Equips is not counted.
        var infom = ProfessionManager.Instance.GetInfo(Profession);
        return LevelPropManager.Instance.GetProps(infom.JingjieMapPropId, (int)Jingjie);
    }

    public override ushort GetOpCode() { return (ushort)Opcode.MapPlayerInfo; }
}
}
