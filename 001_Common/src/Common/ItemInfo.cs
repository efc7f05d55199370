/*
 * Holds one row of the item config as loaded from CSV, plus an optional type-specific part object.
 * OnLoaded must run once after loading to reconcile Rank and Quality: a Rank still at -1 is
 * derived from Quality, otherwise Quality is derived from Rank, and the matching rank text source
 * is stored. GetDesc uses the part object's description when one is set and falls back to the
 * generic description by class id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common
{
    /// <summary>
    /// Base for per-type extra item data; subclasses override GetDesc and GenerateItemParams, and
    /// ItemInfo must be set before the default GetDesc runs.
    /// </summary>
    public class ItemPartInfo
    {
        public ItemInfo ItemInfo;

        public virtual string GetDesc()
        {
            return Formula.GetItemDesc(ItemInfo.ClassId);
        }

        /// <summary>
        /// 生成断开外部引用的Param
        /// </summary>
        public virtual void GenerateItemParams(ItemData item) {
        }
    }

    public class ItemInfo
    {
        public int ClassId;
        public string Name;
        public string Icon;
        public string IconEffect;
        /// <summary>
        /// Serialized by enum name rather than by number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ItemType ItemType;
        public ElementType ElementType;
        /// <summary>
        /// 物品价格，-1代表不可购买
        /// </summary>
        public Dictionary<int, int> Price;
        public bool CanRepeat;
        public int AgioItemId;
        public int AgioAmount;
        public bool CanSell;
        /// <summary>
        /// 商店回收价格
        /// </summary>
        public int SellPrice;
        /// <summary>
        /// 回收的道具类型，默认为金钱
        /// </summary>
        public int SellItemId;
        public bool CanDrop;
        /// <summary>
        /// 掉落需要的等级
        /// </summary>
        public int DropLevel;
        public int DropWeight;
        public int DropWeightGroup;
        public bool ShowInBag;
        /// <summary>
        /// 是否可以叠加
        /// </summary>
        public bool CanOverlap;
        public float ExpireTime;
        /// <summary>
        /// 自动增加速度，0为不自动增加，大于0为每秒增加数量，小于0为每秒减少数量
        /// </summary>
        public float AutoIncreaseSpd;
        /// <summary>
        /// 自动增加的道具最大数量，小于0即无限
        /// </summary>
        public int AutoIncreaseMaxCount;
        public ItemPartInfo PartInfo;
        public Quality Quality;

        public DateTime ExpireDayTime = Const.DATETIME_NONE;
        /// <summary>
        /// -1 marks a rank not given by config; OnLoaded then computes it from Quality.
        /// </summary>
        public int Rank = -1;
        /// <summary>
        /// Set only by OnLoaded, so GetRankText throws a NullReferenceException if called before
        /// it.
        /// </summary>
        private Func<string> GetRankTextAction;

        public int GetPrice(int moneyId)
        {
            Price.TryGetValue(moneyId, out var val);
            return val;
        }

        /// <summary>
        /// Uses the numeric value of the item type as a money id, so GetPrice(ItemType.Money) reads
        /// the Price entry keyed by that value.
        /// </summary>
        public int GetPrice(ItemType itemType)
        {
            return GetPrice((int)itemType);
        }

        public bool TryGetPrice(int moneyId, out int price)
        {
            return Price.TryGetValue(moneyId, out price);
        }

        public bool HasPrice(int moneyId)
        {
            return Price.ContainsKey(moneyId);
        }

        public string GetDesc()
        {
            if (PartInfo != null)
            {
                return PartInfo.GetDesc();
            }
            return _GetDesc();
        }
        private string _GetDesc()
        {
            return Formula.GetItemDesc(ClassId);
        }

        private string GetRankText()
        {
            return GetRankTextAction.Invoke();
        }

        public void OnLoaded()
        {
            // Whichever field was given wins: an unset Rank takes its value from Quality, and a
            // given Rank overwrites Quality.
            if (Rank == -1)
            {
                Rank = Formula.Quality2Rank(Quality);
                GetRankTextAction = () => Formula.GetItemQualityText(Quality);
            }
            else
            {
                Quality = Formula.Rank2Quality(Rank);
                GetRankTextAction = () => Formula.GetItemRankText(Rank);
            }
        }
    }
}
