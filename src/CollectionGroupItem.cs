/*
 * Shows one team group of collections as a selectable tab. Apply fills the header from the first
 * collection's group and turns on a notice when any collection is waiting for its reward. OnClick
 * hands the stored list back to the owner's callback. Select highlights or dims the tab by
 * checking whether that list is the chosen one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionGroupItem : UIDragScrollView
{
	[SerializeField]
	private UILabel label_name;
	[SerializeField]
	private UITexture texture_logo;
	[SerializeField]
	private UISprite[] sprite_teamcolor;
	[SerializeField]
	private GameObject select;
	[SerializeField]
	private GameObject notice;
	[SerializeField]
	private GameObject alpha;
	/// <summary>
	/// Invoked from OnClick with collectionlist; both are set only in Apply, so Apply must run
	/// before the tab can be clicked.
	/// </summary>
	private System.Action<List<CollectionData>> clickAction;
	private List<CollectionData> collectionlist;

	public void Apply(List<CollectionData> _collectionlist, System.Action<List<CollectionData>> _clickAction)
	{
		clickAction = _clickAction;
		collectionlist = _collectionlist;


		// Expects a non-empty list; only the first collection's Group is read, both for the team
		// list lookup and for TeamGroupTBL.
		TeamListData teamlistdata = Manage.Utility.GetTeamListData(Manage.Utility.GetTeamIDFromTeamNO(_collectionlist[0].GetBasicInfo().Group));
		TeamGroupData teamgroupdata = TeamGroupTBL.GetData(_collectionlist[0].GetBasicInfo().Group);
		if (teamlistdata == null) {
			// Groups without a team list entry fall into two cases: group 31 gets the AL emblem
			// with its own label and color, and any other group gets the emblem picked by the
			// Config flags.
			if (_collectionlist[0].GetBasicInfo().Group == 31)//알스타팀
			{
				sprite_teamcolor[0].color = new Color(0.8f, 0, 0);
				sprite_teamcolor[1].color = new Color(0.8f, 0, 0);
				UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("AL_256x256"), false);
				UIUtil.SetLabel(label_name, 953007);//올스타팀
			}
			else
			{
				sprite_teamcolor[0].color = new Color(0, 0, 0.53333336f);
				sprite_teamcolor[1].color = new Color(0, 0, 0.53333336f);
				
				if(Config.isSYVIZO) 		UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("SYVIZO_256x256"), false);
                else if (Config.isCPBL)	UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("CPBL_256x256_PrimaryMarks"), false);
                else					UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("NL_256x256"), false);
				UIUtil.SetLabel(label_name, 953008);//리그올스타팀
			}
		}
		else {
			UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture(teamlistdata.teamLogo_Temp02), false);
			UIUtil.SetLabel(label_name, Manage.Utility.GetString(teamgroupdata.teamNameFullNo));

			// Both color sprites take the team's main color from TeamColorTBL.
			TeamColorData teamcolordata = TeamColorTBL.GetData(teamgroupdata.teamMainColorId);
			sprite_teamcolor[0].color = teamcolordata.color;
			sprite_teamcolor[1].color = teamcolordata.color;
		}



		// Stops at the first NeedReward entry and leaves the notice on; the notice is hidden only
		// when no entry matches.
		for (int i = 0; i < collectionlist.Count; ++i)
		{
			if (collectionlist[i].State == CollectionSeriesData.State.NeedReward)
			{
				notice.SetActive(true);
				return;
			}
		}
		notice.SetActive(false);
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	void OnClick()
	{
		clickAction(collectionlist);
	}

	public void Select(List<CollectionData> _collectionlist)
	{
		// This is a reference comparison, so the tab counts as selected only when it is given the
		// same List instance that was passed to its Apply. Unselected tabs drop to 0.4 alpha.
		select.SetActive(collectionlist == _collectionlist ? true : false);
		alpha.GetComponent<UIWidget>().alpha = collectionlist == _collectionlist ? 1 : 0.4f;
	}
}
