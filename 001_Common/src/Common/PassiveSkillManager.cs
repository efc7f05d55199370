/*
 * Declares an internal class with only an empty constructor; it holds no data and no logic.
 */
namespace Common
{
    class PassiveSkillManager
    {
        public PassiveSkillManager()
        {
        }
    }
}
