/*
 * Places one picture entry on the map by its info position and sets its name label when one is
 * assigned; button clicks are forwarded through OnClick with this icon as the argument.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PictureIcon : MonoBehaviour
{
    public Text myNameText;
    public Button myBtn;
    public event Action<PictureIcon> OnClick;

    public PictureInfo myInfo { get; set; }

    public void Init(PictureInfo info)
    {
        myInfo = info;
        if (myNameText != null)
        {
            myNameText.text = Common.Formula.GetPictureName(info.PictureId);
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
        if (OnClick != null)
        {
            OnClick(this);
        }
    }
}
