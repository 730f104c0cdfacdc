using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 한 팀의 경기 기록 : 출전 선수마다 기록기(PlayerRecorder)를 달아 주고, 경기 뒤 팀 기록(TeamRecord)으로 모은다.
    /// </summary>
    public class TeamRecorder
    {
        public Team team { get; private set; }

        /// <summary>
        /// 팀의 홀드 상황 값 (점령전 경기 중 서버에 알리고, 이어하기 때 xTeamLoadInfo 로 돌아온다)
        /// </summary>
        public int holdCondition;

        public TeamRecorder(Team _team)
        {
            team = _team;
            Attach();
        }

        /// <summary>
        /// 기록기가 없는 선수에게 새 기록기를 단다. 선발 투수는 등판 순서 1, 벤치 선수는 교체 가능.
        /// </summary>
        public void Attach()
        {
            if (team == null)
                return;

            foreach (Player player in AllPlayers())
            {
                if (player.recorder != null)
                    continue;

                player.recorder = new PlayerRecorder(player.uniqueId, player.playerID, player.teamID);
                player.recorder.isChangable = true;
            }

            if (team.pitcher != null)
            {
                team.pitcher.recorder.pitcherOrder = 1;
                team.pitcher.recorder.isChangable = false;
            }
            if (team.batters != null)
            {
                for (int i = 0; i < team.batters.Length && i < Team.LINEUP_COUNT; ++i)
                {
                    if (team.batters[i] != null)
                        team.batters[i].recorder.isChangable = false;
                }
            }
        }

        IEnumerable<Player> AllPlayers()
        {
            if (team.batters != null)
                foreach (Player p in team.batters)
                    if (p != null) yield return p;
            if (team.pitchers != null)
                foreach (Player p in team.pitchers)
                    if (p != null) yield return p;
        }

        public void RefreshRecords()
        {
            foreach (Player player in AllPlayers())
            {
                if (player.recorder != null)
                    player.recorder.RefreshTotalReocrd();
            }
        }

        /// <summary>
        /// 이 경기에 나온 선수들의 기록을 팀 기록으로 (복사본)
        /// </summary>
        public TeamRecord GetTeamRecord()
        {
            TeamRecord teamRecord = new TeamRecord(0, team != null && team.teamInfo != null ? team.teamInfo.teamID : 0, team != null && team.isUserTeam);
            HashSet<int> done = new HashSet<int>();
            foreach (Player player in AllPlayers())
            {
                if (player.recorder == null || !done.Add(player.uniqueId))
                    continue;

                if (player.recorder.batterRecord.GetRecord(BatterRecord.Type.Game) > 0)
                    teamRecord.InsertBatterRecord(player.recorder.batterRecord.Clone());
                if (player.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.Game) > 0)
                    teamRecord.InsertPitcherRecord(player.recorder.pitcherRecord.Clone());
            }
            return teamRecord;
        }
    }
}
