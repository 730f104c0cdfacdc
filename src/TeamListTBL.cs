/*
 * Loads team list rows into two dictionaries: one by team ID holding every row, and one by team
 * number holding, for each number, the row with the highest team ID. Static lookups on the shared
 * instance log an error and return null for unknown keys, so Initialize must run before them.
 */
using System.Collections.Generic;

public class TeamListData
{
    public int teamID;                      // 팀ID 직접접근시에 쓰이는 키값 (팀목록 순서)
    public int teamNo;                      // TBL_TEAM_GROUP에 선언 된 열번호(번호테이블과 매핑)
    public string teamName;                 // 팀테이블상의 파일명과 TextTBL 참조키값
    public string gallery;                  // 갤러리 이미지 파일명
    public string teamUniformIcon;          // 미리보기 아이콘이름
    public int teamGround;                  // 구장번호
    public string teamSymbol;               // 심볼이미지 파일이름
    public string teamEmblem;               // 엠블럼이미지 이름
    public string teamLogo_Temp01;
    public string teamLogo_Temp02;
    public string teamLogo_Temp03;
    public string teamLogo_Temp04;
    public int teamRival1;                  // 라이벌팀1 
    public int teamRival2;                  // 라이벌팀2
    public int teamRival3;                  // 라이벌팀3
    public int teamCoach;                   // 코치번호

    // dynamic
    public string[] teamFlag = new string[2];       // 깃발 파일명
    public int[] teamUniform = new int[2];          // 유니폼버전
    /// <summary>
    /// Always five slots, and the loader reads exactly five cheer columns for each row.
    /// </summary>
    public string[] teamCheer = new string[5];       // 응원가 만약 5곡 미만이면 컬럼을 뺀다.

    // helper
    public string homeFlag { set { teamFlag[1] = value; } }
    public string awayFlag { set { teamFlag[0] = value; } }
    public int homeUniform { set { teamUniform[1] = value; } }
    public int awayUniform { set { teamUniform[0] = value; } }

    /// <summary>
    /// Slots of teamUniform.
    /// </summary>
    public enum ArrUniform
    {
        AwayUniformSpecID = 0,
        HomeUniformSpecID = 1,
    }
}

public class TeamListTBL : Singleton<TeamListTBL>, ITable
{
    Dictionary<int, TeamListData> dicData;
    Dictionary<int, TeamListData> dicTeamNo;

    public TeamListTBL()
    {
        dicData = new Dictionary<int, TeamListData>();
        dicTeamNo = new Dictionary<int, TeamListData>();
    }
    public new string ToString()
    {
        return string.Format("TeamListTBL({0},{1})", dicData.Count, dicTeamNo.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamListTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
        dicTeamNo.Clear();
    }
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file)) return false;
        string[] data;
        while (reader.ReadLine(out data))
        {
            TeamListData info = new TeamListData();
            int iter = 0;

            // 25 columns in order: ID, number, name, gallery, home then away flag, home then away
            // uniform, icon, ground, five cheers, symbol, emblem, four logos, three rivals, coach.
            // int.Parse throws on a non-number.
            info.teamID = int.Parse(data[iter++]);
            info.teamNo = int.Parse(data[iter++]);
            info.teamName = data[iter++];
            info.gallery = data[iter++];
            // Home is read before away, but home lands in slot 1 and away in slot 0.
            info.homeFlag = data[iter++];
            info.awayFlag = data[iter++];
            info.homeUniform = int.Parse(data[iter++]);
            info.awayUniform = int.Parse(data[iter++]);
            info.teamUniformIcon = data[iter++];
            info.teamGround = int.Parse(data[iter++]);

            for (int i = 0; i < 5; ++i)
                info.teamCheer[i] = data[iter++];

            info.teamSymbol = data[iter++];
            info.teamEmblem = data[iter++];
            info.teamLogo_Temp01 = data[iter++];
            info.teamLogo_Temp02 = data[iter++];
            info.teamLogo_Temp03 = data[iter++];
            info.teamLogo_Temp04 = data[iter++];
            info.teamRival1 = int.Parse(data[iter++]);
            info.teamRival2 = int.Parse(data[iter++]);
            info.teamRival3 = int.Parse(data[iter++]);
            info.teamCoach = int.Parse(data[iter++]);

            AddData(info);
        }

        reader.Close();
        return true;
    }

    private void AddData(TeamListData data)
    {
        // Every row enters the ID dictionary, and a repeated ID throws here.
        dicData.Add(data.teamID, data);

        // add team no
        if (dicTeamNo.ContainsKey(data.teamNo))
        {
            // 더 큰팀을 기준
            if (dicTeamNo[data.teamNo].teamID < data.teamID)
            {
                dicTeamNo.Remove(data.teamNo);
            }
            else
            {
                return;
            }
        }
        dicTeamNo.Add(data.teamNo, data);
    }

    static public TeamListData GetData(int teamID)
    {
        TeamListData ret = null;
        if (!Inst.dicData.TryGetValue(teamID, out ret))
        {
            Debug.LogErrorFormat("[TBL] {0} : team.id({1}) is not exists!", Inst.ToString(), teamID);
        }
        return ret;
    }

    /// <summary>
    /// Resolves a team number to the row with the highest ID that shares it.
    /// </summary>
    static public TeamListData GetDataFromTeamNO(int teamNO)
    {
        TeamListData ret = null;
        if (!Inst.dicTeamNo.TryGetValue(teamNO, out ret))
        {
            Debug.LogErrorFormat("[TBL] {0} : team.no({1}) is not exists!", Inst.ToString(), teamNO);
        }
        return ret;
    }
}
