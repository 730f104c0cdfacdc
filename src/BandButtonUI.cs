/*
 * Wraps a button with an overlay band. While the band is shown, the button is disabled, its text
 * label is hidden and requests to enable it are ignored. The text properties read and write
 * through null checks and return null when a label is missing.
 */
using UnityEngine;

public class BandButtonUI : UIBase
{
#region 시리얼라이즈 멤버 변수

    [SerializeField]
    private UIButtonEx      buttonObject    = null;
    [SerializeField]
    private GameObject      bandObject      = null;
    [SerializeField]
    private UILabel         label_bandText  = null;
    
    #endregion


#region 프로퍼티

    public string buttonText
    {
        get
        {
            return (null != buttonObject && null != buttonObject.textLabel) ?
                buttonObject.textLabel.text : null;
        }
        set
        {
            if (null != buttonObject && null != buttonObject.textLabel)
            {
                buttonObject.textLabel.text = value;
            }
        }
    }

    public string bandText
    {
        get
        {
            return (null != label_bandText) ?
                label_bandText.text : null;
        }
        set
        {
            if (null != label_bandText)
            {
                label_bandText.text = value;
            }
        }
    }
    
#endregion


#region 프로퍼티 - Cache 할 대상
    #endregion


#region UI_EVENT
    #endregion


#region 유니티 이벤트
    #endregion


#region Public - 외부 호출 함수
    /// <summary>
    /// Starts with the band hidden, which also enables the button and shows its text.
    /// </summary>
    public override void Init()
    {
        base.Init();
        SetActiveBand( false );
    }

    #endregion


#region Private - 내부에서만 사용하는 함수
    /// <summary>
    /// Ignored while the band is active so that the band's disabled state wins. It reads bandObject
    /// without a null check, so the band object must be assigned.
    /// </summary>
    public void SetButtonEnabled( bool bEnabled )
    {
        if (bandObject.activeSelf)
        {
            return;
        }

        if (null != buttonObject)
        {
            buttonObject.isEnabled = bEnabled;
        }
    }
        
    /// <summary>
    /// Band and button are set as opposites: showing the band disables the button and hides its
    /// label, and hiding the band re-enables both.
    /// </summary>
    public void SetActiveBand( bool bActive )
    {
        if( null != bandObject )
        {
            UIUtil.SetActive( bandObject, bActive );
        }
        
        if ( null != buttonObject )
        {
            buttonObject.isEnabled = bActive ? false : true;
            UIUtil.SetActive( buttonObject.textLabel, !bActive );
        }
    }

    
#endregion

#region 코루틴
    #endregion
}
