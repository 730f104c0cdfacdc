/*
 * Drives one skill or synergy slot: ApplySkill or ApplySynergy sets the icon, name, tooltip and
 * begin animation from the player's skill caster. Init registers EndEffectBegin on the required
 * EffectAniCheck, which then plays the idle clip matching the kind last applied. Clear drops that
 * registration. Either Apply call runs Init on first use, and isSkill records which kind was
 * applied last.
 */
using UnityEngine;
using Manage;

[RequireComponent(typeof(EffectAniCheck))]
public class MatchSkillInfo : UIBase 
{
	[SerializeField]
	private UISprite sprite_Icon;
	[SerializeField]
	private UILabel label_Name;
	[SerializeField]
	private ToolTip frame_ToolTip;

	[SerializeField]
	private Animation animation;

	private bool isInit;

	private bool isSkill;

	private bool isActiveSkill;

	private bool isSynergy { get {return !isSkill;} }

	public override void Init() 
	{
		// Clearing onEvent first keeps repeated Init calls from registering EndEffectBegin twice.
		var ec = base.GetComponent<EffectAniCheck>();
		if(null != ec)
		{
			ec.onEvent.Clear();
			ec.AddEvent(this, "EndEffectBegin");
		}

		isInit = true;
	}

	public override void Clear()
	{
		var ec = base.GetComponent<EffectAniCheck>();
		if(null != ec)
		{
			ec.onEvent.Clear();
		}

		base.Clear();
	}

	private void EndEffectBegin()
	{
		if(isSkill && !isSynergy)
		{
			animation.Play("Eff_InfoUI_Skill_Icon_Idle");
		}

		if(isSynergy && !isSkill)
		{
			animation.Play("Eff_InfoUI_Synergy_Icon_Idle");
		}
	}
	
	public void ApplySkill(Match.Player player, Match.SkillCasting skillCasting, int _ID, bool bAlpha = false)
	{
		if(!isInit) Init();

		isSkill = true;

		// An _ID of zero or less means no skill: the grade lookup gets 0, the icon falls back to
		// "SKILL" if no grade is found, the name uses string 910113, and the tooltip is hidden.
		var skill = 0 < _ID ? SkillListTBL.GetData(_ID) : null;
		var grade = SkillGradeTBL.GetData(skill != null ? skill.skillGrade : 0);

		if(sprite_Icon != null)
		{
			UIUtil.SetSprite(sprite_Icon, grade != null ? grade.gradeIcon : "SKILL");
		}
		if(label_Name != null)
		{
			UIUtil.SetLabel(label_Name, Manage.Utility.GetString(skill != null && 0 < skill.nameID ? skill.nameID : 910113), ContentsColorTBL.GetColor(skill != null && 0 < skill.nameID ? 9 : 11));
		}
		if(frame_ToolTip != null)
		{
			UIUtil.SetActive(frame_ToolTip.gameObject, 0 < _ID ? true : false);
			frame_ToolTip.SetString(Manage.Utility.GetString(0 < _ID && skill != null ? skill.skillExplainID : 0));
		}

		if(skillCasting != null && skill != null && null != animation)
		{
			this.isActiveSkill = player.skillCaster.GetisSkillActive();
			// The begin clip starts only when the caster reports an active skill and neither begin
			// nor idle is already playing, so repeated refreshes during an active skill don't
			// restart it.
			if(isActiveSkill && !animation.IsPlaying("Eff_InfoUI_Skill_Icon_Begin") && !animation.IsPlaying("Eff_InfoUI_Skill_Icon_Idle"))
			{
				animation.enabled = false;
				animation.enabled = true;

				sprite_Icon.alpha = 1;
				animation.Play("Eff_InfoUI_Skill_Icon_Begin");
			}

			if(!isActiveSkill)
			{ 
				sprite_Icon.alpha = 0.5f;

				if(animation.isPlaying)
				{
					animation.Sample();
					animation.Rewind();
					animation.Stop();
					animation.enabled = false;
				}
			}
		}

		// Unless the caller passes bAlpha true, alpha is forced back to 1 here, undoing the
		// half-alpha dimming above.
		if(!bAlpha) sprite_Icon.alpha = 1;
		if(skill == null) animation.enabled = false;
	}
	
	public void ApplySynergy(Match.Player player, Match.SkillCasting skillCasting, Synergy.IDs _IDs)
	{
		if(!isInit) Init();

		isSkill = false;

		bool isValid = false;
		System.Text.StringBuilder tooltipT = null;
		if (_IDs.isValid)
		{
			// Every listed synergy with a skill row adds a "name ( explanation )" line to the
			// tooltip, but only the first valid entry sets the label, icon color and animation.
			var _combList = _IDs.GetAdjustSynergyList(player.playerID);
			if( _combList != null )
			{
				for(int i = 0; i < _combList.Count; i++)
				{
					if(0 < _IDs[i] && _combList[i] != null)
					{
						var senergySkill = SkillListTBL.GetData(_combList[i].skillUID);
						if(senergySkill != null)
						{
							if(tooltipT == null) tooltipT = new System.Text.StringBuilder();
							
							tooltipT.Append(Manage.Utility.GetString(senergySkill.nameID)).Append(" ( ").Append(Manage.Utility.GetString(senergySkill.skillExplainID)).Append(" )\n");
						}
						
						if(!isValid)
						{
							var str = Manage.Utility.GetString(senergySkill != null ? senergySkill.nameID : 0);
							if(2 <= _combList.Count) str = string.Format("{0} {1}", str, Manage.Utility.GetStringFormat(910125, _combList.Count - 1));
							if(label_Name != null)
							{
								UIUtil.SetLabel(label_Name, 910132, ContentsColorTBL.GetColor(senergySkill != null ? 9 : 11));
							}
							if(sprite_Icon != null)
							{
								UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(senergySkill != null ? 13 : 7));

								if(null != animation)
								{
									int skillIndex = 0;
									// Finds the caster's skill whose unique ID matches this
									// synergy's skillUID; its isActive flag starts or stops the
									// synergy clip in the same way ApplySkill does.
									for(skillIndex = 0; skillIndex < player.skillCaster.skills.Count; skillIndex++)
									{
										if(_combList[i].skillUID == player.skillCaster.skills[skillIndex].skillData.uniqueID)
											break;
									}

									var castigSkill = player.skillCaster.skills[skillIndex];
									this.isActiveSkill = castigSkill.isActive; 
									if(castigSkill.isActive && !animation.IsPlaying("Eff_InfoUI_Synergy_Icon_Begin") && !animation.IsPlaying("Eff_InfoUI_Synergy_Icon_Idle"))
									{
										animation.enabled = false;
										animation.enabled = true;
										animation.Play("Eff_InfoUI_Synergy_Icon_Begin");
									}
									
									if(!isActiveSkill && animation.isPlaying)
									{
										animation.Sample();
										animation.Rewind();
										animation.Stop();
										animation.enabled = false;
									}
								}
							}
							isValid = true;
						}
					}
				}
			}
		}
		if(!isValid)	// 시너지 없음 출력
		{
			if(label_Name != null)
			{
				UIUtil.SetLabel(label_Name, "-", ContentsColorTBL.GetColor(11));
			}
			if(sprite_Icon != null)
			{
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(10));
			}
			animation.enabled = false;
		}
		
		if(frame_ToolTip != null)
		{
			// The tooltip is shown only if at least one synergy had a skill table row.
			UIUtil.SetActive(frame_ToolTip.gameObject, null != tooltipT);
			frame_ToolTip.SetString(null != tooltipT ? tooltipT.ToString() : string.Empty);
			frame_ToolTip.SetStringColor(ContentsColorTBL.GetColor(12));
		}
	}
}
