/*
 * Holds the exp cost to reach one equipment level, keyed by Level.
 */
namespace Common
{
    public class EquipLevelInfo
    {
        public int Level;
        public int Exp;
    }
}
