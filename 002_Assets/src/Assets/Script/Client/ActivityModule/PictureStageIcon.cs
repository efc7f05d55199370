/*
 * Shows one stage of a picture with its name, its position and a sprite chosen by whether the
 * stage is active.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PictureStageIcon : MonoBehaviour
{
    public Image myIcon;
    public Text myNameText;
    public Button myBtn;

    public PictureStageInfo myInfo { get; set; }

    public void Init(PictureStageInfo info, bool active)
    {
        myInfo = info;
        if (myIcon != null)
        {
            // An active stage with an empty Icon falls back to UnActivedIcon, and an inactive
            // stage uses UnActivedIcon; if the chosen path is empty, the sprite is left as it was.
            if (active && !string.IsNullOrEmpty(info.Icon))
            {
                myIcon.sprite = ResourceManager.Instance.LoadSprite(info.Icon);
            }
            else if (!string.IsNullOrEmpty(info.UnActivedIcon))
            {
                myIcon.sprite = ResourceManager.Instance.LoadSprite(info.UnActivedIcon);
            }
        }
        if (myNameText != null)
        {
            myNameText.text = Common.Formula.GetStageName(info.StageId);
        }
        transform.localPosition = info.Pos;
    }

    private void Awake()
    {
        if (myBtn != null)
        {
            myBtn.onClick.AddListener(HandleOnClick);
        }
    }

    private void HandleOnClick()
    {
    }
}
