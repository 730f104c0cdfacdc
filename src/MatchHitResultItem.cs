using UnityEngine;
using Match;

/// <summary>
/// 타석 결과 하나 (삼진, 볼넷, 홈런...) : 자기 결과(resultType)와 같은 결과가 오면 보이고, 선수 이름과
/// 기록 문구(몇 호 홈런 등)를 보여 준다.
/// </summary>
public class MatchHitResultItem : UIBase
{
	[SerializeField] private TurnResult resultType = TurnResult.None;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_Record;
	[SerializeField] private UISprite sprite_TeamColor;

	public Player player { get; private set; }
	public int teamID { get; private set; }

	public void Set(Player player, int teamID)
	{
		this.player = player;
		this.teamID = teamID;

		UIUtil.SetLabel(label_Name, (player != null) ? player.playerBase.name : string.Empty);
		if (sprite_TeamColor != null)
		{
			TeamColorData color = TeamColorTBL.GetData(teamID);
			if (color != null)
				sprite_TeamColor.color = color.mainColor;
		}
	}

	/// <summary>
	/// 결과가 이 항목의 결과일 때만 보인다 (Max 는 결과 없음).
	/// </summary>
	public void SetActive(TurnResult res)
	{
		SetActive(res != TurnResult.Max && res == resultType);
	}

	public void SetRecord(string record)
	{
		UIUtil.SetActive(label_Record, !string.IsNullOrEmpty(record));
		UIUtil.SetLabel(label_Record, record);
	}
}
