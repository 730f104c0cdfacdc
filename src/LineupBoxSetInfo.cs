using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 라인업 박스에 대한 데이터를 일정&범위단위로 공유할 수 있는 그룹 데이터
/// </summary>
public class LineupBoxSetInfo
{
    /// <summary>
    /// bInit writes Pitcher and DH on into PlayerPrefs, overwriting whatever was saved for this
    /// content type and roster.
    /// </summary>
    public LineupBoxSetInfo(LineupView.ContentsType contents, bool bInit = false, SelectType _selType = SelectType.Only)
    {
        contentsType = contents;
        selType = _selType;
        if(bInit)
        {
            lineupType = LineupType.Pitcher;
            isDH = true;
        }
        selPlayers = new List<int>();
    }

    /// <summary>
    /// This constructor leaves contentsType at its default and writes the roster into PlayerPrefs
    /// under that default key before any SetContentsType call.
    /// </summary>
    public LineupBoxSetInfo(int _rosterNo, LineupType _lineupType, bool bDHo, SelectType _selType = SelectType.Only)
    {
        rosterNo = _rosterNo;
        lineupType = _lineupType;
        isDH = bDHo;
        selType = _selType;
        selPlayers = new List<int>();
    }

    /// <summary>
    /// 라인업 뷰 컨텐츠 타입
    /// </summary>
    public LineupView.ContentsType contentsType { get; private set; }
    /// <summary>
    /// 컨텐츠 적용 키
    /// </summary>
    public string regName { get { return contentsType.ToString(); } }

    /// <summary>
    /// 로스터 키
    /// </summary>
    public int rosterNo
    {
        // Roster, lineup type and the init flag are stored under keys made from the content type
        // name, so each game mode keeps its own values; roster defaults to 1.
        get { return PlayerPrefs.GetInt(string.Format("{0}_LineupView_Roster", regName), 1); }
        private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_Roster", regName), value); }
    }

    /// <summary>
    /// 선택된 데이터
    /// </summary>
    public List<int> selPlayers { get; private set; }
    /// <summary>
    /// 픽된 선수 유무
    /// </summary>
    public bool isSelPlayer { get { return (0 < selPlayers.Count) ? true : false; } }

    /// <summary>
    /// 선발 선수 No
    /// </summary>
    public int starterNo { get; private set; }

    /// <summary>
    /// 라인업 유형
    /// </summary>
    public LineupType lineupType
    {
        get { return (LineupType)PlayerPrefs.GetInt(string.Format("{0}_LineupView_LineupType", regName), 0); }
        private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_LineupType", regName), (int)value); }
    }
    /// <summary>
    /// 현재 투수 유형인지
    /// </summary>
    public bool isPitcherType { get { return (lineupType == LineupType.Pitcher) ? true : false; } }

    /// <summary>
    /// DH 타입 유무
    /// </summary>
    public bool isDH
    {
        // The DH flag is keyed by roster number, not content type, so content types using the same
        // roster share it; default is on.
        get { return (PlayerPrefs.GetInt(string.Format("{0}_LineupView_DH", rosterNo), 1) != 0) ? true : false; }
        private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_DH", rosterNo), (value == false) ? 0 : 1); }
    }

    /// <summary>
    /// 라인업 선정 방식
    /// </summary>
    public SelectType selType { get; private set; }

    // [ set function ===================================================
    public void SetContentsType(LineupView.ContentsType type)
    {
        contentsType = type;
    }
    public void SetRosterNo(int _rosterNo)
    {
        rosterNo = _rosterNo;
    }
    public void SetLineupType(bool bPitcher)
    {
        SetLineupType((bPitcher == true) ? LineupType.Pitcher : LineupType.Batter);
    }
    public void SetLineupType(LineupType type)
    {
        lineupType = type;
    }
    public void SetDHType(bool bDHo)
    {
        isDH = bDHo;
    }
    /// <summary>
    /// 팀 타석 여부로 세팅, 컨텐츠 내 최초 1회만 세팅
    /// </summary>
    public void SetDHTypeByTeamNo(int teamNo, bool force = false)
    {
        if(force == false)
        {
            // Without force the team's DH rule is applied only the first time per content type;
            // later calls keep the player's own choice.
            if(PlayerPrefs.GetInt(string.Format("{0}_LineupView_Init", regName), 0) <= 0)
            {
                PlayerPrefs.SetInt(string.Format("{0}_LineupView_Init", regName), 1);
                var groupData = Manage.Utility.GetTeamGroupData(teamNo);
                if(groupData != null)
                {
                    SetDHType(groupData.teamIsWithDH);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt(string.Format("{0}_LineupView_Init", regName), 1);
            var groupData = Manage.Utility.GetTeamGroupData(teamNo);
            if (groupData != null)
            {
                SetDHType(groupData.teamIsWithDH);
            }
        }
    }

    public void SetSelectType(SelectType type)
    {
        selType = type;
    }

    /// <summary>
    /// SelectType.None and unknown values leave the selection unchanged.
    /// </summary>
    public void SetPlayer(int id)
    {
        switch (selType)
        {
            case SelectType.Only: OnSelectOnly(id); break;
            case SelectType.OnlyToggle: OnSelectOnlyToggle(id); break;
            case SelectType.Multy: OnSelectMulty(id); break;
            case SelectType.MultyToggle: OnSelectMultyToggle(id); break;
        }
    }
    // ===================================================

    void OnSelectOnly(int id)
    {
        //픽되었을 경우 아무것도 하지 않음
        if (selPlayers.Contains(id) == true)
        {
            return;
        }

        SelPlayersClear();
        AddPlayer(id);
    }
    /// <summary>
    /// Unlike Only, reselecting the same id clears and adds it again, leaving that single id
    /// selected.
    /// </summary>
    void OnSelectOnlyToggle(int id)
    {
        SelPlayersClear();
        AddPlayer(id);
    }
    void OnSelectMulty(int id)
    {
        //픽되었을 경우 아무것도 하지 않음
        if (selPlayers.Contains(id) == true)
        {
            return;
        }

        AddPlayer(id);
    }
    /// <summary>
    /// The only mode where selecting a picked id removes it.
    /// </summary>
    void OnSelectMultyToggle(int id)
    {
        //픽되었을 경우 뺌
        if (selPlayers.Contains(id) == true)
        {
            selPlayers.Remove(id);
        }
        //픽되지 않았을 경우 넣음
        else
        {
            AddPlayer(id);
        }
    }

    public void SelPlayersClear()
    {
        if(selPlayers != null)
        {
            selPlayers.Clear();
        }
    }
    void AddPlayer(int id)
    {
        selPlayers.Add(id);
    }
    public enum LineupType
    {
        Pitcher,
        Batter,
    }

    public enum SelectType
    {
        None,               //선택 불가
        Only,               //1개만 선택됨, 매번 선택됨
        OnlyToggle,         //1개만 선택됨, 자유롭게 토글 조절됨
        Multy,              //1개 이상 중복선택됨, 매번 선택됨
        MultyToggle,        //1개 이상 중복선택됨, 자유롭게 토글 조절됨
    }
}
