/*
 * Shows a banner for special ball announcements. Init subscribes ShowSpecialBall to the
 * "OnSpecialBall" delegate and hides the banner. When the delegate fires, args[0] gives a ball ID
 * that is looked up in the table, and the banner shows the ball's name with a background color
 * chosen by its kind.
 */
using UnityEngine;
using Match;

public class GameHRModeSpecialBallUI : UIBase
{
	[SerializeField] private UISprite sprite_BG;
	[SerializeField] private UILabel label_Text;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public override void Init()
	{
		base.Init();
		gameMgr.gameInterface.AddDelegate("OnSpecialBall", ShowSpecialBall);
		SetActive(false);
	}
	
	public void Apply(int ballID)
	{
		// The banner is shown even when the lookup fails, and in that case it keeps the previous
		// text and color.
		SetActive(true);

		HomerunSpecialBallData specialBall = HomerunSpecialBallTBL.GetData(ballID);
		if (specialBall != null)
		{
			if (label_Text != null)
				UIUtil.SetLabel(label_Text, specialBall.specialBallName);

			// Kinds 1 and 2 share red; any other kind leaves the background color unchanged.
			switch (specialBall.specialBallKind)
			{
			case 1:
			case 2:
				if (sprite_BG != null)
					UIUtil.SetColor(sprite_BG, new UIColor(255, 000, 000));
				break;
			case 3:
				if (sprite_BG != null)
					UIUtil.SetColor(sprite_BG, new UIColor(030, 255, 000));
				break;
			case 4:
				if (sprite_BG != null)
					UIUtil.SetColor(sprite_BG, new UIColor(000, 186, 255));
				break;
			}
		}
	}

	private void ShowSpecialBall(object[] args)
	{
		if (args == null)
		{
			Debug.LogErrorFormat("[ HRMODE :: SPECIAL_BALL ] NOT Parameter !! ");
			return;
		}
		// args[0] has to be a boxed int; any other type fails the unboxing, and an empty array
		// fails the indexing.
		int ballID = (int)args[0];

		Apply(ballID);
	}
}
