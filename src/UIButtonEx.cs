/*
 * Extends NGUI's button so that, besides the base target, a text label and an extra sprite also
 * change look with the button state. The label's and sprite's normal look is captured from the
 * live objects in OnInit and Backup, and SetState then applies the hover, pressed, disabled or
 * normal set, tweening colours over the button's duration. Backup runs at the start of every
 * SetState, so the normal values are recorded before any state style overwrites them.
 */
using UnityEngine;

//
// 버튼 확장
// - 이미지와 텍스트 셋팅을 사용하기 위해서 추가로 클래스 제작
//
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/ButtonEx")]
public class UIButtonEx : UIButton
{
    #region Variable
    /// <summary>
    /// The setter skips a missing label, but the getter reads textLabel directly.
    /// </summary>
    public string text { get { return textLabel.text; } set { if (textLabel != null) textLabel.text = value; } }
    /// <summary>
    /// Reads fall back to white when no label is assigned.
    /// </summary>
    public Color textColor { get { return textLabel != null ? textLabel.color : Color.white; } set { if (textLabel!=null) textLabel.color = value; } }

    [HideInInspector]
    public UILabel textLabel;

    [HideInInspector]
    public UISprite subSprite;

    [HideInInspector]
    public UISprite spriteEx;

    public UILabel.Effect hoverEffectStyle;
    public UILabel.Effect pressedEffectStyle;
    public UILabel.Effect disabledEffectStyle;

    /// <summary>
    /// Filled from the label by OnInit or Backup and restored for the Normal state; not exposed
    /// like the other effect styles.
    /// </summary>
    protected UILabel.Effect normalEffectStyle;

    /// <summary>
    /// These flags make Backup capture the normal look only once per assigned object, so later
    /// state changes do not overwrite it with a hover or pressed look.
    /// </summary>
    private bool isTextBackup;
    private bool isSpriteBackup;

    /// <summary>
    /// Sprite names for spriteEx per state; a null hover, pressed or disabled name falls back to
    /// normalSpriteEx.
    /// </summary>
    [HideInInspector]
    public string normalSpriteEx;
    [HideInInspector]
    public string hoverSpriteEx;
    [HideInInspector]
    public string pressedSpriteEx;
    [HideInInspector]
    public string disabledSpriteEx;

    // Mouse hovered over -- color of the button and the label
    public Color hoverTextColor = new Color(0.88235295f, 0.78431374f, 0.5882353f, 1f);
    /// <summary>
    /// When false, hovering turns the label's gradient off instead of using the top and bottom
    /// colours below.
    /// </summary>
    public bool isHoverGradient = true;
    public Color hoverGradientTop = Color.white;
    public Color hoverGradientBot = new Color(0.7f, 0.7f, 0.7f); // Slightly darker
    public Color hoverEffectColor = Color.black;
    public Vector2 hoverEffectDistance = Vector2.one;

    // Mouse is down -- color of the button and the label
    public Color pressedTextColor = new Color(0.7176471f, 0.6392157f, 0.48235294f, 1f);
    public bool isPressedGradient = true;
    public Color pressedGradientTop = Color.white;
    public Color pressedGradientBot = new Color(0.7f, 0.7f, 0.7f); // Slightly darker
    public Color pressedEffectColor = Color.black;
    public Vector2 pressedEffectDistance = Vector2.one;
    

    /// <summary>
    /// Tint targets for spriteEx per state; NormalSpriteColor is overwritten by Backup from the
    /// sprite's colour.
    /// </summary>
    [HideInInspector]
    public Color NormalSpriteColor = Color.white;
    [HideInInspector]
    public Color HoverSpriteColor = Color.white;
    [HideInInspector]
    public Color PressedSpriteColor = Color.white;
    [HideInInspector]
    public Color DisableSpriteColor = Color.white;

    // Disabled -- color of the button and the label
    public Color disabledTextColor = Color.grey;
    public bool isDisabledGradient = true;
    public Color disabledGradientTop = Color.white;
    public Color disabledGradientBot = new Color(0.7f, 0.7f, 0.7f); // Slightly darker
    public Color disabledEffectColor = Color.black;
    public Vector2 disabledEffectDistance = Vector2.one;

    /// <summary>
    /// Defaults only; OnInit and Backup replace these with the label's actual values when a label
    /// exists.
    /// </summary>
    protected Color normalTextColor = new Color(0.88235295f, 0.78431374f, 0.5882353f, 1f);
    protected bool isNormalGradient = true;
    protected Color normalGradientTop = Color.white;
    protected Color normalGradientBot = new Color(0.7f, 0.7f, 0.7f); // Slightly darker
    protected Color normalEffectColor = Color.black;
    protected Vector2 normalEffectDistance = Vector2.one;
    #endregion 

    #region Inherit function
    /// <summary>
    /// Captures the label's current look and the sprite's name as the normal state; the sprite
    /// colour is captured only in Backup.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        if(null != textLabel)
        {
            normalTextColor = textLabel.color;
            isNormalGradient = textLabel.applyGradient;
            normalGradientTop = textLabel.gradientTop;
            normalGradientBot = textLabel.gradientBottom;
            normalEffectStyle = textLabel.effectStyle;
            normalEffectColor = textLabel.effectColor;
            normalEffectDistance = textLabel.effectDistance;
        }

        if(null != spriteEx)
        {
            normalSpriteEx = spriteEx.spriteName;
        }
    }

    /// <summary>
    /// Records the normal look of the label and sprite the first time each is present.
    /// </summary>
    public void Backup()
    {
        if (isTextBackup == false)
        {
            if (null != textLabel)
            {
                normalTextColor = textLabel.color;
                isNormalGradient = textLabel.applyGradient;
                normalGradientTop = textLabel.gradientTop;
                normalGradientBot = textLabel.gradientBottom;
                normalEffectStyle = textLabel.effectStyle;
                normalEffectColor = textLabel.effectColor;
                normalEffectDistance = textLabel.effectDistance;
                isTextBackup = true;
            }
        }
        else
        {
            // If the label was removed, the flag is cleared so a label assigned later is captured
            // on the next call.
            if(textLabel == null)
            {
                isTextBackup = false;
            }
        }

        if (isSpriteBackup == false)
        {
            if (null != spriteEx)
            {
                normalSpriteEx = spriteEx.spriteName;
                NormalSpriteColor = spriteEx.color;
                isSpriteBackup = true;
            }
        }
        else
        {
            if (spriteEx == null)
            {
                isSpriteBackup = false;
            }
        }
    }

    //
    // 버튼의 상태 변화시 접담 오브젝트 두개에대한 상태변화 처리
    //
    public override void SetState(State state, bool immediate)
    {
        // Must run before base.SetState and before the switch below, otherwise the first capture
        // could record a look this method just applied.
        Backup();
        base.SetState(state, immediate);

        if (null != textLabel)
        {
            TweenColor tc = null;
            // mState is read after base.SetState, so the switch uses the state the base class
            // settled on.
            switch (mState)
            {
                case State.Hover:
                    {
                        tc = TweenColor.Begin(textLabel.gameObject, duration, hoverTextColor);
                        textLabel.applyGradient = isHoverGradient;
                        textLabel.gradientTop = hoverGradientTop;
                        textLabel.gradientBottom = hoverGradientBot;
                        textLabel.effectStyle = hoverEffectStyle;
                        textLabel.effectColor = hoverEffectColor;
                        textLabel.effectDistance = hoverEffectDistance;
                    }
                    break;

                case State.Pressed:
                    {
                        tc = TweenColor.Begin(textLabel.gameObject, duration, pressedTextColor);
                        textLabel.applyGradient = isPressedGradient;
                        textLabel.gradientTop = pressedGradientTop;
                        textLabel.gradientBottom = pressedGradientBot;
                        textLabel.effectStyle = pressedEffectStyle;
                        textLabel.effectColor = pressedEffectColor;
                        textLabel.effectDistance = pressedEffectDistance;
                    }
                    break;

                case State.Disabled:
                    {
                        tc = TweenColor.Begin(textLabel.gameObject, duration, disabledTextColor);
                        textLabel.applyGradient = isDisabledGradient;
                        textLabel.gradientTop = disabledGradientTop;
                        textLabel.gradientBottom = disabledGradientBot;
                        textLabel.effectStyle = disabledEffectStyle;
                        textLabel.effectColor = disabledEffectColor;
                        textLabel.effectDistance = disabledEffectDistance;
                    }
                    break;

                default:
                    {
                        // Any state other than Hover, Pressed or Disabled restores the captured
                        // normal look.
                        tc = TweenColor.Begin(textLabel.gameObject, duration, normalTextColor);
                        textLabel.applyGradient = isNormalGradient;
                        textLabel.gradientTop = normalGradientTop;
                        textLabel.gradientBottom = normalGradientBot;
                        textLabel.effectStyle = normalEffectStyle;
                        textLabel.effectColor = normalEffectColor;
                        textLabel.effectDistance = normalEffectDistance;
                    }
                    break;
            }

            // TweenColor.Begin still starts a tween; for an immediate change it is jumped to its
            // end colour and disabled so the colour appears at once.
            if (immediate && tc != null)
            {
                tc.value = tc.to;
                tc.enabled = false;
            }
        }

        if (null != spriteEx)
        {
            TweenColor tc = null;
            switch (mState)
            {
                case State.Hover:
                    {
                        tc = TweenColor.Begin(spriteEx.gameObject, duration, HoverSpriteColor);
                        // Only null falls back to the normal name; any other string, including an
                        // empty one, is assigned as is.
                        spriteEx.spriteName = hoverSpriteEx != null ? hoverSpriteEx : normalSpriteEx;
                    }
                    break;

                case State.Pressed:
                    {
                        tc = TweenColor.Begin(spriteEx.gameObject, duration, PressedSpriteColor);
                        spriteEx.spriteName = pressedSpriteEx != null ? pressedSpriteEx : normalSpriteEx;
                    }
                    break;

                case State.Disabled:
                    {
                        tc = TweenColor.Begin(spriteEx.gameObject, duration, DisableSpriteColor);
                        spriteEx.spriteName = disabledSpriteEx != null ? disabledSpriteEx : normalSpriteEx;
                    }
                    break;

                default:
                    {
                        tc = TweenColor.Begin(spriteEx.gameObject, duration, NormalSpriteColor);
                        // The normal state always uses the captured name, with no fallback.
                        spriteEx.spriteName = normalSpriteEx;
                    }
                    break;
            }

            if (immediate && tc != null)
            {
                tc.value = tc.to;
                tc.enabled = false;
            }

            // Resizes the extra sprite to its new sprite's native pixel size when the button is
            // set to snap.
            if (pixelSnap)
            {
                spriteEx.MakePixelPerfect();
            }
        }
    }
    #endregion 

    #region Externe function
    /// <summary>
    /// Shows or hides the button's whole GameObject.
    /// </summary>
    public void SetActive(bool value)
    {
        if (null != this.gameObject)
        {
            this.gameObject.SetActive(value);
        }
    }

    //
    // 스프라이트(이미지) 이름을 교체한다.
    //
    public void ChangeSprite(string spritename)
    {
        // Sets the base button's four state sprite names to one value, so its main sprite no
        // longer changes with state; spriteEx's names are left unchanged.
        this.normalSprite = spritename;
        this.hoverSprite = spritename;
        this.pressedSprite = spritename;
        this.disabledSprite = spritename;
    }
    #endregion 
}
