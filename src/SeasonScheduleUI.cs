/*
 * Shows the user team's schedule ten rounds at a time as a row of slot items, in either pennant
 * race or post-season mode. On its first call, SeasonScheduleUI.Apply creates ten
 * SeasonScheduleItemUI slots from a pool, then picks the mode from the season manager's
 * seriesType. Post-season mode shows the user's current series, while pennant race mode adds
 * paging, rank, record and a progress bar. Refresh fills each slot through
 * SeasonScheduleItemUI.Apply or Hide. A slot click reports its round number back, and
 * OnOpenMatchTeamBox gathers that round's matches and opens MatchTeamBoxUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonScheduleItemUI : UIDragScrollView
{
	[SerializeField] private UILabel label_count;   // 몇번째 경기?
	[SerializeField] private UILabel label_score;   // 몇 : 몇
	[SerializeField] private UISprite sprite_Bg;
	[SerializeField] private UISprite sprite_logo;
	[SerializeField] private UILabel label_away;
	[SerializeField] private UILabel label_empty;  // 결과를 표시할 필요가 없는 아이템 일때
	[SerializeField] private GameObject playGroup;  // 표시할 데이터가 있을 때 켤 것들...!

	public enum Type
	{
		win = 0,//초록
		lose,//빨강
		draw,
		play,
		wait,
        breaktime,
	}

	public System.Action<int> onclick;

	/// <summary>
	/// Round reported by OnClick; Hide sets it to 0, so an emptied slot reports round 0.
	/// </summary>
	private int roundNumber = 0;

	public void Hide() // 해당 슬롯을 빈 슬롯처럼 숨기고 싶을 때
	{
		playGroup.SetActive(false);
		label_empty.gameObject.SetActive(true);
		sprite_Bg.color = CustomColor.Color_05;//회색
		roundNumber = 0;
	}

	public void Apply(Season.MatchInfo matchinfo, int userteamID, bool bPlay, bool bBreak = false)
	{
		roundNumber = matchinfo.roundNumber;

		label_empty.gameObject.SetActive(false);
		playGroup.SetActive(true);

        // Starting type is play for the current round and wait otherwise; a finished match or a
        // break replaces it below.
        SeasonScheduleItemUI.Type Scheduletype = (bPlay == true ? Type.play : Type.wait);
        if(bBreak == true) {
            Scheduletype = SeasonScheduleItemUI.Type.breaktime;
			UIUtil.SetActive(sprite_logo, false);
			UIUtil.SetActive(label_away.gameObject, false);
		}
		else {
			UIUtil.SetActive(sprite_logo, true);
			if(matchinfo.isMatchEnd == true) {
                // Result is judged from the user's side, and any user id other than the home team
                // id counts as away: home 2, away 5 with the user away is a win.
                if(userteamID == matchinfo.homeTeamID) {
                    // HomeTeam
					if(matchinfo.homeTeamScore > matchinfo.awayTeamScore)
						Scheduletype = SeasonScheduleItemUI.Type.win;
					else if(matchinfo.homeTeamScore < matchinfo.awayTeamScore)
						Scheduletype = SeasonScheduleItemUI.Type.lose;
					else
						Scheduletype = SeasonScheduleItemUI.Type.draw;
				}
                else
                {
                    // AwayTeam
					if(matchinfo.homeTeamScore < matchinfo.awayTeamScore)
						Scheduletype = SeasonScheduleItemUI.Type.win;
					else if(matchinfo.homeTeamScore > matchinfo.awayTeamScore)
						Scheduletype = SeasonScheduleItemUI.Type.lose;
					else
						Scheduletype = SeasonScheduleItemUI.Type.draw;
				}
			}

			// Logo shows the opponent; the away label is shown only when the user is the away
			// team.
			if(userteamID == matchinfo.homeTeamID){
				TeamListData teaminfo = TeamListTBL.GetData( matchinfo.awayTeamID );
				UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_logo), teaminfo.teamSymbol, false);
				UIUtil.SetActive(label_away, false);
			}
			else{
				TeamListData teaminfo = TeamListTBL.GetData( matchinfo.homeTeamID );
				UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_logo), teaminfo.teamSymbol, false);
				UIUtil.SetActive(label_away, true);
			}
		}

		switch(Scheduletype)
		{
		case Type.win:
            sprite_Bg.color = new Color(80.0f / 255.0f, 140.0f / 255.0f, 179.0f / 255.0f);
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_06);
			// Score text always puts the away score first and the home score second, whichever
			// side the user is on.
			UIUtil.SetLabel(label_score, matchinfo.awayTeamScore.ToString() + " : " + matchinfo.homeTeamScore.ToString(), CustomColor.Color_06);
			break;
		case Type.lose:
            sprite_Bg.color = new Color(214.0f / 255.0f, 84.0f / 255.0f, 84.0f / 255.0f);
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_06);
			UIUtil.SetLabel(label_score, matchinfo.awayTeamScore.ToString() + " : " + matchinfo.homeTeamScore.ToString(), CustomColor.Color_06);
			break;
		case Type.draw:
			sprite_Bg.color = CustomColor.Color_03;//회색
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			UIUtil.SetLabel(label_score, matchinfo.awayTeamScore.ToString() + " : " + matchinfo.homeTeamScore.ToString(), CustomColor.Color_08);
			break;
		case Type.play:
			sprite_Bg.color = CustomColor.Color_07;//사이버 옐로우
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			UIUtil.SetLabel(label_score, 911620, CustomColor.Color_08);
			break;
		case Type.wait:
			sprite_Bg.color = CustomColor.Color_05;//회색
			UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
			UIUtil.SetLabel(label_score, "-", CustomColor.Color_08);
			break;
        case Type.breaktime:
            // A break row is highlighted like the current round when bPlay is set, and grey like a
            // waiting round otherwise.
            sprite_Bg.color = (bPlay == true) ? CustomColor.Color_07 : CustomColor.Color_05;//사이버 옐로우
            UIUtil.SetLabel(label_count, Season.App.Utility.GetSeasonRoundName(matchinfo.roundNumber), CustomColor.Color_10);
            UIUtil.SetLabel(label_score, 911064, CustomColor.Color_08);
            break;
        }
	}

	/// <summary>
	/// Reports the stored round to onclick if a listener is set.
	/// </summary>
	public void OnClick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onclick != null)
           onclick(roundNumber);
	}
}

public class SeasonScheduleUI : MonoBehaviour
{
	[SerializeField] private GameObject PennantGroup;
	[SerializeField] private GameObject PostSeasonGroup;
	[SerializeField] private GameObject DrawGroup;
	[SerializeField] private UILabel[] label;
	[SerializeField] private UILabel label_title;
	[SerializeField] private UILabel label_rank; // 우리 팀 순위
	[SerializeField] private UILabel label_record; // 우리 팀 전적
	[SerializeField] private UILabel label_Currentseries; // 현재 시리즈
	[SerializeField] private UIScrollView Scroll;
	[SerializeField] private UIGrid Grid;
	[SerializeField] private GameObjectPool pool;
	[SerializeField] private CommonPageUI pageUI;

	// 포스트시즌 전용
	[SerializeField] private UISprite sprite_PostSeasonEmblem;

	// 진행바
	[SerializeField] private UILabel[] label_match;
	[SerializeField] private UISlider slider_match;

	// 홈런더비
	[SerializeField] private UILabel HrDerby;
	
	
	/// <summary>
	/// Filled once with ten slots; every loop in Refresh indexes slots 0 to 9, so the slot count
	/// and those loops must change together.
	/// </summary>
	private List<SeasonScheduleItemUI> Itemlist = new List<SeasonScheduleItemUI>();
	
	void Awake()
	{
		UIUtil.SetLabel(label[0], 911617);
		UIUtil.SetLabel(label[1], 911618);
		UIUtil.SetLabel(label[2], 911619);
		UIUtil.SetLabel(label[3], 911638);

		UIUtil.SetLabel(HrDerby, 911623);

		// Draw column is shown only when Config.isCYVERA is false, matching the record format
		// without draws chosen in Apply for that case.
		UIUtil.SetActive(DrawGroup, (Config.isCYVERA == false ? true : false));
	}

	void Start()
	{
	}
	
	public void Apply()
	{
		// 일단 Pool 량만큼 슬롯을 생성하고 그리깅을 해놓자
		if(Itemlist.Count == 0)
		{
			// Only on the first Apply: ten slots are taken from the pool and bound to
			// OnOpenMatchTeamBox, and the grid and scroll view are laid out once.
			for(int i = 0; i < 10; ++i)
			{
				GameObject obj = pool.AddChild(Grid.gameObject);
				Itemlist.Add(obj.GetComponent<SeasonScheduleItemUI>());
				Itemlist[i].onclick = OnOpenMatchTeamBox;
			}
			Grid.Reposition();
			Scroll.ResetPosition();
		}

		// Series values from SeriesResult upward mean post-season; Refresh then receives the
		// series type as an int, not a round number.
		if(Singleton<SeasonManager>.Inst.seriesType >= SeasonSeries.SeriesResult)
		{
			UIUtil.SetLabel(label_title, 911616);
			ApplySeriesState(Singleton<SeasonManager>.Inst.seriesType);
			Refresh((int)Singleton<SeasonManager>.Inst.seriesType);
			PennantGroup.SetActive(false);
			PostSeasonGroup.SetActive(true);
			return;
		}

		Season.Team userteam = Singleton<SeasonManager>.Inst.userTeam;
		UIUtil.SetLabel(label_title, 911622);
		UIUtil.SetLabel(label_rank, Manage.Utility.GetStringFormat(911014, userteam.ranking));
		if(Config.isCYVERA == true){
			UIUtil.SetLabel(label_record, Manage.Utility.GetStringFormat(911015, userteam.rankInfo.winCount, userteam.rankInfo.loseCount));
		}else{
			UIUtil.SetLabel(label_record, Manage.Utility.GetStringFormat(911206, userteam.rankInfo.winCount, userteam.rankInfo.loseCount, userteam.rankInfo.drawCount));
		}

		// Ten rounds per page, counted from page 1: with 144 rounds MaxPage is 143/10+1 = 15, and
		// at round 25 CurrPage is 24/10+1 = 3.
		int MaxPage = ((Singleton<SeasonManager>.Inst.pennantRace.maxRoundNumber-1)/10) + 1;
		int CurrPage = ((Singleton<SeasonManager>.Inst.roundNumber - 1) / 10) + 1;

		pageUI.Init(1, MaxPage, OnPageAction);
		pageUI.SetPage(CurrPage);
		// OnPageAction is called directly to fill the slots for the current page; it also plays
		// the menu sound.
		OnPageAction(CurrPage);

		ApplySeriesState(
			0,
			Singleton<SeasonManager>.Inst.pennantRace.maxRoundNumber
			,Singleton<SeasonManager>.Inst.pennantRace.roundNumber
            , Singleton<SeasonManager>.Inst.pennantRace.bHomerunDerby
		);
		PennantGroup.SetActive(true);
		PostSeasonGroup.SetActive(false);
	}

	/// <summary>
	/// value is the first round of the page in pennant mode and a SeasonSeries value in post-season
	/// mode.
	/// </summary>
	void Refresh(int value)
	{
		if(Singleton<SeasonManager>.Inst.seriesType >= SeasonSeries.SeriesResult)
		{
			// 포스트시즌!
			Season.PostSeasonSchedule schedule = Singleton<SeasonManager>.Inst.postSeason.FindScheduleByUserMatch((SeasonSeries)value);
			if(schedule == null)
			{
				for(int i = 0; i < 10; ++i)
				{
					Itemlist[i].Hide();
				}
				return;
			}
			for(int i = 0; i < 10; ++i)
			{
				if(i >= schedule.matchSchedule.matchInfos.Count)
				{
					Itemlist[i].Hide();
				}
				else
				{
					// Slot i stands for round i+1 of the series; the current round is marked as
					// playing unless the series is ending.
					if(schedule.isSeriesEnding == true && (Singleton<SeasonManager>.Inst.roundNumber-1) == i)
						Itemlist[i].Apply(schedule.matchSchedule.matchInfos[i], Singleton<SeasonManager>.Inst.userTeamID, false);
					else
						Itemlist[i].Apply(schedule.matchSchedule.matchInfos[i], Singleton<SeasonManager>.Inst.userTeamID, ((Singleton<SeasonManager>.Inst.roundNumber-1) == i ? true : false));
				}
			}
			return;
		}
        
        List<Season.MatchInfo> matchinfoList = new List<Season.MatchInfo>();
		// Slot i shows round value+i, e.g. page 3 gives rounds 21 to 30.
		for(int i = 0; i < 10; ++i)
		{
            matchinfoList.Clear();
			
			// Every slot is hidden first; a round with a user match is then shown, and a round
			// without one becomes a break row unless it lies past maxRoundNumber.
			Itemlist[i].Hide();
			Singleton<SeasonManager>.Inst.pennantRace.matchSchedule.GatherRoundMatches(value + i, ref matchinfoList);
            
			bool bbreak = true;
			int roundnum = 0;
			for(int j = 0; j < matchinfoList.Count; ++j)
			{
				roundnum = matchinfoList[j].roundNumber;
				if(matchinfoList[j].isUserMatch == true)
				{
					bbreak = false;
					Itemlist[i].Apply(matchinfoList[j], Singleton<SeasonManager>.Inst.userTeamID,
					                  Singleton<SeasonManager>.Inst.roundNumber == value+i ? true : false);
					break;
				}
			}
			
			if(value + i > Singleton<SeasonManager>.Inst.pennantRace.maxRoundNumber)
			{
				// 마지막 라운드 넘은 경우
				continue; // Hide 시킨 상태로 넘기자
			}
			
			// Break row takes the round number of the last gathered match, or 0 when the round had
			// no matches.
			if(bbreak == true)
			{
				// 브레이크
				Itemlist[i].Apply(new Season.MatchInfo(roundnum,0,0,0,false,0,0,0), Singleton<SeasonManager>.Inst.userTeamID,
				                  Singleton<SeasonManager>.Inst.roundNumber == value+i ? true : false, true);
			}
		}
	}

	void OnPageAction(int value)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// Page to first round: page 3 gives (3-1)*10+1 = 21, shown as 21-30.
		value = (value - 1) * 10 + 1;
		UIUtil.SetLabel(label_Currentseries, Manage.Utility.GetStringFormat(911621, value.ToString() + "-" + (value + 9).ToString()));

		Refresh(value);
	}

	void OnOpenMatchTeamBox(int RoundNumber)
	{
		List<Season.MatchInfo> matchinfoList = new List<Season.MatchInfo>();
		// Post-season gathers the round within the current series type; an empty result opens
		// nothing.
		if (Singleton<SeasonManager>.Inst.seriesType >= SeasonSeries.SeriesResult)
		{
			Singleton<SeasonManager>.Inst.postSeason.GatherDisplayMatches(Singleton<SeasonManager>.Inst.seriesType, RoundNumber, ref matchinfoList);
		}
		else
		{
			Singleton<SeasonManager>.Inst.pennantRace.matchSchedule.GatherRoundMatches(RoundNumber, ref matchinfoList);
		}
		if(matchinfoList.Count == 0)
			return;
		MatchTeamBoxUI.Open(matchinfoList);
	}

	void ApplySeriesState(SeasonSeries currSeriseType)
	{
		PostSeasonMatchData data = Season.Utility.GetPostSeasonMatchData(currSeriseType);
		// Missing match data logs an error and leaves the emblem as it was.
		if (data == null)
		{
			Debug.LogErrorFormat("PostSeasonMatchData is NULL...!!! Season Series Type : {0}", currSeriseType);
			return;
		}

		UIUtil.SetSprite(sprite_PostSeasonEmblem, data.emblemName, false);
		UIUtil.SetActive(sprite_PostSeasonEmblem, true);
	}

	void ApplySeriesState(int min, int max, int current, bool bhomerunderby)
	{
		UIUtil.SetLabel(label_match[0], min.ToString());
		UIUtil.SetLabel(label_match[1], max.ToString());

		// Fill is current over max, e.g. round 36 of 144 gives 0.25.
		slider_match.value = (float)current / (float)max;
		
		SetHrDerbyPos(max, bhomerunderby);
	}

    private void SetHrDerbyPos(int seasonRoundMax, bool bhomerunderby)
    {
        HrDerby.gameObject.SetActive(bhomerunderby);
        if (bhomerunderby == true)
        {
            float fSliderInitXValue = slider_match.transform.localPosition.x;
            int SeasonCurrentRoundIndex = Season.Utility.GetSeasonHomerunDerbyRoundIndex();
            int SliderWidth = slider_match.backgroundWidget.width;
            // Label x is the slider's x plus the same fraction of its background width: derby
            // round 72 of 144 on a 400-wide bar gives an offset of 200.
            float fSliderPos = (float)SliderWidth * ((float)SeasonCurrentRoundIndex / (float)seasonRoundMax);
            HrDerby.transform.localPosition = new Vector3(fSliderInitXValue + fSliderPos, HrDerby.transform.localPosition.y);
        }
    }
}
