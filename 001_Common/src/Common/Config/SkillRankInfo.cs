/*
 * Data row pairing a skill Rank with a Piece value, loaded by SkillRankManager.
 */
namespace Common
{
    public class SkillRankInfo
    {
        public int Rank;
        public int Piece;
    }
}
