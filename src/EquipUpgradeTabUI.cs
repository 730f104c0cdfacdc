/*
 * A two-tab bar for equipment upgrading: tab 1 is enchant and tab 2 is combine. Clicks go through
 * OnChangeTab, which reports a tab only when it differs from the current one. Apply lets the owner
 * select a tab from code. It moves the matching toggle, with toggle index equal to the tab number
 * minus one.
 */
using UnityEngine;
using TeamManage;

//--------------------------------------------------------------------------
/// <summary> 장비 강화 탭 UI. </summary>
public class EquipUpgradeTabUI : UIBase
{
	/// <summary>
	/// Receives the new tab number, 1 or 2, after a click changes the tab.
	/// </summary>
	public dgOnIndexEvent					onChangeTab				= null;	

    [SerializeField] private UIToggleEx[]                   uiToggleTab = null;
    [SerializeField] private UILabel[]						uiToggleTitle			= null;
	
	/// <summary>
	/// Starts at 1, matching the enchant tab the owner selects on Init.
	/// </summary>
	private	int				currentTab				= 1;
    //-----------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        SetTitleTabText();
    }

    //-----------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }

    //-----------------------------------------------------------------------
    public void Apply(EquipUpgradeSceneUI.UpgradeUI eKind)
    {
		// currentTab is updated before the toggle is set, so a toggle change that reaches
		// OnChangeTab with this tab stops at the same-tab check.
		currentTab = (int)eKind;
		if(uiToggleTab != null)
		{
            // Toggle 0 is enchant and toggle 1 is combine; an already-on toggle is left alone.
            if (uiToggleTab[(int)eKind - 1].value == true)
                return;
           
            uiToggleTab[(int)eKind - 1].value = true;
		}
    }
	
	private void SetTitleTabText()
	{
        // Sets the titles of the first two labels from string table IDs.
        SetTitleLabel(uiToggleTitle[0], 929147);
        SetTitleLabel(uiToggleTitle[1], 929148);
	}
	
	private void SetTitleLabel( UILabel ui, int stringID )
	{
		UIUtil.SetLabel( ui , stringID );
	}
    
    //--------------------------------------------------------------------------------------------------------
    /// <summary> 강화 탭을 클릭합니다 </summary>
    public void OnClickEnchantTab()
    {
        OnChangeTab(1);
    }

    /// <summary> 합성 탭을 클릭합니다 </summary>
    public void OnClickCombineTab()
    {
        OnChangeTab(2);
    }

    private void OnChangeTab( int tab )
    {
        // The sound plays before the checks, so a click on a disabled bar or on the current tab
        // still plays it.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if( enabled == false )
            return;
        // A repeated click on the current tab is not reported.
        if( currentTab == tab )
            return;
       
        currentTab = tab;
 
        if( onChangeTab != null )
            onChangeTab(tab);
    }
}
