/*
 * Wraps one sort header object: a label plus optional up and down arrow sprites found among its
 * children. The constructor sets the label text and hides both arrows. Apply then marks the header
 * active or inactive and shows the arrow for the direction.
 */
using UnityEngine;

public class PlayerListSortType
{
    public UILabel uiName { get; private set; }
    public UISprite uiArrowUp { get; private set; }
    public UISprite uiArrowDown { get; private set; }
    public GameObject gameObject { get; private set; }

    public Transform transform
    {
        get { return (gameObject != null) ? gameObject.transform : null; }
    }

    public PlayerListSortType(GameObject root, string btnName)
    {
        gameObject = root;

        uiName = GameObjectUtil.FindChildInComponent<UILabel>(transform);
        if (uiName != null)
        {
            UIUtil.SetLabel(uiName, btnName, CustomColor.Basic_SubTitle);
        }

        uiArrowUp = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_ArrowUp");
        if (uiArrowUp != null)
        {
            uiArrowUp.gameObject.SetActive(false);
        }

        uiArrowDown = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_ArrowDown");
        if (uiArrowDown != null)
        {
            uiArrowDown.gameObject.SetActive(false);
        }
    }

    public void Apply(bool bActive, bool bLesser = false)
    {     
        SetColor(bActive);
        SetArrowActive(bActive, bLesser);
    }

    /// <summary>
    /// When inactive, only the label color is reset; the arrows keep their color, but
    /// SetArrowActive hides them.
    /// </summary>
    void SetColor(bool bActive)
    {  
        if (bActive)
        {
            if (uiName != null) uiName.color = CustomColor.Color_12;
            if (uiArrowUp != null) uiArrowUp.color = CustomColor.Color_12;
            if (uiArrowDown != null) uiArrowDown.color = CustomColor.Color_12;
        }
        else
        {
            if (uiName != null) uiName.color = CustomColor.Basic_SubTitle;
        }
    }

    /// <summary>
    /// bAsc is fixed at true. An active header shows the up arrow when bLesser is true and the down
    /// arrow when it is false; an inactive header hides both.
    /// </summary>
    void SetArrowActive(bool bActive, bool bLesser)
    {
        bool bAsc = true;

        if (null != uiArrowUp)
        {
            uiArrowUp.gameObject.SetActive(bActive && bAsc == bLesser);
        }

        if (null != uiArrowDown)
        {
            uiArrowDown.gameObject.SetActive(bActive && bAsc != bLesser);
        }
    }
}
