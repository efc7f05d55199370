/*
 * Holds one player's persistent state, which is serialized with MessagePack by key order and
 * mapped to the Player table, while item instances and tasks are kept out of that table's columns.
 * Item instances live in Items by a per-player index and are also grouped by item id in
 * ItemIdDict. AddItem and RemoveItem keep both maps in step and raise OnItemCountUpdate. Changes
 * to the experience item's count and to Jingjie feed RefreshLevel, which derives Level and caps it
 * by the Jingjie's LevelLimit. Setters and collection mutators report changes through
 * PropertyDirty, and ClientInit must run after loading to relink items and enable Jingjie events.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using GFrameCore;
using MessagePack;
using PetaPoco;

namespace Common {
    [ExplicitOpcode((ushort)NetDefine.PlayerData)]
    [MessagePackObject()]
    [TableName("Player")]
    [PrimaryKey("Id", AutoIncrement =false)]
    public class Player :  MySerializable, IPoco {
        /// <summary>
        /// Stays false until ClientInit, so Jingjie assignments made while the object is still
        /// being filled do not trigger RefreshLevel.
        /// </summary>
        bool Inited = false;

        /// <summary>
        /// The object subscribes to its own events, so any change to an item count or to Jingjie
        /// can recompute Level without an outside listener.
        /// </summary>
        public Player() {
            OnItemCountUpdate += Player_OnItemCountUpdate;
            OnJingjieUpdate += Player_OnJingjieUpdate;
        }
        void Player_OnJingjieUpdate(Jingjie jingjie) {
            RefreshLevel();
        }
        /// <summary>
        /// Counts of other item ids do not affect level, so only changes to the experience item go
        /// on to RefreshLevel.
        /// </summary>
        void Player_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData) {
            if (id != Const.PlayerExpItemId) {
                return;
            }
            RefreshLevel();
        }
        //根据经验与境界上限刷新等级
        void RefreshLevel() {
            int exp = GetItemAmount(Const.PlayerExpItemId);
            int level = LevelExpManager.Instance.CalcLevelByExp(LevelExpManager.PLAYER_LEVEL_UP_ID, exp);
            PlayerJingjieInfo jingjieInfo = PlayerJingjieManager.Instance.GetInfo(Jingjie);
            // Level follows experience but cannot pass the Jingjie's LevelLimit. For example,
            // experience worth level 35 under a limit of 30 gives 30. GetInfo must return info for
            // the current Jingjie, because LevelLimit is read without a null check.
            level = Math.Min(level, jingjieInfo.LevelLimit);
            // Because of this check the Level setter, and so OnLevelUpdate, runs only when the
            // computed level actually differs.
            if (level != Level) {
                Level = level;
            }
        }

        /// <summary>
        /// Each persisted member has a name constant like this one, matching its column, which the
        /// setter passes to PropertyDirty along with the new value.
        /// </summary>
        public const string ID = "Id";
        [Key(0)]
        [Column("Id")]
        public long Id {
            get; set;
        }
        public const string PROFESSION = "Profession";
        Profession _Profession = Profession.Jianxiu;
        [Key(1)]
        [Column("Profession")]
        public Profession Profession {
            get { return _Profession; }
            set {
                _Profession = value;
                PropertyDirty(PROFESSION, _Profession);
            }
        }
        public const string NAME = "Name";
        string _Name = "";
        [Key(2)]
        [Column("Name")]
        public string Name {
            get { return _Name; }
            set {
                _Name = value;
                PropertyDirty(NAME, _Name);
                OnNameUpdate?.Invoke();
            }
        }
        public event Action OnNameUpdate;
        public const string ICON = "Icon";
        string _Icon = Const.DefPlayerIcon;
        [Key(3)]
        [Column("Icon")]
        public string Icon {
            get { return _Icon; }
            set {
                _Icon = value;
                PropertyDirty(ICON, _Icon);
                OnIconUpdate?.Invoke();
            }
        }
        public event Action OnIconUpdate;
        public const string CREATE_TIME = "CreateTime";
        long _CreateTime;
        [Key(4)]
        [Column("CreateTime")]
        public long CreateTime {
            get { return _CreateTime; }
            set {
                _CreateTime = value;
                PropertyDirty(CREATE_TIME, _CreateTime);
            }
        }
        public const string LEVEL = "Level";
        int _Level = 1;
        [Key(5)]
        [Column("Level")]
        public int Level {
            get { return _Level; }
            set {
                // Like the other setters, this one marks the value dirty and raises its event on
                // every assignment, even when the value is unchanged.
                _Level = value;
                PropertyDirty(LEVEL, _Level);
                OnLevelUpdate?.Invoke(Level);
            }
        }
        public event Action<int> OnLevelUpdate;
        public const string JING_JIE = "Jingjie";
        Jingjie _Jingjie = Jingjie.Duanti;
        [Key(6)]
        [Column("Jingjie")]
        public Jingjie Jingjie {
            get { return _Jingjie; }
            set {
                _Jingjie = value;
                PropertyDirty(JING_JIE, _Jingjie);
                // OnJingjieUpdate, and through it RefreshLevel, is suppressed until ClientInit has
                // set Inited.
                if (Inited) {
                    OnJingjieUpdate?.Invoke(value);
                }
            }
        }
        public event Action<Jingjie> OnJingjieUpdate;
        public const string QI = "Qi";
        int _Qi = 0;
        [Key(7)]
        [Column("Qi")]
        public int Qi {
            get { return _Qi; }
            set {
                _Qi = value;
                PropertyDirty(QI, _Qi);
            }
        }
        public const string GM = "Gm";
        bool _Gm = false;
        [Key(8)]
        [Column("Gm")]
        public bool Gm {
            get { return _Gm; }
            set {
                _Gm = value;
                PropertyDirty(GM, _Gm);
            }
        }
        public const string EQUIPED_SKILLS = "EquipedSkills";
        // itemtype,slot, itemindex
        [Key(9)]
        [Column("EquipedSkills")]
        public Dictionary<ItemType, Dictionary<int, int>> EquipedSkills { get; set; } = new Dictionary<ItemType, Dictionary<int, int>>();
        /// <summary>
        /// The arguments are skill kind, slot, previous item index and new item index. A previous
        /// index of 0 means the slot was empty, and a new index of 0 means the skill was removed.
        /// </summary>
        public event Action<ItemType, int, int, int> OnSkillUpdate;
        //装备技能
        //参数：技能类型(3main,3common, 3sub), 技能插槽， 道具Index
        public void EquipSkill(ItemType skillKind, int slot, int index) {
            // Kinds outside Const.SkillTypes are logged and ignored, and no event is raised.
            if (!Const.SkillTypes.Contains(skillKind)) {
                LogUtils.Error($"不支持该技能类型：{skillKind}");
                return;
            }
            Dictionary<int, int> dict;
            if (!EquipedSkills.TryGetValue(skillKind, out dict)) {
                dict = new Dictionary<int, int>();
                EquipedSkills.Add(skillKind, dict);
            }
            // An item index may sit in only one slot of a kind, so if it is already in another
            // slot, that slot is cleared first. For example, with item 7 in slot 1, equipping 7
            // into slot 2 first raises (kind, 1, 7, 0) and then (kind, 2, previous, 7).
            foreach (KeyValuePair<int, int> kv in dict) {
                if (kv.Key != slot && kv.Value == index) {
                    // TakeOffSkill removes an entry from the dictionary being enumerated, so the
                    // loop must stop right after it; going on would make the enumerator throw.
                    TakeOffSkill(skillKind, kv.Key);
                    break;
                }
            }

            int pre;
            // If the slot was empty, pre stays 0, and the event reports 0 as the previous index.
            dict.TryGetValue(slot, out pre);
            dict[slot] = index;
            OnSkillUpdate?.Invoke(skillKind, slot, pre, index);
            PropertyDirty(EQUIPED_SKILLS, EquipedSkills);
        }

        /// <summary>
        /// Returns false, with no event and no dirty mark, when the kind has no dictionary or the
        /// slot holds nothing.
        /// </summary>
        public bool TakeOffSkill(ItemType skillKind, int slot) {
            Dictionary<int, int> dict;
            if (!EquipedSkills.TryGetValue(skillKind, out dict)) {
                return false;
            }
            int pre;
            if (!dict.TryGetValue(slot, out pre)) {
                return false;
            }
            dict.Remove(slot);
            OnSkillUpdate?.Invoke(skillKind, slot, pre, 0);
            PropertyDirty(EQUIPED_SKILLS, EquipedSkills);
            return true;
        }
        /// <summary>
        /// Slots that hold 0 or less are skipped. An index that is no longer in Items adds a null
        /// entry, because GetItem returns null for it.
        /// </summary>
        public List<ItemData> GetSkillItems(ItemType skillKind) {
            List<ItemData> items = new List<ItemData>();
            if (!EquipedSkills.ContainsKey(skillKind)) {//没有技能
                return items;
            }
            foreach (var kvp in EquipedSkills[skillKind]) {
                if (kvp.Value > 0) {
                    items.Add(GetItem(kvp.Value));
                }
            }
            return items;
        }

        /// <summary>
        /// The argument is an item id, not an item index. The parameter is read from the first
        /// instance listed for that id, and the result is null when the player has none.
        /// </summary>
        public ItemParamSkill GetPlayerSkillData(int skillId) {
            ItemData itemData = GetItemById(skillId);
            if (itemData == null) {
                return null;
            }
            return itemData.GetParam<ItemParamSkill>();
        }

        /// <summary>
        /// Returns 0 when the kind or the slot has nothing equipped, which matches the "empty"
        /// value used by the events.
        /// </summary>
        public int GetSkill(ItemType skillKind, int slot) {
            Dictionary<int, int> dict;
            if (!EquipedSkills.TryGetValue(skillKind, out dict)) {
                return 0;
            }
            int value;
            dict.TryGetValue(slot, out value);
            return value;
        }

        public const string EQUIPS = "Equips";
        // EquipPos, itemindex
        // -1为武器强化位置， -2为衣服强化位置   即999 与 1000 时使用
        [Key(10)]
        [Column("Equips")]
        public Dictionary<EquipPos, int> Equips { get; set; } = new Dictionary<EquipPos, int>();
        public event Action<EquipPos, int> OnEquipUpdate;
        public event Action<int> OnEquipRefine;
        public void FireEquipRefine(int index) {
            OnEquipRefine?.Invoke(index);
        }
        /// <summary>
        /// Overwrites whatever was in the position. The event carries only the position and the new
        /// index, not the index that was replaced.
        /// </summary>
        public void WearEquip(EquipPos pos, int itemIndex) {
            int pre;
            Equips.TryGetValue(pos, out pre);
            //pre>0则被替换
            Equips[pos] = itemIndex;
            PropertyDirty(EQUIPS, Equips);
            OnEquipUpdate?.Invoke(pos, itemIndex);
        }
        /// <summary>
        /// Returns false without an event when nothing is worn at pos. Otherwise it reports the
        /// position with index 0.
        /// </summary>
        public bool TakeoffEquip(EquipPos pos) {
            int pre;
            if (!Equips.TryGetValue(pos, out pre)) {
                return false;
            }
            Equips.Remove(pos);
            PropertyDirty(EQUIPS, Equips);
            OnEquipUpdate?.Invoke(pos, 0);
            return true; ;
        }
        //获得该角色的装备道具
        public List<ItemData> GetEquipItems() {
            List<ItemData> items = new List<ItemData>();
            foreach (var kvp in Equips) {
                // Positions that hold 0 or less are skipped, and an index missing from Items adds
                // a null entry.
                if (kvp.Value > 0) {
                    items.Add(GetItem(kvp.Value));
                }
            }
            return items;
        }
        public const string ITEM_INDEX = "ItemIndex";
        int _ItemIndex = 0;
        [Key(11)]
        [Column("ItemIndex")]
        public int ItemIndex {
            get { return _ItemIndex; }
            set {
                _ItemIndex = value;
                PropertyDirty(ITEM_INDEX, ItemIndex);
            }
        }
        /// <summary>
        /// Indices start at 1 because ItemIndex begins at 0, and GetItem treats 0 or less as "no
        /// item". For example, a counter of 5 yields 6 and stores 6.
        /// </summary>
        public int NewItemIndex() {
            int newIndex = ItemIndex + 1;
            ItemIndex = newIndex;
            return newIndex;
        }

        public delegate void ItemUpdateDel(int index, int id, int preCount, int count, AwardSourceData sourceData);
        [Key(12)]
        [PetaPoco.Ignore]
        public Dictionary<int, ItemData> Items { get; set; } = new Dictionary<int, ItemData>();
        [Key(13)]
        [PetaPoco.Ignore]
        public Dictionary<int, List<int>> ItemIdDict { get; set; } = new Dictionary<int, List<int>>();
        public event ItemUpdateDel OnItemCountUpdate;
        /// <summary>
        /// The count is stored before handlers run, so a handler that reads amounts, such as
        /// RefreshLevel, already sees the new value.
        /// </summary>
        void ItemUpdateCount(ItemData item, int count, AwardSourceData sourceData) {
            int pre = item.Count;
            item.Count = count;
            if (OnItemCountUpdate != null) {
                OnItemCountUpdate(item.ItemIndex, item.Id, pre, count, sourceData);
            }
        }
        /// <summary>
        /// Builds the instance with this player's Id as PlayerId, then registers it through the
        /// overload below.
        /// </summary>
        ItemData AddItem(int index, int id, int count, Dictionary<string, ItemParam> paramDict, AwardSourceData sourceData) {
            ItemData itemData = new ItemData();
            itemData.PlayerId = Id;
            itemData.ItemIndex = index;
            itemData.Count = count;
            itemData.Id = id;
            itemData.ParamDict = paramDict;

            AddItem(itemData, sourceData);
            return itemData;
        }
        void AddItem(ItemData item, AwardSourceData sourceData) {
            // Dictionary.Add throws if the index is already used, so the index must be new, for
            // example one taken from NewItemIndex.
            Items.Add(item.ItemIndex, item);
            item.Player = this;
            List<int> idxList;
            if (!ItemIdDict.TryGetValue(item.Id, out idxList)) {
                idxList = new List<int>();
                ItemIdDict.Add(item.Id, idxList);
            }
            // The event reports a previous count of 0, so listeners treat the new item as a count
            // change up from nothing.
            idxList.Add(item.ItemIndex);
            if (OnItemCountUpdate != null) {
                OnItemCountUpdate(item.ItemIndex, item.Id, 0, item.Count, sourceData);
            }
        }
        public bool RemoveItemByIndex(List<int> items, AwardSourceData sourceData) {
            if (items == null) {
                return false;
            }
            Dictionary<int, int> items2 = new Dictionary<int, int>();
            // Each listed index counts as one unit to remove. A repeated index makes
            // Dictionary.Add throw instead of removing two units.
            foreach (int i in items) {
                items2.Add(i, 1);
            }
            return RemoveItemByIndex(items2, sourceData);
        }
        public bool RemoveItemByIndex(Dictionary<int, int> items, AwardSourceData sourceData) {
            if (items == null) {
                return false;
            }

            // All entries are checked against HasItemsByIndex before any count changes, so a
            // shortfall on one entry leaves every item untouched.
            if (!HasItemsByIndex(items)) {
                return false;
            }
            foreach (var item in items) {
                if (!RemoveItemByIndex(item.Key, item.Value, sourceData)) {
                    LogUtils.Error($"RemoveItem Error, id :{item.Key}, amount:{item.Value}");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The index is looked up with GetItem, so an index of 0 or less, or an unknown index, is
        /// logged and returns false.
        /// </summary>
        public bool RemoveItemByIndex(int index, int count, AwardSourceData sourceData) {
            ItemData item = GetItem(index);
            if (item == null) {
                LogUtils.Error("RemoveItem index not exist:" + index);
                return false;
            }
            return RemoveItem(item, count, sourceData);
        }
        bool RemoveItem(ItemData item, int count, AwardSourceData sourceData) {
            if (item == null) {
                return false;
            }
            // Asking for more than the current count fails with no change. Removing exactly the
            // count is allowed.
            if (item.Count < count) {
                return false;
            }

            // The event fires before the bookkeeping below, so a handler sees the instance still
            // present with its new count.
            ItemUpdateCount(item, item.Count - count, sourceData);
            // An emptied instance is dropped from both maps unless it carries an
            // ItemParamAutoIncrease parameter, in which case it stays at count 0. For example,
            // removing 3 from index 4 with id 100 and count 3 deletes index 4 and takes it out of
            // ItemIdDict[100], and the id key goes too if that was its last index.
            if (item.Count == 0 && item.GetParam<ItemParamAutoIncrease>() == null) {//道具已被非计数类道具消耗光
                Items.Remove(item.ItemIndex);
                List<int> itemIndexList = ItemIdDict[item.Id];
                itemIndexList.Remove(item.ItemIndex);
                if (itemIndexList.Count == 0) {
                    ItemIdDict.Remove(item.Id);
                }
            }
            return true;
        }
        public Dictionary<int, List<int>> FindItemsByType(ItemType type) {
            List<ItemType> types = new List<ItemType>();
            types.Add(type);
            return FindItemsByType(types);
        }

        public Dictionary<int, List<int>> FindItemsByType(List<ItemType> types) {
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
            // Each item id is looked up in ItemManager. Ids with no info are logged and skipped
            // rather than failing the search.
            foreach (var kv in ItemIdDict) {
                ItemInfo itemInfo = ItemManager.Instance.GetInfo(kv.Key);
                if (itemInfo == null) {
                    LogUtils.Error($"item not exist, classId:{kv.Key}");
                    continue;
                }
                if (types.Contains(itemInfo.ItemType)) {
                    // The returned lists are the same List objects held in ItemIdDict, not copies.
                    dict.Add(kv.Key, kv.Value);
                }
            }
            return dict;
        }
        public List<int> FindItemById(int itemId) {
            List<int> list;
            // Returns null, not an empty list, when the player has no instance of itemId.
            ItemIdDict.TryGetValue(itemId, out list);
            return list;
        }
        //获得该道具的数量
        public int GetItemAmount(int itemId) {
            List<int> itemIndexs = FindItemById(itemId);
            if (itemIndexs == null) {
                return 0;
            }
            int amount = 0;
            foreach (int index in itemIndexs) {
                // Counts are summed across every instance of the id. For example, two stacks of 3
                // and 4 give 7. Each listed index must exist in Items, since Count is read without
                // a null check.
                amount += GetItem(index).Count;
            }
            return amount;
        }
        //是否拥有某些道具
        //参数 道具Id-道具数量 字典
        public bool HasItems(Dictionary<int, int> items) {
            // Items maps item ids to required amounts, and each id is checked against the total
            // over all its instances. An empty dictionary returns true.
            foreach (var kvp in items) {
                if (GetItemAmount(kvp.Key) < kvp.Value) {
                    return false;
                }
            }
            return true;
        }
        //是否拥有某些道具
        //参数 道具Index-道具数量 字典
        public bool HasItemsByIndex(Dictionary<int, int> items) {
            // Here the keys are instance indices, and each instance must have at least the
            // required count on its own. Unknown indices fail.
            foreach (var kvp in items) {
                ItemData item = GetItem(kvp.Key);
                if (item == null || item.Count < kvp.Value) {
                    return false;
                }
            }
            return true;
        }
        //是否拥有某些道具
        //参数 道具Index 列表
        public bool HasItemsByIndex(List<int> items) {
            // Checks only that each index exists, not its count, and an empty list returns true.
            foreach (var i in items) {
                if (!HasItemByIndex(i)) {
                    return false;
                }
            }
            return true;
        }
        //是否拥有某个道具
        //参数 道具Id 列表
        public bool HasItem(int itemId, int count = 1) {
            return GetItemAmount(itemId) >= count;
        }
        //是否拥有某个道具
        //参数 道具Index
        public bool HasItemByIndex(int index) {
            return Items.ContainsKey(index);
        }
        //获取道具
        public ItemData GetItem(int index) {
            // Indices of 0 or less are the "nothing equipped" or "no item" value used elsewhere,
            // so they short-circuit to null.
            if (index <= 0) {
                return null;
            }
            ItemData item;
            Items.TryGetValue(index, out item);
            return item;
        }
        //获取道具
        public ItemData GetItemById(int itemId) {
            List<int> idxList = FindItemById(itemId);
            if (idxList == null || idxList.Count == 0) {
                return null;
            }
            // Returns the instance that was registered first for the id; later instances are not
            // considered.
            return GetItem(idxList[0]);
        }

        public const string BAG_ITEMS = "BagItems";
        // classId, amount
        [Key(14)]
        [Column("BagItems")]
        public Dictionary<int, int> BagItems { get; set; } = new Dictionary<int, int>();    //背包物品, classId:amount
        public void AddBagItem(int index, int count) {
            int amount;
            // Adds to the existing amount, or creates the entry with count as its amount.
            if (BagItems.TryGetValue(index, out amount)) {
                BagItems[index] = amount + count;
            } else {
                BagItems.Add(index, count);
            }
            PropertyDirty(BAG_ITEMS, BagItems);
        }
        public void RemoveBagItem(int index, int count) {
            int amount;
            BagItems.TryGetValue(index, out amount);
            // Removing as much as, or more than, the stored amount deletes the key instead of
            // going to zero or below. For example, 5 minus 3 leaves 2, while 5 minus 5 or 5 minus
            // 7 removes the entry. A missing key reads as 0 and is left absent.
            if (amount > count) {
                BagItems[index] = amount - count;
            } else {
                BagItems.Remove(index);
            }
            PropertyDirty(BAG_ITEMS, BagItems);
        }
        public void ClearBatItem() {
            BagItems.Clear();
            PropertyDirty(BAG_ITEMS, BagItems);
        }

        public const string MAPS = "Maps";
        [Key(15)]
        [Column("Maps")]
        public List<PlayerMapData> Maps { get; set; } = new List<PlayerMapData>();
        /// <summary>
        /// Linear search that returns the first entry with this MapId, or null.
        /// </summary>
        public PlayerMapData GetMapData(long mapId) {
            foreach (var playerMapData in Maps) {
                if (playerMapData.MapId == mapId) {
                    return playerMapData;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first entry of the given MapType, so when several entries share a type, only
        /// the earliest one added is found.
        /// </summary>
        public PlayerMapData GetMapData(MapType mapType) {
            foreach (var playerMapData in Maps) {
                if (playerMapData.MapType == mapType) {
                    return playerMapData;
                }
            }
            return null;
        }

        public void AddMapData(PlayerMapData mapData) {
            Maps.Add(mapData);
            PropertyDirty(MAPS, Maps);

            // Adding a map also unlocks the picture linked to its ClassId when PictureStageManager
            // returns a positive id. AddPictureId ignores an id that is already present.
            int pictureId = PictureStageManager.Instance.GetPictureByMapId(mapData.ClassId);
            if (pictureId > 0) {
                AddPictureId(pictureId);
            }
        }

        public void RemoveMapData(PlayerMapData mapData) {
            Maps.Remove(mapData);
            PropertyDirty(MAPS, Maps);
        }

        /// <summary>
        /// Active is serialized, but Handle and NodeId are not serialized in PlayerMapData. Marking
        /// Maps dirty therefore persists only the flag, not the runtime handle or node.
        /// </summary>
        public void ActiveMap(PlayerMapData mapData, int handle, int nodeId) {
            mapData.Active = true;
            mapData.Handle = handle;
            mapData.NodeId = nodeId;
            PropertyDirty(MAPS, Maps);
        }
        public void DeActiveMap(PlayerMapData mapData) {
            mapData.Active = false;
            mapData.Handle = 0;
            mapData.NodeId = 0;
            PropertyDirty(MAPS, Maps);
        }

        public const string CORPORATION_ID = "CorporationId";
        long _CorporationId;
        [Key(16)]
        [Column("CorporationId")]
        public long CorporationId {
            get { return _CorporationId; }
            set {
                _CorporationId = value;
                PropertyDirty(CORPORATION_ID, _CorporationId);
            }
        }

        public const string REWARD_PERCENT_AT_TIMES = "RewardPercentAtTimes";
        [Key(17)]
        [Column("RewardPercentAtTimes")]
        public Dictionary<int, int> RewardPercentAtTimes { get; set; } = new Dictionary<int, int>();
        public void SetRewardPercentAtTimes(int ruleId, int times) {
            RewardPercentAtTimes[ruleId] = times;
            PropertyDirty(REWARD_PERCENT_AT_TIMES, RewardPercentAtTimes);
        }
        /// <summary>
        /// Returns 0 for a rule with no stored value. The getters below likewise return null for a
        /// missing rule.
        /// </summary>
        public int GetRewardPercentAtTimes(int ruleId) {
            int times;
            RewardPercentAtTimes.TryGetValue(ruleId, out times);
            return times;
        }

        public const string REWARD_QUALITY_AT_TIMES = "RewardQualityAtTimes";
        [Key(18)]
        [Column("RewardQualityAtTimes")]
        public Dictionary<int, Dictionary<Quality, int>> RewardQualityAtTimes { get; set; } = new Dictionary<int, Dictionary<Quality, int>>();
        /// <summary>
        /// Stores the caller's dictionary itself, so later changes the caller makes to it show up
        /// here without another PropertyDirty call.
        /// </summary>
        public void SetRewardQualityAtTimes(int ruleId, Dictionary<Quality, int> dict) {
            RewardQualityAtTimes[ruleId] = dict;
            PropertyDirty(REWARD_QUALITY_AT_TIMES, RewardQualityAtTimes);
        }
        public Dictionary<Quality, int> GetRewardQualityAtTimes(int ruleId) {
            Dictionary<Quality, int> dict;
            RewardQualityAtTimes.TryGetValue(ruleId, out dict);
            return dict;
        }

        public const string REWARD_AT_TIMES = "RewardAtTimes";
        [Key(19)]
        [Column("RewardAtTimes")]
        public Dictionary<int, List<int>> RewardAtTimes { get; set; } = new Dictionary<int, List<int>>();
        public void SetRewardAtTimes(int ruleId, List<int> list) {
            RewardAtTimes[ruleId] = list;
            PropertyDirty(REWARD_AT_TIMES, RewardAtTimes);
        }
        public List<int> GetRewardAtTimes(int ruleId) {
            List<int> ids;
            RewardAtTimes.TryGetValue(ruleId, out ids);
            return ids;
        }


        public const string STAGE_COUNT = "StageCount";
        [Key(20)]
        [Column("StageCount")]
        public Dictionary<int, int> StageLayer { get; set; } = new Dictionary<int, int>();
        public int GetStageCount(int stage) {
            int count;
            StageLayer.TryGetValue(stage, out count);
            return count;
        }
        /// <summary>
        /// Overwrites the stage's value, then marks the whole dictionary dirty and raises
        /// OnStageCountUpdate with the stage and its new count.
        /// </summary>
        public void SetStageCount(int stage, int count) {
            StageLayer[stage] = count;
            PropertyDirty(STAGE_COUNT, StageLayer);
            OnStageCountUpdate?.Invoke(stage, count);
        }
        public event Action<int, int> OnStageCountUpdate;


        public const string PICTURE_IDS = "PictureIds";
        [Key(21)]
        [Column("PictureIds")]
        public List<int> PictureIds { get; set; } = new List<int>();
        public void AddPictureId(int id) {
            // Duplicate ids are ignored and are not marked dirty.
            if (PictureIds.Contains(id)) {
                return;
            }
            PictureIds.Add(id);
            PropertyDirty(PICTURE_IDS, PictureIds);
        }
        public void ClearPictureId() {
            PictureIds.Clear();
            PropertyDirty(PICTURE_IDS, PictureIds);
        }


        public const string DEMON_BATTLEFIELD_LAYER = "DemonBattlefieldLayer";
        int _DemonBattlefieldLayer = 0;
        [Key(22)]
        [Column("DemonBattlefieldLayer")]
        public int DemonBattlefieldLayer {
            get { return _DemonBattlefieldLayer; }
            set {
                _DemonBattlefieldLayer = value;
                PropertyDirty(DEMON_BATTLEFIELD_LAYER, _DemonBattlefieldLayer);
            }
        }

        public const string DEMON_BATTLEFIELD_HANG_UP_REWARD = "DemonBattleFieldHangUpReward";
        [Key(23)]
        [Column("DemonBattleFieldHangUpReward")]
        public Dictionary<int, int> DemonBattleFieldHangUpReward { get; set; } = new Dictionary<int, int>();
        /// <summary>
        /// The dictionary's contents can change without passing through a setter, so this marks the
        /// whole dictionary dirty on demand.
        /// </summary>
        public void SetDemonBattleFieldHangUpRewardDirty() {
            PropertyDirty(DEMON_BATTLEFIELD_HANG_UP_REWARD, DemonBattleFieldHangUpReward);
        }

        public const string LAST_DEMON_BATTLEFIELD_HANG_UP_REWARD_TIME = "LastDemonBattlefieldHangUpRewardTime";
        long _LastDemonBattlefieldHangUpRewardTime;
        [Key(24)]
        [Column("LastDemonBattlefieldHangUpRewardTime")]
        public long LastDemonBattlefieldHangUpRewardTime {
            get { return _LastDemonBattlefieldHangUpRewardTime; }
            set {
                _LastDemonBattlefieldHangUpRewardTime = value;
                PropertyDirty(LAST_DEMON_BATTLEFIELD_HANG_UP_REWARD_TIME, _LastDemonBattlefieldHangUpRewardTime);
                OnLastDemonBattlefieldHangUpRewardTimeUpdate?.Invoke();
            }
        }
        public event Action OnLastDemonBattlefieldHangUpRewardTimeUpdate;
        public const string LAST_DEMON_BATTLEFIELD_HANG_UP_REFRESH_TIME = "LastDemonBattlefieldHangUpRefreshTime";
        long _LastDemonBattlefieldHangUpRefreshTime;
        [Key(25)]
        [Column("LastDemonBattlefieldHangUpRefreshTime")]
        public long LastDemonBattlefieldHangUpRefreshTime {
            get { return _LastDemonBattlefieldHangUpRefreshTime; }
            set {
                _LastDemonBattlefieldHangUpRefreshTime = value;
                PropertyDirty(LAST_DEMON_BATTLEFIELD_HANG_UP_REFRESH_TIME, _LastDemonBattlefieldHangUpRefreshTime);
            }
        }

        [Key(26)]
        [PetaPoco.Ignore]
        public List<TaskData> Tasks { get; set; } = new List<TaskData>();
        public event Action<TaskData> OnTaskAdd;
        public event Action<TaskData> OnTaskRemove;
        public void AddTask(TaskData task) {
            // The new TaskId is one more than the largest id present, so ids are unique within the
            // list. An empty list gives 1, and tasks 1 and 3 give 4. If the highest task is
            // removed, its id can be handed out again.
            int maxTaskId = 0;
            foreach (var t in Tasks) {
                if (t.TaskId > maxTaskId) {
                    maxTaskId = t.TaskId;
                }
            }
            task.TaskId = maxTaskId + 1;
            Tasks.Add(task);
            if (OnTaskAdd != null) {
                OnTaskAdd(task);
            }
        }
        public void RemoveTask(TaskData task) {
            // The event is raised even when the task was not in the list.
            Tasks.Remove(task);
            if (OnTaskRemove != null) {
                OnTaskRemove(task);
            }
        }

        public const string ACHIEVEMENT_REWARDS = "AchievementRewards";
        [Key(27)]
        [Column("AchievementRewards")]
        public HashSet<int> AchievementRewards { get; set; } = new HashSet<int>();

        public event Action<int> OnRecordAchievementReward;

        /// <summary>
        /// Being a HashSet, a repeated id adds nothing, but the event is raised on every call. No
        /// PropertyDirty call is made here.
        /// </summary>
        public void RecordAchievementReward(int id) {
            AchievementRewards.Add(id);
            OnRecordAchievementReward?.Invoke(id);
        }

        public Dictionary<PropType, int> CalcProps() {
            // Only worn equipment and equipped ActiveSkill items feed the stats, together with
            // Profession, Level, Jingjie and Qi.
            return BattleFormula.CalcCharacterAllProps(Profession, Level, Jingjie, Qi, GetEquipItems(), GetSkillItems(ItemType.ActiveSkill));
        }

        /// <summary>
        /// Every setter and collection mutator passes its column-name constant and the new value
        /// here.
        /// </summary>
        public void PropertyDirty(string key, object value) {
            //仅服务器处理
        }

        /// <summary>
        /// Returns the same opcode named in the ExplicitOpcode attribute on the class.
        /// </summary>
        public override ushort GetOpCode() {
            return (ushort)NetDefine.PlayerData;
        }

        /// <summary>
        /// Call this once the player data is filled in. It sets each item's Player back-reference,
        /// records the current Level in HandledLevel, and only then enables Jingjie events.
        /// </summary>
        public void ClientInit() {
            foreach (var kv in Items) {
                kv.Value.Player = this;
            }
            HandledLevel = Level;
            Inited = true;
        }
        /// <summary>
        /// Set to Level in ClientInit; nothing else in this class changes it.
        /// </summary>
        public int HandledLevel;
        //奖励
        public void Award(List<AwardData> dataList, AwardSourceData sourceData) {
            foreach (var data in dataList) {
                int id, amount;
                Dictionary<string, ItemParam> paramDict = null;
                // When Agiotage is 0, the award's own Id, Amount and ParamDict are granted.
                // Otherwise AgiotageId is granted with Agiotage as the amount and no parameters.
                if (data.Agiotage == 0) {
                    id = data.Id;
                    amount = data.Amount;
                    paramDict = data.ParamDict;
                } else {
                    id = data.AgiotageId;
                    amount = data.Agiotage;
                }
                // The target instance is chosen by data.Index, not by item id. An existing
                // instance keeps its own id and only gains the amount; for example, count 3 plus 5
                // gives 8. A missing index creates a new instance at that index with the chosen
                // id.
                ItemData item = GetItem(data.Index);
                if (item == null) {
                    AddItem(data.Index, id, amount, paramDict, sourceData);
                } else {
                    ItemUpdateCount(item, item.Count + amount, sourceData);
                }
            }
        }
    }
}
