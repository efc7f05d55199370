/*
 * Fills the breakthrough result dialog. It writes the names of the from and to Jingjie and the
 * player's level against the new Jingjie's LevelLimit. It then adds one row per base property
 * whose raw value differs between the two Jingjie, computed at the current level, profession and
 * Qi, and turns off the background Image on every second row.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeConfirmDialog : MonoBehaviour
{
    public Text myFromJingjieText;
    public Text myToJingjieText;
    public Text myUnlockLevelText;
    public Transform myPropSlot;
    public GameObject myPropItemPrefab;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(Jingjie fromJingjie, Jingjie toJingjie)
    {
        var player = MeManager.MainPlayer;
        myFromJingjieText.text = LanguageManager.Instance.GetEnumName(fromJingjie);
        myToJingjieText.text = LanguageManager.Instance.GetEnumName(toJingjie);
        var info = PlayerJingjieManager.Instance.GetInfo(toJingjie);
        // The text is the current level over the new cap, for example 30/40.
        myUnlockLevelText.text = string.Format("{0}/{1}", player.Level, info.LevelLimit);
        // Rows left from an earlier Init are removed before the new ones are added.
        UIUtils.DestroyActivedChildren(myPropSlot);

        var i = 0;
        // Both sets use the player's current level, so the rows reflect only the Jingjie change.
        var oldProps = BattleFormula.CalcCharacterProps(player.Profession, player.Level, fromJingjie, player.Qi);
        var newProps = BattleFormula.CalcCharacterProps(player.Profession, player.Level, toJingjie, player.Qi);
        foreach (var propType in PropCfgManager.Instance.GetPropsByCatalog(PropCatalog.Base))
        {
            var oldValue = BattleFormula.GetRawProp(oldProps, propType);
            var nextValue = BattleFormula.GetRawProp(newProps, propType);
            // Properties that do not change are left out and do not advance the stripe counter.
            if (oldValue != nextValue)
            {
                var go = UIUtils.Instantiate(myPropItemPrefab, myPropSlot);
                go.SetActive(true);
                go.GetComponent<PlayerPropItem>().Init(propType, oldValue, nextValue);
                if (i++ % 2 != 0)
                {
                    go.GetComponent<Image>().enabled = false;
                }
            }
        }
    }
}
