/*
 * Fills the inherited prop item list with a skill's view props at one level and rank. Each prop is
 * paired with the value of the same-named prop at a second level and rank. Props beyond the number
 * of item slots are dropped, and unused slots are hidden.
 */
using System.Collections.Generic;
using Common;

public class SkillPanelPropPanel : CharacterPanelPropPanelBase {
    public void Init(int skillId, int level, int rank, bool instant = true) {
        // Current and next are the same level and rank, so each item shows identical values.
        Init(skillId, level, rank, level, rank, true);
    }

    public void Init(int skillId, int level, int rank, int nextLevel, int nextRank, bool instant = true) {
        if (skillId == 11002) {
            LogUtils.Info("aa");
        }
        var propItems = Formula.CalcSkillViewProps(skillId, level, rank);
        var nextPropItems = Formula.CalcSkillViewProps(skillId, nextLevel, nextRank);

        var i = 0;
        foreach (var item in propItems) {
            if (i >= myPropItems.Count) {
                break;
            }
            myPropItems[i].gameObject.SetActive(true);
            // The next value is matched by prop name; a prop missing at the next level or rank
            // gets an empty string.
            myPropItems[i].Init(item.PropName, item.PropValue, GetPropValue(nextPropItems, item.PropName), instant);
            i++;
        }
        // For example, with 3 props and 5 slots, slots 3 and 4 are hidden.
        for (; i < myPropItems.Count; i++) {
            myPropItems[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Linear search in which the first matching name wins.
    /// </summary>
    string GetPropValue(List<Formula.ViewPropItem> list, string propName) {
        foreach (var item in list) {
            if (item.PropName == propName) {
                return item.PropValue;
            }
        }
        return string.Empty;
    }
}
