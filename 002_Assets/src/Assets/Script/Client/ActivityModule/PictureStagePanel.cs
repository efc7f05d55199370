/*
 * Rebuilds the stage icons for one picture each time Init is called. The background texture is
 * swapped when a path is given, and the previous icons are destroyed. Each stage id then gets an
 * icon that is marked active when the player's count for that stage is above zero.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PictureStagePanel : MonoBehaviour
{
    public RawImage myPictureBg;
    public GameObject myActiveIconPrefab;
    public GameObject myDeActiveIconPrefab;
    public Transform mySlot;
    private List<PictureStageIcon> myIconList = new List<PictureStageIcon>();

    public void Init(PictureInfo info)
    {
        // An empty BgImage keeps the previous picture's background.
        if (!string.IsNullOrEmpty(info.BgImage))
        {
            myPictureBg.texture = ResourceManager.Instance.LoadTexture(info.BgImage);
        }

        foreach (var item in myIconList)
        {
            GameObject.Destroy(item.gameObject);
        }
        myIconList.Clear();

        foreach (var item in info.StageList)
        {
            var active = MeManager.MainPlayer.GetStageCount(item) > 0;
            var prefab = active ? myActiveIconPrefab : myDeActiveIconPrefab;
            var obj = UIUtils.Instantiate(prefab, mySlot);
            obj.SetActive(true);
            var icon = obj.GetComponent<PictureStageIcon>();
            icon.Init(PictureStageManager.Instance.GetStageInfo(item), active);
            myIconList.Add(icon);
        }
    }
}
