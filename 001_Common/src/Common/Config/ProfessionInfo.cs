/*
 * Plain data row for one profession, filled from the profession CSV by ProfessionManager, holding
 * four integer parameters each for HP and for physical and magic attack and defence, with no logic
 * of its own.
 */
namespace Common
{
    public class ProfessionInfo
    {
        /// <summary>
        /// Used as the dictionary key in ProfessionManager, so each CSV row must carry a distinct
        /// value.
        /// </summary>
        public Profession Profession;
        public string Name;
        public int HpInitValue;
        public int HpInitGrow;
        public int HpFinalValue;
        public int HpPowValue;
        public int PhysAtkInitValue;
        public int PhysAtkInitGrow;
        public int PhysAtkFinalValue;
        public int PhysAtkPowValue;
        public int PhysDefInitValue;
        public int PhysDefInitGrow;
        public int PhysDefFinalValue;
        public int PhysDefPowValue;
        public int MagicAtkInitValue;
        public int MagicAtkInitGrow;
        public int MagicAtkFinalValue;
        public int MagicAtkPowValue;
        public int MagicDefInitValue;
        public int MagicDefInitGrow;
        public int MagicDefFinalValue;
        public int MagicDefPowValue;
    }
}
