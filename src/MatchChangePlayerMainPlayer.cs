/*
 * Shows one lineup row in the substitution list: the player's card, year and name, real overall, a
 * selection highlight, a position warning and a change button. Apply stores the PlayerChangeData
 * and turns the highlight and button off; the owning list turns them on afterwards. The row
 * reports clicks back through the onSelect and onChange delegates.
 */
using UnityEngine;

using Match;

public class MatchChangePlayerMainPlayer : UIBase
{
	[SerializeField] Unit.PlayerBaseUI unit_PlayerBase;
	[SerializeField] UISprite sprite_SelectBG;
	[SerializeField] UISprite sprite_Warning;
	[SerializeField] UIButton button_Change;
	[SerializeField] Unit.StringUIs unit_Strings;
	[SerializeField] UILabel label_RealOverall;

	[SerializeField] UILabel label_YearName;

	public System.Action<PlayerChangeData> onSelect
	{
		get;
		set;
	}

	public System.Action onChange
	{
		get;
		set;
	}

	public PlayerChangeData player
	{
		get;
		private set;
	}

	public override void Clear()
	{
		player = null;
		base.Clear();
	}

    //---------------------------------------------------------------------
    // Apply
    //---------------------------------------------------------------------

    public void Apply(PlayerChangeData player)
    {
        // Missing data hides the row and leaves the previously stored player in place.
        if (player == null || player.player == null)
        {
            SetActive(false);
            return;
        }

        this.player = player;

        SetActive(true);
        SetPlayer(player.player);
        SetSelect(false);
        SetChangable(false);
        // Pitchers never show the position warning. Batters are checked against batter_pos from
        // the change data's own lineup entry, which SetPosWarning reads through the player stored
        // above.
        if (player.player.lineupData.IsPitcherPosition())
        {
            SetPosWarning(false);
        }
        else
        {
            SetPosWarning(player.lineupData.batter_pos);
        }

		UIUtil.SetLabel(label_RealOverall, player.player.realOverall.ToString());
		Unit.StringUIs.SetLabel(unit_Strings, 0, 910049);
	}

	public void SetPlayer(Match.Player _player)
	{
		if (_player != null && unit_PlayerBase != null)
			unit_PlayerBase.Apply(_player.playerBase);

		UIUtil.SetLabel(label_YearName, Card.Utility.GetYearText(_player.playerBase.playerData) + " " + _player.playerBase.name);
	}

	public void SetPosWarning(bool bWarning)
	{
		if (sprite_Warning != null)
		{
			UIUtil.SetActive(sprite_Warning, bWarning);
		}
	}

	/// <summary>
	/// Clears the warning first, then shows it only when the stored player's stat for that position
	/// is zero or below. For example, a stat of 0 shows it and 40 hides it, and PlayerPosition.None
	/// leaves it off.
	/// </summary>
	public void SetPosWarning(PlayerPosition position)
	{
		SetPosWarning(false);

        if (player != null && position != PlayerPosition.None)
        {
            int point = player.player.playerBase.GetPositionStat(position);
            SetPosWarning(0 < point ? false : true);
        }
    }

	public void SetSelect(bool bSelect)
	{
		SetSelect(bSelect, CustomColor.Color_07);
	}

	public void SetSelect(bool bSelect, Color color)
	{
		if (sprite_SelectBG != null)
		{
			UIUtil.SetActive(sprite_SelectBG, bSelect);
			UIUtil.SetColor(sprite_SelectBG, color);
		}
	}

	public void SetSelectColor(Color color)
	{
		if (sprite_SelectBG != null)
		{
		}
	}

	public void SetChangable(bool bAble)
	{
		if (button_Change != null)
		{
			UIUtil.SetActive(button_Change, bAble);
		}
	}

	//=====================================================================
	// Callback
	//=====================================================================

	public void OnSelect()
	{
		// Passes the row's stored PlayerChangeData, which is null after Clear.
		if (onSelect != null)
			onSelect(player);
	}

    public void OnChange()
    {
        if (onChange != null)
            onChange();
    }
}
