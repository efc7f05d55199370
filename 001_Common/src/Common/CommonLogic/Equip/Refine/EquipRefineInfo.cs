/*
 * Holds the Money value for one refine level, looked up by Level.
 */
namespace Common
{
    public class EquipRefineInfo
    {
        public int Level;
        public int Money;
    }
}
