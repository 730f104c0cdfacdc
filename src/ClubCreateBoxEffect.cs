/*
 * Drives a staged reveal of the club-creation result. Apply tints the emblem background colour,
 * sets the icon, and looks up six child objects by name in the frame box and in the result panel.
 * Step1 then hides all six, Step2 shows the frame background, and Step3 shows the rest. Apply must
 * run before the steps, because the steps act on the objects it looked up.
 */
using UnityEngine;

public class ClubCreateBoxEffect : UIBase
{
	[SerializeField]
	UISprite    sprite_EmblemColor;
	[SerializeField]
	UITexture   texture_EmblemMark;

	GameObject  baseFrameBG;
	GameObject  baseFrameTitle;
	GameObject  baseFrameButton;
	GameObject  resultTitle;
	GameObject  resultText;
	GameObject  resultCard;

	ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Apply(Club.Emblem emblem, ClubBoxBaseFrameUI uiBox, ClubCreateBoxResultUI uiResult)
	{
		if (sprite_EmblemColor != null)
			UIUtil.SetColor(sprite_EmblemColor, Club.Utility.GetEmblemBGColor(emblem.designColorID));

		if (texture_EmblemMark != null)
			UIUtil.SetTexture(texture_EmblemMark, Club.Utility.GetEmblemIcon(emblem.iconID));

		// These names must match the child object names in the frame and result prefabs, or the
		// steps have nothing to toggle.
		baseFrameBG         = GameObjectUtil.FindChildByName(uiBox.gameObject, "BGGroup");
		baseFrameTitle      = GameObjectUtil.FindChildByName(uiBox.gameObject, "TitleGroup");
		baseFrameButton     = GameObjectUtil.FindChildByName(uiBox.gameObject, "ButtonGroup");
		resultTitle         = GameObjectUtil.FindChildByName(uiResult.gameObject, "Label_Title");
		resultText          = GameObjectUtil.FindChildByName(uiResult.gameObject, "Label_Text");
		resultCard          = GameObjectUtil.FindChildByName(uiResult.gameObject, "Root_ClubCard");
	}

	public void Step1()
	{
		UIUtil.SetActive(baseFrameBG, false);
		UIUtil.SetActive(baseFrameTitle, false);
		UIUtil.SetActive(baseFrameButton, false);
		UIUtil.SetActive(resultTitle, false);
		UIUtil.SetActive(resultText, false);
		UIUtil.SetActive(resultCard, false);
	}

	public void Step2()
	{
		UIUtil.SetActive(baseFrameBG, true);
	}

	public void Step3()
	{
		UIUtil.SetActive(baseFrameTitle, true);
		UIUtil.SetActive(baseFrameButton, true);
		UIUtil.SetActive(resultTitle, true);
		UIUtil.SetActive(resultText, true);
		UIUtil.SetActive(resultCard, true);
	}
}
