/*
 * Fills a level-up confirmation dialog. It writes the two levels and lists each base-catalog
 * property whose raw value changes between them. Both property sets are computed with the player's
 * current profession, Jingjie and Qi, so only the level differs between the two sets.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpConfirmDialog : MonoBehaviour
{
    public Text myFromLevelText;
    public Text myToLevelText;
    public Transform myPropSlot;
    public GameObject myPropItemPrefab;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(int fromLevel, int toLevel)
    {
        var player = MeManager.MainPlayer;
        myFromLevelText.text = fromLevel.ToString();
        myToLevelText.text = toLevel.ToString();
        // Rows from an earlier Init are removed first.
        UIUtils.DestroyActivedChildren(myPropSlot);
        var i = 0;
        var oldProps = BattleFormula.CalcCharacterProps(player.Profession, fromLevel, player.Jingjie, player.Qi);
        var newProps = BattleFormula.CalcCharacterProps(player.Profession, toLevel, player.Jingjie, player.Qi);
        foreach (var propType in PropCfgManager.Instance.GetPropsByCatalog(PropCatalog.Base))
        {
            var oldValue = BattleFormula.GetRawProp(oldProps, propType);
            var nextValue = BattleFormula.GetRawProp(newProps, propType);
            // Properties with no change get no row.
            if (oldValue != nextValue)
            {
                var go = UIUtils.Instantiate(myPropItemPrefab, myPropSlot);
                go.SetActive(true);
                go.GetComponent<PlayerPropItem>().Init(propType, oldValue, nextValue);
                // i counts only rows that were added, so the odd rows (second, fourth and so on)
                // lose their background Image, which gives alternating stripes.
                if (i++ % 2 != 0)
                {
                    go.GetComponent<Image>().enabled = false;
                }
            }
        }
    }
}
