/*
 * Snapshots a player for an in-game session: the constructor copies identity and progression
 * fields and resolves each equip slot and skill slot to its ItemData through player.GetItem. The
 * getters flatten those dictionaries into lists and skip null entries. CalcProps passes equipment
 * and skills, with profession, level, Jingjie and Qi, to BattleFormula. The parameterless
 * constructor leaves Equips and EquipedSkills null for deserialization, so both must be filled
 * before the getters run.
 */
using System.Collections.Generic;

using MessagePack;
using GFrameCore;

namespace Common
{
/// <summary>
/// 游戏中玩家的简单信息，用于广播等场合
/// </summary>
[ExplicitOpcode((ushort)Opcode.GamePlayerInfo)]
[MessagePackObject]
public class GamePlayerInfo : MySerializable
{
    [Key(0)]
    public int NodeId;

    [Key(1)]
    public int Handle;

    [Key(2)]
    public long Id;

    [Key(3)]
    public int Faction;
    [Key(4)]
    public int FactionIndex;

    [Key(5)]
    public Profession Profession;

    [Key(6)]
    public string Name;

    /// <summary>
    /// 玩家头像
    /// </summary>
    [Key(7)]
    public string Icon;

    /// <summary>
    /// 装备信息
    /// </summary>
    [Key(8)]
    public Dictionary<EquipPos, ItemData> Equips;

    [Key(9)]
    public int Level;

    /// <summary>
    /// 主角的境界
    /// </summary>
    [Key(10)]
    public Jingjie Jingjie;

    /// <summary>
    /// 内息
    /// </summary>
    [Key(11)]
    public int Qi;

    /// <summary>
    /// Gm权限
    /// </summary>
    [Key(12)]
    public bool Gm;

    /// <summary>
    /// Outer key is the skill item type and inner key the slot index; MainSkill is read from slot
    /// 0. Key 14 is not assigned.
    /// </summary>
    [Key(13)]
    public Dictionary<ItemType, Dictionary<int, ItemData>> EquipedSkills;

    [Key(15)]
    public bool ManualBattle;

    public GamePlayerInfo(){}

    public GamePlayerInfo(Player player, int nodeId, int handle, int faction, int factionIndex)
    {
        NodeId = nodeId;
        Handle = handle;
        Id = player.Id;
        Faction = faction;
        FactionIndex = factionIndex;
        Profession = player.Profession;
        Name = player.Name;
        Icon = player.Icon;
        Level = player.Level;
        Jingjie = player.Jingjie;
        Qi = player.Qi;
        Gm = player.Gm;

        Equips = new Dictionary<EquipPos, ItemData>();
        // Whatever GetItem returns is stored for each slot; the getters later skip null entries.
        foreach (var i in player.Equips)
        {
            var item = player.GetItem(i.Value);
            Equips.Add(i.Key, item);
        }

        EquipedSkills = new Dictionary<ItemType, Dictionary<int, ItemData>>();
        // Each type's inner dictionary is added before it is filled, so a type with no slots still
        // appears, empty.
        foreach (var skillByType in player.EquipedSkills)
        {
            var dict = new Dictionary<int, ItemData>();
            EquipedSkills.Add(skillByType.Key, dict);
            foreach (var i in skillByType.Value)
            {
                var item = player.GetItem(i.Value);
                dict.Add(i.Key, item);
            }
        }
    }

    public Dictionary<PropType, int> CalcProps()
    {
        return BattleFormula.CalcCharacterAllProps(
            Profession, Level, Jingjie, Qi,
            GetEquipItems(),
            GetSkillItems());
    }

    /// <summary>
    /// ElementType comes from the main skill item's info, or None when no main skill is set.
    /// </summary>
    public ElementType GetElementType()
    {
        var main = GetMainSkillItem();
        if (main == null)
        {
            return ElementType.None;
        }

        return main.Info.ElementType;
    }

    /// <summary>
    /// Returns null when there is no MainSkill entry or slot 0 is missing.
    /// </summary>
    public ItemData GetMainSkillItem()
    {
        if (!EquipedSkills.TryGetValue(ItemType.MainSkill, out var dict))
        {
            return null;
        }
        dict.TryGetValue(0, out var item);
        return item;
    }

    public List<ItemData> GetPassiveSkillItems()
    {
        var result = new List<ItemData>();
        if (!EquipedSkills.TryGetValue(ItemType.PassiveSkill, out var dict))
        {
            return result;
        }

        foreach(var i in dict)
        {
            if(i.Value != null)
            {
                result.Add(i.Value);
            }
        }
        return result;
    }

		public List<ItemData> GetActiveSkillItems()
    {
        var result = new List<ItemData>();
        if (!EquipedSkills.TryGetValue(ItemType.ActiveSkill, out var dict))
        {
            return result;
        }

        foreach(var i in dict)
        {
            if(i.Value != null)
            {
                result.Add(i.Value);
            }
        }
        return result;
    }

    public List<ItemData> GetSkillItems()
    {
        // Order is active skills, then passive, with the main skill last; CalcProps receives this
        // list.
        var result = GetActiveSkillItems();
        result.AddRange(GetPassiveSkillItems());
        var main = GetMainSkillItem();
        if(main != null)
        {
            result.Add(main);
        }
        return result;
    }

    public List<ItemData> GetEquipItems()
    {
        // Only non-null slots are returned, in dictionary enumeration order.
        var result = new List<ItemData>();
        foreach(var i in Equips)
        {
            if (i.Value != null)
            {
                result.Add(i.Value);
            }
        }
        return result;
    }

    public override ushort GetOpCode() { return (ushort)Opcode.GamePlayerInfo; }
}
}
