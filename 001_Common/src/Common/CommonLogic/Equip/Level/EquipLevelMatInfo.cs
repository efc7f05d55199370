/*
 * Holds the exp granted by one unit of a level-up material item.
 */
namespace Common
{
    public class EquipLevelMatInfo
    {
        public int Id;
        public int Exp;
    }
}
