/*
 * Singleton that lazily creates two tooltip objects under itself: one from the icon prefab for
 * item ids and one from the text prefab for name and description pairs. Later calls reuse each
 * object and forward the position and content to ItemMemoObj.Show.
 */
using Common;
using UnityEngine;

public class ItemMemoManager : MonoBehaviour
{
    public static ItemMemoManager Instance;
    public GameObject myItemIconDescObjPrefab;
    public GameObject myItemTextDescObjPrefab;

    private ItemMemoObj myItemIconDescObj;
    private ItemMemoObj myItemTextDescObj;

    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }

    public void Show(RectTransform rtIcon, int collectionId, int amount, Common.UIRelPosType? posType = null)
    {
        var info = ItemManager.Instance.GetInfo(collectionId);
        // An unknown item id shows nothing and creates no tooltip.
        if (info == null) return;

        // The icon tooltip is created on first use only, and every later call reuses that same
        // instance.
        if (myItemIconDescObj == null)
        {
            var go = UIUtils.Instantiate(myItemIconDescObjPrefab, transform);
            myItemIconDescObj = go.GetComponent<ItemMemoObj>();
        }
        myItemIconDescObj.Show(rtIcon, collectionId, amount, posType);
    }

    public void Show(RectTransform rt, string name, string desc, UIRelPosType? posType = null)
    {
        // The text tooltip is a separate instance from the icon one, so both can exist at the same
        // time.
        if (myItemTextDescObj == null)
        {
            var go = UIUtils.Instantiate(myItemTextDescObjPrefab, transform);
            myItemTextDescObj = go.GetComponent<ItemMemoObj>();
        }
        myItemTextDescObj.Show(rt, name, desc, posType);
    }
}
