/*
 * Per-profession config row: the Profession value, ids of its level exp, level prop and Jingjie
 * tables, and its fly, explore and land action ids.
 */
namespace Common
{
    public class ProfessionInfo
    {
        public Profession Profession;
        public int LevelExpId;
        public int LevelPropId;
        public int JingjiePropId;
        public int JingjieMapPropId;
        public int FlyAction;
        public int ExploreAction;
        public int LandAction;
    }
}
