/*
 * Builds one icon per picture entry, using the active prefab for pictures in the player's
 * PictureIds and the inactive one otherwise. It marks the icon whose map matches the player's
 * current world map. Clicking an icon, or the enter button for the marked icon, swaps to the stage
 * content and fills the stage panel, and the exit button swaps back.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PicturePanel : MonoBehaviour
{
    public GameObject myActiveIconPrefab;
    public GameObject myDeActiveIconPrefab;

    public Transform mySlot;
    public GameObject myCurrentObj;

    public Button myEnterBtn;
    public Button myExitBtn;

    public GameObject myPictureContent;
    public GameObject myStageContent;

    public PictureStagePanel myStagePanel;

    private int myPictureId;
    private List<PictureIcon> myIconList = new List<PictureIcon>();
    private PictureIcon myCurrentIcon;

    void Start()
    {
        var worldMap = MeManager.MainPlayer.GetMapData(MapType.World);

        myCurrentObj.gameObject.SetActive(false);
        foreach (var item in PictureStageManager.Instance.PictureInfoDict)
        {
            var prefab = MeManager.MainPlayer.PictureIds.Contains(item.Key) ? myActiveIconPrefab : myDeActiveIconPrefab;
            // A missing prefab skips that picture, so it gets no icon and cannot be marked.
            if (prefab == null) { continue; }
            var obj = UIUtils.Instantiate(prefab, mySlot);
            obj.SetActive(true);
            var icon = obj.GetComponent<PictureIcon>();
            icon.Init(item.Value);
            icon.OnClick += Icon_OnClick;
            myIconList.Add(icon);
            // If several pictures share the world map's ClassId, the last one in dictionary order
            // ends up marked.
            if (worldMap != null && worldMap.ClassId == item.Value.MapId)
            {
                myCurrentIcon = icon;
                myCurrentObj.gameObject.SetActive(true);
                myCurrentObj.transform.position = icon.transform.position;
            }
        }
    }

    void Awake()
    {
        myEnterBtn.onClick.AddListener(HandleEnterClick);
        myExitBtn.onClick.AddListener(HandleExitClick);
    }

    private void HandleEnterClick()
    {
        // Does nothing when no picture matched the current world map.
        if (myCurrentIcon == null) { return; }
        Icon_OnClick(myCurrentIcon);
    }

    private void HandleExitClick()
    {
        myPictureContent?.SetActive(true);
        myStageContent?.SetActive(false);
    }


    private void Icon_OnClick(PictureIcon icon)
    {
        myPictureContent?.SetActive(false);
        myStageContent?.SetActive(true);
        myStagePanel.Init(icon.myInfo);
    }
}
