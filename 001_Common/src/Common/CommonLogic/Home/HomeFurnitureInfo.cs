namespace Common
{
    /// <summary>
    /// FurnitureType is filled from the entity prefab at load, not read from the CSV.
    /// </summary>
    public class HomeFurnitureInfo : ItemPartInfo
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public int ClassId;
        
        /// <summary>
        /// 家具类别
        /// </summary>
        public HomeFurnitureType FurnitureType;
    }
}
