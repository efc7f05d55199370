/*
 * Item icon view. Every Init overload ends in Init(ItemInfo, bool), which removes the previous
 * icon effect, loads the sprite and spawns an optional effect scaled to the icon. It then sets the
 * quality frame and red dot and, if enabled, wires a click to the info dialog. The ItemData
 * overload stores the data first, and SetBottomCount(), SetBottomRequireCount(int) and
 * SetBottomSubmitCount read it, so those need an ItemData-based Init beforehand. The SetBottom
 * methods return this for chaining, and each SetClick method replaces all earlier button
 * listeners.
 */
using Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ItemIcon : MonoBehaviour
{
    public Image myBgImage;
    public Image myQualityImage;
    public Image myIcon;
    public Text myCountText;
    public GameObject myRedDot;

    /// <summary>
    /// Set by every Init; the click handlers read ClassId from it at click time, not when they are
    /// wired.
    /// </summary>
    public ItemInfo myInfo { get; set; }
    public ItemData myItemData { get; set; }

    public bool myClickPopupInfoDialog;

    /// <summary>
    /// Last red-dot flag passed to Init, readable by subclasses.
    /// </summary>
    protected bool ShowRedDot;

    /// <summary>
    /// Effect object from the latest Init, destroyed at the start of the next Init so reused icons
    /// do not accumulate effects.
    /// </summary>
    GameObject myIconEffect;

    public virtual ItemIcon Init(int classId, bool showRedDot = true)
    {
        var info = ItemManager.Instance.GetInfo(classId);
        return Init(info, showRedDot);
    }

    public virtual ItemIcon Init(ItemInfo info, bool showRedDot = true)
    {
        if (myIconEffect != null)
        {
            Destroy(myIconEffect);
        }
        myInfo = info;
        ShowRedDot = showRedDot;

        if (myIcon != null)
        {
            myIcon.sprite = ResourceManager.Instance.LoadSprite(info.Icon);

            if (!string.IsNullOrEmpty(info.IconEffect))
            {
                // The scale factors map the sprite's texture rect onto the icon rect; for example,
                // a 100-wide rect showing a 200-wide texture gives 0.5.
                float xScale = myIcon.rectTransform.rect.width / myIcon.sprite.textureRect.width;
                float yScale = myIcon.rectTransform.rect.height / myIcon.sprite.textureRect.height;
                // With preserveAspect the smaller factor is used on both axes, so x 0.5 and y 0.8
                // both become 0.5, matching the letterboxed sprite.
                if (myIcon.preserveAspect)
                {
                    if (xScale < yScale)
                    {
                        yScale = xScale;
                    }
                    else
                    {
                        xScale = yScale;
                    }
                }
                // The effect loads asynchronously; the callback stores it and applies the scale
                // values captured when Init ran.
                UIUtils.InstantiateAsync(info.IconEffect, myIcon.transform, (go) =>
                {
                    myIconEffect = go;
                    myIconEffect.transform.localScale = new Vector3(xScale, yScale, 1);
                });
            }
        }
        InitQualityImage();
        InitRedDot(ShowRedDot);

        // When myClickPopupInfoDialog is set in the inspector, every Init rewires the button to
        // the WindowManager popup.
        if (myClickPopupInfoDialog)
        {
            SetClickPopupInfoDialog();
        }

        return this;
    }

    public virtual ItemIcon Init(ItemData data, bool showRedDot = true)
    {
        myItemData = data;
        return Init(data.Info, showRedDot);
    }

    public virtual void InitQualityImage()
    {
        InitQualityImage(myInfo.Rank);
    }

    public virtual void InitQualityImage(int rank)
    {
        // A missing quality image is tolerated; a rank outside the sprite list yields a null
        // sprite from GetImage.
        if (myQualityImage == null) return;
        myQualityImage.sprite = GlobalQualityImage.Instance.GetImage(rank);
    }

    public virtual void InitRedDot(bool active)
    {
        if (myRedDot != null) myRedDot.SetActive(active);
    }

    public ItemIcon SetBottomText(string str)
    {
        myCountText.text = str;
        return this;
    }

    public ItemIcon SetBottomCount()
    {
        SetBottomCount(myItemData.Count);
        return this;
    }

    public ItemIcon SetBottomCount(int count)
    {
        SetBottomText(count.ToString());
        return this;
    }

    public ItemIcon SetBottomRequireCount(int requireCount)
    {
        SetBottomRequireCount(myItemData.Count, requireCount);
        return this;
    }

    public ItemIcon SetBottomRequireCount(int curCount, int requireCount)
    {
        // Below the requirement the current count is wrapped in red rich text; with the default
        // Red, 3 of 5 becomes "<color=#E90000FF>3</color>/5".
        if (curCount < requireCount)
        {
            SetBottomText($"{GlobalColors.WrapColor(curCount.ToString(), GlobalColors.Instance.Red)}/{requireCount}");
        }
        else
        {
            SetBottomText($"{curCount}/{requireCount}");
        }
        return this;
    }

    public ItemIcon SetBottomSubmitCount(int submitCount)
    {
        // Shows the submitted amount over the owned count taken from myItemData.
        SetBottomText($"{submitCount}/{myItemData.Count}");
        return this;
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Opens the info dialog through WindowManager, while SetClickSwitchToInfoDialog goes through
    /// WindowSwitchManager.
    /// </summary>
    public void SetClickPopupInfoDialog()
    {
        var btn = UIUtils.GetOrAddComponent<Button>(this);
        // Clearing first leaves exactly one handler after the icon is re-initialized or rewired.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            WindowManager.Instance.Popup(WindowName.ITEM_INFO_DIALOG)
                .GetComponent<ItemInfoDialog>()
                .Init(myInfo.ClassId);
        });
    }

    public void SetClickSwitchToInfoDialog()
    {
        var btn = UIUtils.GetOrAddComponent<Button>(this);
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            WindowSwitchManager.Instance.Popup(WindowName.ITEM_INFO_DIALOG)
                .GetComponent<ItemInfoDialog>()
                .Init(myInfo.ClassId);
        });
    }

    public void SetClickListener(System.Action<ItemIcon> handler)
    {
        var btn = UIUtils.GetOrAddComponent<Button>(this);
        btn.onClick.RemoveAllListeners();
        // The handler receives this icon, so one handler can serve many icons.
        btn.onClick.AddListener(() => { handler.Invoke(this); });
    }

    [ContextMenu("设置父节点的缩放")]
    public void SetParentScale()
    {
        // Scales the parent so this icon's rect width matches the parent's rect width; a 200-wide
        // parent and a 100-wide icon give scale 2. The parent must have a RectTransform.
        RectTransform parent = transform.parent.GetComponent<RectTransform>();
        RectTransform rt = GetComponent<RectTransform>();
        parent.localScale = Vector3.one * parent.rect.width / rt.rect.width;
    }
}
