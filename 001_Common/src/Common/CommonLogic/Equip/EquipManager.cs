/*
 * Loads equipment type rows and then equipment rows. It builds lookups by item type, by equip
 * position and by class id, and attaches each equipment row to its item info. Types load first
 * because each equipment row takes its TypeInfo from its item's ItemType, and ItemManager must be
 * initialized before Init. CanEquip checks a type against a profession and a position.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class EquipManager
    {
        private const string CsvFile = "Config/equip.csv";
        private const string TypeCsvFile = "Config/equip_type.csv";
        
        public static EquipManager Instance = new EquipManager();

        public Dictionary<int, EquipInfo> EquipInfoDict = new Dictionary<int, EquipInfo>();
        public Dictionary<ItemType, EquipTypeInfo> EquipTypeInfoDict = new Dictionary<ItemType, EquipTypeInfo>();
        public Dictionary<EquipPos, List<ItemType>> EquipPos2EquipTypeList = 
            new Dictionary<EquipPos, List<ItemType>>();

        public void Init()
        {
            EquipInfoDict.Clear();
            EquipTypeInfoDict.Clear();
            
            List<Dictionary<string, object>> typeCsvInfos = CsvUtils.OpenCSVList(TypeCsvFile);
            var typeInfoList = CsvUtils.Dict2ObjList<EquipTypeInfo>(typeCsvInfos);
            foreach (var info in typeInfoList)
            {
                EquipTypeInfoDict.Add(info.ItemType, info);
                // 子类型索引装备
                if (!EquipPos2EquipTypeList.TryGetValue(info.EquipPos, out List<ItemType> typeList))
                {
                    typeList = new List<ItemType>();
                    EquipPos2EquipTypeList.Add(info.EquipPos, typeList);
                }
                typeList.Add(info.ItemType);
            }
            
            List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList(CsvFile);
            var infoList = CsvUtils.Dict2ObjList<EquipInfo>(csvInfos);
            foreach (var info in infoList)
            {
                var itemInfo = ItemManager.Instance.GetInfo(info.ClassId);
                // TypeInfo is null when equip_type.csv has no row for this item type.
                info.TypeInfo = GetTypeInfo(itemInfo.ItemType);
                
                // A repeated ClassId throws here.
                EquipInfoDict.Add(info.ClassId, info);
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }

        public EquipInfo GetInfo(int classId)
        {
            EquipInfoDict.TryGetValue(classId, out EquipInfo info);
            return info;
        }
        
        public EquipTypeInfo GetTypeInfo(ItemType type)
        {
            EquipTypeInfoDict.TryGetValue(type, out EquipTypeInfo info);
            return info;
        }

        public List<ItemType> GetCanEquipEquipTypes(EquipPos pos)
        {
            var typeList = new List<ItemType>();
            // 同类型装备
            typeList.AddRange(EquipPos2EquipTypeList[pos]);
            return typeList;
        }

        /// <summary>
        /// 佩戴检查
        /// </summary>
        public int CanEquip(Profession profession, ItemType type, EquipPos pos)
        {
            // Checks run in the order config, profession, position, and the first failing code is
            // returned; 0 means the item may be equipped.
            var info = GetTypeInfo(type);
            if (info == null)
            {
                return ErrCode.REQUEST_ERROR; // 配置错误
            }

            if (!info.Professions.Contains(profession))
            {
                return ErrCode.PLAYER_EQUIP_TYPE_PROFESSION_ERROR; // 不可装备
            }

            if (info.EquipPos != pos)
            {
                return ErrCode.PLAYER_EQUIPT_TYPE_POS_ERROR; // 与指定部位不符 
            }

            return 0;
        }
    }
}
