/*
 * Shows an item sprite and one quality frame object from myQualityPrefabs, or a placeholder object
 * when the item id is unknown. The one-argument Init reads the quality from the item info, and the
 * two-argument Init lets the caller supply the quality another way.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemIconQuality : MonoBehaviour
{
    public Image myIcon;
    public GameObject myNoneObj;
    public GameObject[] myQualityPrefabs;

    public ItemInfo ItemInfo { get; private set; }

    public void Init(int itemId)
    {
        // An unknown id yields quality 0, although the null-info branch hides every frame anyway.
        Init(itemId, () =>
        {
            var info = ItemManager.Instance.GetInfo(itemId);
            if (info != null)
            {
                return info.Quality;
            }
            else
            {
                return 0;
            }
        });
    }

    public void Init(int itemId, Func<Quality> getQuality)
    {
        ItemInfo = ItemManager.Instance.GetInfo(itemId);
        // getQuality runs before the null check, so it is called even for an unknown item.
        var quality = getQuality();

        if (ItemInfo == null)
        {
            myIcon.gameObject.SetActive(false);
            myNoneObj.SetActive(true);
            for (int i = 0; i < myQualityPrefabs.Length; i++)
            {
                myQualityPrefabs[i].SetActive(false);
            }
            return;
        }

        myIcon.gameObject.SetActive(true);
        myIcon.sprite = ResourceManager.Instance.LoadSprite(ItemInfo.Icon);
        myNoneObj.SetActive(false);
        for (int i = 0; i < myQualityPrefabs.Length; i++)
        {
            // Only the frame whose index equals the quality value is active, so quality 2 shows
            // element 2; a value outside the array shows none.
            myQualityPrefabs[i].SetActive(((int)quality) == i);
        }
    }
}
