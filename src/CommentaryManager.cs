/*
 * Picks and queues spoken baseball commentary clips for the current game situation. A caller
 * passes a situation type to PlayCommentary, which looks up that situation's commentator groups.
 * For each group, CommentatorConditionCheck tests the group's rows against live state read through
 * GameManager and picks one matching file at random. If the situation's priority is at least the
 * one now queued or playing, those files replace the pending queue and the first one starts.
 * Update must then be called repeatedly: whenever the sound player reports no commentary playing,
 * it starts the next queued file, and once the queue is empty it resets the priority to zero so
 * any situation can speak again.
 */
using Match;
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class CommentaryManager
{
    /// <summary>
    /// Priority of the situation whose clips are queued or playing, with zero meaning idle.
    /// PlayCommentary drops any request whose priority is below this value, so a request of equal
    /// priority replaces the current lines. StopSound sets it back to 0.
    /// </summary>
    private int curSoundPriority;

    /// <summary>
    /// Queue of clip file names still to be played. PlaySound always takes index 0, so files play
    /// in the order their commentator groups appear in the situation's table entry.
    /// </summary>
    private List<string> m_SoundList = new List<string>();

    /// <summary>
    /// Player ID from the latest PlayCommentary call that passed the AI, table and priority checks.
    /// It is kept even when no clip ends up selected, and the BatterAdmission and RunnerExist
    /// checks compare it against row Params.
    /// </summary>
    private int playerID;

    /// <summary>
    /// Batter's at-bat count, read only by the ThreeBA_OrMore check. This class never assigns it,
    /// so it must be set from outside before that situation fires. Only the values 2 to 5 can ever
    /// match a row.
    /// </summary>
    public int m_AtBat;
    /// <summary>
    /// Batter's hit count, paired with m_AtBat in the ThreeBA_OrMore table. In every pair that can
    /// match, the hit count is no larger than the at-bat count.
    /// </summary>
    public int m_Hits;

    /// <summary>
    /// Read only by the HomerunBefore check, where a row matches only when this is true and the
    /// row's Param is 0. This class never assigns it.
    /// </summary>
    public bool m_bHomerun;
    public CommentaryManager()
    {
    }

    /// <summary>
    /// Resolved through Match.Instance on every access, so each read sees the current game manager.
    /// Because every method here goes through this property, Match.Instance and its gameMgr must
    /// exist before any of them runs.
    /// </summary>
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public void Initialize()
    {
    }

    /// <summary>
    /// Entry point for one game event. The default playerID of 0 means BatterAdmission rows with a
    /// nonzero Param can only match when a real ID is passed.
    /// </summary>
    public void PlayCommentary(CommentatorSoundType Situation , int playerID = 0)
    {
        // AI-only games never queue commentary. The rest of the method, including the playerID
        // update, is skipped.
        if (gameMgr.isAIGame)
            return;

        // A situation with no table entry is silently ignored.
        CommentatorData cData = CommentatorTBL.GetCommentatorData(Situation);
        if (cData == null)
            return;

        // While something is queued or playing, lower-priority requests are dropped; equal or
        // higher ones go on and may replace it. Example: with curSoundPriority at 5, a priority 3
        // situation returns here, while priority 5 or 7 continues. After Update has reset the
        // priority to 0, any priority passes.
        if (cData.Priority < curSoundPriority)
            return;

        // Stored before any group is checked, because CommentatorConditionCheck reads this field
        // rather than the parameter.
        this.playerID = playerID;

        // Collects at most one file per commentator group, in table order.
        List<string> selectSoundList = new List<string>();
        for(int i =0; i < cData.CommentatorList.Length; i++)
        {
            // A group ID of zero is treated as an empty slot and skipped.
            if (cData.CommentatorList[i] != 0)
            {
                //CYVERA 특수 예외 처리 - 양키스 바꾸기.
                if (Config.isCYVERA && (cData.CommentatorList[i] == 500001 || cData.CommentatorList[i] == 500002) && Match.Instance.dataMgr.setInfo.stadiumID == 210002)
                {
                    
                }
                else
                {
                    // Each group yields one randomly chosen matching file, or null when no row
                    // matches. When Config.isCYVERA is set and the stadium ID is 210002, groups
                    // 500001 and 500002 never reach this call, so they add nothing.
                    var soundFileName = CommentatorConditionCheck(cData.CommentatorList[i]);
                    if (soundFileName != null)
                    {
                        selectSoundList.Add(soundFileName);
                    }
                }
            }
        }

        // If no group matched, the current queue and priority are left untouched, so a situation
        // that passed the priority check but matched nothing interrupts nothing.
        if (selectSoundList.Count > 0)
        {
            // StopSound must run before the new priority is stored, because it zeroes
            // curSoundPriority; with the two lines swapped, the priority would end at 0. It also
            // drops the pending files of the interrupted situation so they do not play after the
            // new ones.
            StopSound();  //멘트 끊기
            curSoundPriority = cData.Priority;

            // Appends to the queue that StopSound just cleared, so the queue holds only this
            // situation's files.
            for (int index = 0; index < selectSoundList.Count; ++index)
            {
                m_SoundList.Add(selectSoundList[index]);
            }

            // Starts the first file at once. Update starts the rest one at a time as each
            // finishes.
            PlaySound();

        }
    }

    /// <summary>
    /// Clears the pending files and sets the priority back to 0, so the next request of any
    /// priority is accepted. It makes no call to gameSound.
    /// </summary>
    public void StopSound()
    {
        // Any exception raised while clearing is swallowed, so callers never see a failure from
        // here.
        try
        {
            m_SoundList.Clear();
            curSoundPriority = 0;
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Plays the head of the queue and then removes it. Update calls this again for each following
    /// entry.
    /// </summary>
    private void PlaySound()
    {
        // An empty queue returns without touching the sound player.
        if (m_SoundList.Count == 0)
            return;

        try
        {
            // If this call throws, the RemoveAt below is skipped and the exception is swallowed.
            // The same file then stays at the head of the queue, and Update tries it again on a
            // later call.
            gameMgr.gameSound.PlayCommentary(m_SoundList[0]);
            m_SoundList.RemoveAt(0);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Drives queue playback and must be called repeatedly, for example once per frame. Apart from
    /// the first file, which PlayCommentary starts itself, only this method advances the queue.
    /// While gameSound reports commentary playing, it does nothing.
    /// </summary>
    public void Update()
    {
        if (gameMgr.gameSound.isPlayingCommentary == false)
        {
            if (m_SoundList.Count > 0)
            {
                // The previous clip has ended, so the next queued file starts.
                PlaySound();
            }
            else
            {
                // When the player is idle and the queue is empty, this resets curSoundPriority to
                // 0, which is what lets lower-priority situations speak again once a line ends.
                // Example: after a priority 9 line finishes, the next Update runs StopSound, and a
                // priority 1 request is then accepted.
                StopSound();
            }
        }
    }

    /// <summary>
    /// Tests every row of one commentator group against the current game state and returns one
    /// matching file name, chosen at random, or null if the group is missing, empty or has no
    /// match. Each row's Func selects one of the checks below and its Param selects the case within
    /// that check. In many checks Param 0 matches unconditionally.
    /// </summary>
    private string CommentatorConditionCheck(int GroupID)
    {
        var cList = CommentatorListTBL.GetCommentatorListData(GroupID);

        // A group with no rows yields no file.
        if (cList == null || cList.Count == 0)
            return null;

        // Candidate file names. A file added by several rows, or twice by one row, is that much
        // more likely to be picked.
        List<string> selectFileName = new List<string>();

        // A break inside a case leaves only the switch, so a row that fails early still lets the
        // loop go on to the next row.
        for (int i = 0; i < cList.Count; ++i)
        {
            // Func values that have no case below add nothing.
            switch ((CommentatorCheckType)cList[i].Func)
            {
                //랜덤용 코멘터리 행동코드 (제일 먼저 체크하자.)
                case CommentatorCheckType.Random:
                    // Random rows always match, so a group made only of Random rows is a plain
                    // random choice among their files.
                    selectFileName.Add(cList[i].FileName);
                    break;

                //라이벌 매치 체크.
                case CommentatorCheckType.RivalMatch:
                    // Param 0 always matches. Param 1 matches when the away team is one of the
                    // home team's three listed rivals. Any other Param is read as a stadium ID and
                    // matches when it equals the current stadium.
                    if (cList[i].Param == 0)
                    {
                        //경기 시작 전 호출.
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 1)
                    {
                        // The home team's list entry is used whichever side is the player's. It is
                        // found by teamID, while its rivals are compared against the away team's
                        // teamNo.
                        var myTeamData = Manage.Utility.GetTeamListData(gameMgr.homeTeam.teamInfo.teamID);

                        // Without a team entry the row is skipped.
                        if (myTeamData == null)
                            break;

                        if (gameMgr.awayTeam.teamInfo.teamNo == myTeamData.teamRival1)
                        {
                            //경기 중 라이벌팀이면 호출
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.awayTeam.teamInfo.teamNo == myTeamData.teamRival2)
                        {
                            //경기 중 라이벌팀이면 호출
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.awayTeam.teamInfo.teamNo == myTeamData.teamRival3)
                        {
                            //경기 중 라이벌팀이면 호출
                            selectFileName.Add(cList[i].FileName);
                        }

                    }
                    else
                    {
                        //행동 코드의 파라메터가 경기 스타디움 소속이면 호출
                        if (Match.Instance.dataMgr.setInfo.stadiumID == cList[i].Param)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }

                    break;

                //연장전 체크
                case CommentatorCheckType.OverTime:
                    // Matches only in the top of inning 10 exactly; the top of inning 11 or later
                    // does not match.
                    if (gameMgr.gameInfo.inning == 10 && gameMgr.gameInfo.inningType == InningType.Top)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    break;

                //자신 팀 기준 이닝 점수 체크
                case CommentatorCheckType.PreInningScored:

                    //강제로 홈팀 원정팀 반전으로 파악되어 있기 때문에 원정팀 홈팀을 점수판에 맞게 수정.
                    int idScored = gameMgr.gameInfo.inningScore;
                    // Turns the inning score into a value relative to the player's team: it is
                    // negated when the player is home and the inning is Top, or when the player is
                    // away and the inning is Bottom. Example: with the player at home, a Top
                    // inning and inningScore 2, idScored is -2, so only Params 0 and 3 match; the
                    // same score in a Bottom inning stays 2 and matches Params 0 and 2.
                    if (gameMgr.homeTeam.isMyTeam)
                    {
                        if ( gameMgr.gameInfo.inningType == InningType.Top )
                        {
                            idScored = -idScored;
                        }
                    }
                    else
                    {
                        if (gameMgr.gameInfo.inningType == InningType.Bottom)
                        {
                            idScored = -(idScored);
                        }
                    }

                    // Param 0 always matches. Params 1, 2 and 3 match an adjusted score of zero,
                    // above zero and below zero.
                    if (cList[i].Param == 0)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 1)
                    {
                        if (idScored == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    else if (cList[i].Param == 2)
                    {
                        if (idScored > 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    else if (cList[i].Param == 3)
                    {
                        if (idScored < 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //경기 결과 체크
                case CommentatorCheckType.GameResult:
                    // The -1 is only a starting value: every branch below assigns 0 when the
                    // player's team leads, 1 when it trails, or 2 for a tie.
                    int gameResult = -1; //내 팀 이기는 팀인지 체크

                    // Example: home 3, away 5, with the player away. homeScore < awayScore and
                    // home is not the player's team, so gameResult becomes 0 and only Param 0 rows
                    // match.
                    if (gameMgr.gameInfo.homeScore > gameMgr.gameInfo.awayScore)
                    {
                        if (gameMgr.homeTeam.isMyTeam)    //홈팀이 이김.
                        {
                            gameResult = 0;//내 팀 승리 체크
                        }
                        else
                            gameResult = 1; //내 팀 패배 체크
                    }
                    else if (gameMgr.gameInfo.homeScore < gameMgr.gameInfo.awayScore)
                    {
                        if (gameMgr.homeTeam.isMyTeam)    //원정팀이 이김.
                        {
                            gameResult = 1;//내 팀 승패배 체크
                        }
                        else
                            gameResult = 0; //내 팀 승리 체크
                    }
                    else
                    {
                        gameResult = 2; //무승부
                    }

                    // Each Param matches exactly its own gameResult value, so in this check no
                    // Param matches every result.
                    if (cList[i].Param == 0 && gameResult == 0)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 1 && gameResult == 1)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 2 && gameResult == 2)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    break;

                //아웃 카운트 체크
                case CommentatorCheckType.OutCount:
                    {
                        // Param must equal the out count. With 3 outs, or with any Param above 2,
                        // nothing matches.
                        int gameOut = gameMgr.gameInfo.outCount;

                        if (gameOut == 0 && cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameOut == 1 && cList[i].Param == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameOut == 2 && cList[i].Param == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //출루 상황 체크
                case CommentatorCheckType.Runner:
                    {
                        Player right = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                        Player center = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                        // Each base's runner, with null meaning the base is empty. Params 1 to 7
                        // each name one exact pattern: 1, 2 and 3 a lone runner on first, second
                        // or third; 4 first and second; 5 first and third; 6 second and third; 7
                        // bases loaded. Empty bases, or Param 0, match nothing.
                        Player left = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                        // 1~3루 중에 1루만 출루
                        if (cList[i].Param == 1 && right != null && center == null && left == null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        // 1~3루 중에 2루만 출루
                        else if (cList[i].Param == 2 && right == null && center != null && left == null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        // 1~3루 중에 3루만 출루
                        else if (cList[i].Param == 3 && right == null && center == null && left != null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        // 1~3루 중에 1,2루 출루
                        else if (cList[i].Param == 4 && right != null && center != null && left == null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        // 1~3루 중에 1,3루 출루
                        else if (cList[i].Param == 5 && right != null && center == null && left != null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        // 1~3루 중에 2,3루 출루
                        else if (cList[i].Param == 6 && right == null && center != null && left != null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        // 1~3루 중에 꽉 찬 경우
                        else if (cList[i].Param == 7 && right != null && center != null && left != null)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //타순 상황 체크
                case CommentatorCheckType.BatterAdmission:
                    // Param 0 matches any batter. Otherwise Param is an ID compared with the
                    // playerID field stored by PlayCommentary.
                    if (cList[i].Param == 0)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else
                    {
                        if (playerID == cList[i].Param)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //3타석 이상에서 안타 체크
                case CommentatorCheckType.ThreeBA_OrMore:
                    // Maps each pair of at-bats and hits to one Param: 2 at-bats use 9 to 11, 3
                    // use 0 to 3, 4 use 4 to 8, and 5 use 12 to 17, each rising with the hit
                    // count. Example: m_AtBat 4 with m_Hits 2 matches only Param 6. Any other
                    // at-bat count matches nothing.
                    if (m_AtBat == 3)
                    {
                        if (m_Hits == 0 && cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 1 && cList[i].Param == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 2 && cList[i].Param == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 3 && cList[i].Param == 3)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    else if (m_AtBat == 4)
                    {
                        // With four at-bats the Param is the hit count plus 4.
                        if (m_Hits == 0 && cList[i].Param == 4)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 1 && cList[i].Param == 5)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 2 && cList[i].Param == 6)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 3 && cList[i].Param == 7)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 4 && cList[i].Param == 8)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    else if (m_AtBat == 2)
                    {
                        // With two at-bats the Param is the hit count plus 9.
                        if (m_Hits == 0 && cList[i].Param == 9)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 1 && cList[i].Param == 10)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 2 && cList[i].Param == 11)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    else if (m_AtBat == 5)
                    {
                        // With five at-bats the Param is the hit count plus 12.
                        if (m_Hits == 0 && cList[i].Param == 12)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 1 && cList[i].Param == 13)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 2 && cList[i].Param == 14)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 3 && cList[i].Param == 15)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 4 && cList[i].Param == 16)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (m_Hits == 5 && cList[i].Param == 17)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //이전 타석 홈런 체크
                case CommentatorCheckType.HomerunBefore:

                    // Only Param 0 rows can match, and only while m_bHomerun is true.
                    if (m_bHomerun == true)
                    {
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //타격 전 출루 체크
                case CommentatorCheckType.RunnerExist:
                    {
                        // Param 0 matches when the bases are empty and Param 1 when any runner is
                        // on.
                        int runnerCount = gameMgr.playerMgr.GetRunnerCount();

                        if (cList[i].Param == 0 && runnerCount == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && runnerCount > 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }

                        // This test is independent of the one above, so one row can add its file
                        // twice. With playerID 0, Param 0 and no runners, or with playerID 1,
                        // Param 1 and runners on, the file gets double weight in the final pick.
                        if (playerID == cList[i].Param)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //투구 체크 - 현재까지 들어온 합계 볼카운트
                case CommentatorCheckType.FirstBall:
                    {
                        // Sum of strikes and balls in the current count. Example: a 1-1 count
                        // gives 2 and matches Param 3. Param 0 matches any count, so sums above 2
                        // match only Param 0.
                        int ballCount = gameMgr.gameInfo.strikeCount + gameMgr.gameInfo.ballCount;

                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && ballCount == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 2 && ballCount == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 3 && ballCount == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //볼카운트에 따라 호출
                case CommentatorCheckType.BallCount:
                    {
                        // Params 0 to 10 list the counts in order of strikes, then balls, skipping
                        // 0-0, so Param = strikes times 4 plus balls minus 1. Example: 1 strike
                        // and 2 balls gives Param 5. A 0-0 count matches nothing.
                        int strCount = gameMgr.gameInfo.strikeCount;
                        int ballCount = gameMgr.gameInfo.ballCount;

                        if (cList[i].Param == 0 && strCount == 0 && ballCount == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && strCount == 0 && ballCount == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 2 && strCount == 0 && ballCount == 3)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 3 && strCount == 1 && ballCount == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 4 && strCount == 1 && ballCount == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 5 && strCount == 1 && ballCount == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 6 && strCount == 1 && ballCount == 3)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 7 && strCount == 2 && ballCount == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 8 && strCount == 2 && ballCount == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 9 && strCount == 2 && ballCount == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 10 && strCount == 2 && ballCount == 3)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //투구 결과 체크
                case CommentatorCheckType.BallJudge:
                    {
                        // Param 3 matches any Strike result, while Param 4 also needs a swing.
                        // Params 5 and 6 split StrikeOut into swinging and not swinging. Param 7
                        // ignores the result and compares pitchRelease with FieldType.Away by
                        // integer value.
                        if (gameMgr.gameInfo.hitResult == HitResult.Ball && cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.hitResult == HitResult.Balls && cList[i].Param == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.hitResult == HitResult.HitByPitch && cList[i].Param == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.hitResult == HitResult.Strike && cList[i].Param == 3)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.isSwing && gameMgr.gameInfo.hitResult == HitResult.Strike && cList[i].Param == 4)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.isSwing && gameMgr.gameInfo.hitResult == HitResult.StrikeOut && cList[i].Param == 5)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (!gameMgr.gameInfo.isSwing && gameMgr.gameInfo.hitResult == HitResult.StrikeOut && cList[i].Param == 6)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if ((int)gameMgr.gameInfo.pitchRelease == (int)FieldType.Away && cList[i].Param == 7)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //던지기 주자 수비수에게 도착 후
                case CommentatorCheckType.HoldBase:
                    {
                        // Param 0 always matches. Params 1 to 3 match holdBase Base_1 to Base_3.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else
                        {
                            if (gameMgr.gameInfo.holdBase == BaseType.Base_1 && cList[i].Param == 1)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (gameMgr.gameInfo.holdBase == BaseType.Base_2 && cList[i].Param == 2)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (gameMgr.gameInfo.holdBase == BaseType.Base_3 && cList[i].Param == 3)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                //파울 방향 체크
                case CommentatorCheckType.FoulDirection:
                    {
                        // Param 0 matches LRValue in (-100, -40], Param 1 in [40, 100), and Param
                        // 2 at 100 or more in either direction. Example: -55 matches Param 0 and
                        // 120 matches Param 2. Values strictly between -40 and 40 match nothing.
                        float LRValue = gameMgr.gameInfo.LRValue;

                        if (cList[i].Param == 0 && LRValue <= -40f && LRValue > -100f)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && LRValue >= 40f && LRValue < 100f)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 2)
                        {
                            if (LRValue <= -100f || LRValue >= 100f)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                //번트 방향 체크
                case CommentatorCheckType.BuntDirection:
                    {
                        // Param 0 matches any bunt. Params 1, 2 and 3 take the LRValue bands
                        // [22.5, 50), (-22.5, 22.5) and (-50, -22.5]. Example: 30 matches Param 1;
                        // 50 or beyond in either direction matches none of them.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else
                        {
                            float LRValue = gameMgr.gameInfo.LRValue;

                            if (cList[i].Param == 1 && LRValue >= 22.5f && LRValue < 50)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 2 && LRValue > -22.5 && LRValue < 22.5)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 3 && LRValue <= -22.5f && LRValue > -50)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                //내야 안타 방향 체크
                case CommentatorCheckType.InFieldHitDirection:
                    {
                        //내야 지역 벗어나면 바로 거름.
                        if (60f < gameMgr.gameInfo.impactDistance)
                            break;

                        // When impactDistance is above 60, the break above drops the row, Param 0
                        // included. Param 0 matches any ball within that distance; every other
                        // Param also needs a HitBall.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.ballMgr.ballType == BallType.HitBall)
                        {
                            float LRValue = gameMgr.gameInfo.LRValue;
                            float LHValue = gameMgr.gameInfo.LHValue;
                            float fHitForce = gameMgr.gameInfo.hitForce;

                            Vector3 startPos = gameMgr.ballMgr.ballPhysics.GetStartPos();

                            // Params 1 to 4 need LHValue in [5, 10] and hitForce of at least 300,
                            // with LRValue in [40, 50], [5, 20], [-20, -5] or [-50, -40]
                            // respectively. Example: LR 12, LH 7 and force 350 match Param 2.
                            if (cList[i].Param == 1)
                            {
                                if (40f <= LRValue && LRValue <= 50f &&
                                    5f <= LHValue && LHValue <= 10f &&
                                    300f <= fHitForce
                                    )
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else if (cList[i].Param == 2)
                            {
                                if (5f <= LRValue && LRValue <= 20f &&
                                    5f <= LHValue && LHValue <= 10f &&
                                    300f <= fHitForce
                                    )
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else if (cList[i].Param == 3)
                            {
                                if (-20f <= LRValue && LRValue <= -5f &&
                                    5f <= LHValue && LHValue <= 10f &&
                                    300f <= fHitForce
                                    )
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else if (cList[i].Param == 4)
                            {
                                if (-50f <= LRValue && LRValue <= -40f &&
                                    5f <= LHValue && LHValue <= 10f &&
                                    300f <= fHitForce
                                    )
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else
                            {
                                // Params 5 and up also need impactDistance of at most 50. The
                                // break skips only this row, not the loop.
                                if (50f < gameMgr.gameInfo.impactDistance)
                                    break;

                                // Param 5 needs LRValue in [-5, 5] and LHValue in [0, 6], with no
                                // force limit. Params 6 and 7 need LRValue in [20, 40] or [-40,
                                // -20], LHValue in [5, 10] and hitForce of at most 400. Param 8
                                // ignores LRValue and needs LHValue in [40, 90] with hitForce
                                // above 100.
                                if (cList[i].Param == 5)
                                {
                                    if (-5f <= LRValue && LRValue <= 5f &&
                                        0f <= LHValue && LHValue <= 6f
                                        )
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                }
                                else if (cList[i].Param == 6)
                                {
                                    if (20f <= LRValue && LRValue <= 40f &&
                                        5f <= LHValue && LHValue <= 10f &&
                                        fHitForce <= 400f
                                        )
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                }
                                else if (cList[i].Param == 7)
                                {
                                    if (-40f <= LRValue && LRValue <= -20f &&
                                        5f <= LHValue && LHValue <= 10f &&
                                        fHitForce <= 400f
                                        )
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                }
                                else if (cList[i].Param == 8)
                                {
                                    if (40f <= LHValue && LHValue <= 90f &&
                                        100f < fHitForce)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                }
                            }
                        }
                    }
                    break;

                //외야 안타 방향 체크
                case CommentatorCheckType.OutFieldHitDirection:
                    {
                        var LRValue = gameMgr.gameInfo.LRValue;

                        // Param 0 matches anything; every other Param needs a HitBall.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.ballMgr.ballType == BallType.HitBall)
                        {
                            // Above bigHitDistance only Param 6 matches. Otherwise LRValue picks
                            // one band: Param 1 below -23, 4 in [-23, -9), 2 in [-9, 9), 5 in [9,
                            // 23), and 3 at 23 or more. Example: 15 matches Param 5.
                            if (gameMgr.gameInfo.impactDistance > GameGlobal.Inst.bigHitDistance)
                            {
                                if (cList[i].Param == 6)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else
                            {
                                if (cList[i].Param == 1 && LRValue < -23f)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 2 && LRValue >= -9 && LRValue < 9f)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 3 && LRValue >= 23f)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 4 && LRValue >= -23 && LRValue < -9f)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 5 && LRValue >= 9f && LRValue < 23f)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                        }
                    }
                    break;

                //수비수 캐치 포지션 체크(장타로인한 캐치는 제외)
                case CommentatorCheckType.DefenderCatch:
                    {
                        // Position of the fielder who caught the ball. ePP_NONE drops the row,
                        // Param 0 included.
                        E_PLAYER_POSITION pos = gameMgr.defenseAIMgr.CatchPlayerPosition;

                        if (pos == E_PLAYER_POSITION.ePP_NONE)
                        {
                            break;
                        }
                        else if (gameMgr.gameInfo.hitResult == HitResult.FlyOut)
                        {
                            // For a FlyOut, Param 0 matches any fielder, and Params 1 and 7 to 14
                            // each name one position. For any other result only Params 2 to 6
                            // apply, for first, second, short, third and pitcher, and Param 0 then
                            // matches nothing.
                            if (cList[i].Param == 0)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            /// 임시 캐치 포지션에 따라 수비수 전부 체크
                            else if (cList[i].Param == 1 && pos == E_PLAYER_POSITION.ePP_P) // 투수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 7 && pos == E_PLAYER_POSITION.ePP_LF) // 좌익수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 8 && pos == E_PLAYER_POSITION.ePP_RF) // 우익수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 9 && pos == E_PLAYER_POSITION.ePP_CF) // 중견수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 10 && pos == E_PLAYER_POSITION.ePP_C) // 포수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 11 && pos == E_PLAYER_POSITION.ePP_1B) // 1루수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 12 && pos == E_PLAYER_POSITION.ePP_2B) // 2루수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 13 && pos == E_PLAYER_POSITION.ePP_SS) // 유격수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 14 && pos == E_PLAYER_POSITION.ePP_3B) // 3루수(캐치).
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                        else
                        {
                            /// 임시 캐치 포지션에 따라 수비수 전부 체크
                            if (cList[i].Param == 2 && pos == E_PLAYER_POSITION.ePP_1B) // 1루수(안타/땅볼류)
                            {
                                // Outfielders and the catcher have no Param on this non-FlyOut
                                // side, so their catches add nothing here.
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 3 && pos == E_PLAYER_POSITION.ePP_2B) // 2루수.
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 4 && pos == E_PLAYER_POSITION.ePP_SS) // 유격수.
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 5 && pos == E_PLAYER_POSITION.ePP_3B) // 3루수.
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 6 && pos == E_PLAYER_POSITION.ePP_P) // 투수.
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                // 페어 안타 결과 테이블 체크
                case CommentatorCheckType.Hit:
                    {
                        // Param 0 matches anything; every other Param needs a HitBall.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.ballMgr.ballType == BallType.HitBall)
                        {
                            var fLR = gameMgr.gameInfo.LRValue;
                            var fLH = gameMgr.gameInfo.LHValue;

                            // A fence collision on the first bounce takes precedence: only Param
                            // 18 can match then, whatever the distance or angle.
                            if (gameMgr.ballMgr.ballPhysics.GetBallBounceItem(0).GetFenceCollision())
                            {
                                /// 담장 직격타
                                if (cList[i].Param == 18)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else if (gameMgr.gameInfo.impactDistance <= GameGlobal.Inst.outFieldDistance && fLH <= 10f) // 일반 안타
                            {
                                // Within outFieldDistance and with LHValue of at most 10, Params 1
                                // to 7 split LRValue into bands 10 wide, from above 30 down to -30
                                // or below. Example: 15 matches Param 3 and -25 matches Param 6.
                                if (cList[i].Param == 1 && fLR > 30f) // 좌측 파울선 - 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 2 && fLR <= 30f && fLR > 20f) // 좌측필드 - 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 3 && fLR <= 20f && fLR > 10f) // 좌중간 - 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 4 && fLR <= 10f && fLR > -10f) // 중견수 - 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 5 && fLR <= -10f && fLR > -20f) // 우중간 - 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 6 && fLR <= -20f && fLR > -30f) // 우측필드 - 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 7 && fLR <= -30f) // 우측 파울선- 2루타
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                            else
                            {
                                // Balls past outFieldDistance, or with LHValue above 10, land
                                // here. Below bigHitDistance, Params 8, 10 and 12 match LRValue
                                // below -23, in [-9, 9), and at 23 or more; at or beyond it,
                                // Params 9, 11 and 13 use the same bands.
                                if (gameMgr.gameInfo.impactDistance < GameGlobal.Inst.bigHitDistance) // 일반 담장 타구
                                {
                                    if (cList[i].Param == 8 && fLR < -23f) // 좌측 파울선(일반 담장)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                    else if (cList[i].Param == 10 && fLR >= -9 && fLR < 9f) // 중견수(일반 담장)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                    else if (cList[i].Param == 12 && fLR >= 23f) // 우측 파울선(일반 담장)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                }
                                else if (gameMgr.gameInfo.impactDistance >= GameGlobal.Inst.bigHitDistance) // 큰 담장 타구
                                {
                                    if (cList[i].Param == 9 && fLR < -23f) // 좌측 파울선(큰 담장)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                    else if (cList[i].Param == 11 && fLR >= -9 && fLR < 9f) // 중견수(큰 담장)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                    else if (cList[i].Param == 13 && fLR >= 23f) // 우측 파울선(큰 담장)
                                    {
                                        selectFileName.Add(cList[i].FileName);
                                    }
                                }

                                // This chain runs after the distance chain for every ball in this
                                // branch. Params 14 and 15 take LRValue in [-23, -9) and [9, 23),
                                // and 16 and 17 take below -40 and above 40. Example: LR -50 short
                                // of bigHitDistance matches both a Param 8 row and a Param 16 row.
                                if (cList[i].Param == 14 && fLR >= -23 && fLR < -9f) // 좌측 파울선(담장 직격)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 15 && fLR >= 9f && fLR < 23f) // 중견수(담장 직격)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 16 && fLR < -40f) // 좌측 파울선(파울선 앞)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                                else if (cList[i].Param == 17 && fLR > 40f) // 우측 파울선(파울선 앞)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                        }
                    }
                    break;

                // 홈런 결과
                case CommentatorCheckType.Homerun:

                    // Counts the runners on base at the moment the check runs. Params 1 to 4 match
                    // 0 to 3 runners, and Param 0 matches any count.
                    var homerunRunners = gameMgr.playerMgr.GetRunnerCount();

                    if (cList[i].Param == 0)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 1 && homerunRunners == 0)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 2 && homerunRunners == 1)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 3 && homerunRunners == 2)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    else if (cList[i].Param == 4 && homerunRunners == 3)
                    {
                        selectFileName.Add(cList[i].FileName);
                    }
                    break;

                //파울볼의 종류
                case CommentatorCheckType.FoulCall:
                    {
                        // Param 0 always matches and Param 1 needs a FlyOut. Params 2 to 4 use the
                        // same LRValue bands as FoulDirection's Params 0 to 2. A Param 1 row
                        // without a FlyOut falls through to the band checks and matches nothing.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && gameMgr.gameInfo.hitResult == HitResult.FlyOut)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else
                        {
                            float LRValue = gameMgr.gameInfo.LRValue;

                            if (cList[i].Param == 2 && LRValue <= -40f && LRValue > -100f)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 3 && LRValue >= 40f && LRValue < 100f)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 4)
                            {
                                if (LRValue <= -100f || LRValue >= 100f)
                                {
                                    selectFileName.Add(cList[i].FileName);
                                }
                            }
                        }
                    }
                    break;

                //수비 실책 체크
                case CommentatorCheckType.Error:
                    {
                        // Param 0 matches any error. Params 1 and 2 depend on whether the ball is
                        // a HitBall or a ThrowBall.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && gameMgr.ballMgr.ballType == BallType.HitBall)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 2 && gameMgr.ballMgr.ballType == BallType.ThrowBall)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //허슬 체크(기본심, 허슬, 혼신)
                case CommentatorCheckType.HustlePlay:
                    {
                        // Only Param 0 rows are ever added in this check.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1)
                        {
                        }
                    }
                    break;

                //수비수 송구 타겟 체크(1루, 2루, 3루, 홈, 중계중)
                case CommentatorCheckType.DefenderThrow:
                    {
                        // Param 0 matches without any lookup. Other Params fetch the throw
                        // target's defense player and compare its ActionBase: 1 to 5 stand for
                        // Base1, Base2, Base3, BaseH and Relay.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else 
                        {
                            var DA = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.ThrowTargetPlayer);

                            // With no defense player for the target, the row is dropped.
                            if (DA == null)
                                break;

                            if (cList[i].Param == 1 && DA.ActionBase == DEFENSE_ACTION_BASE.Base1)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 2 && DA.ActionBase == DEFENSE_ACTION_BASE.Base2)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 3 && DA.ActionBase == DEFENSE_ACTION_BASE.Base3)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 4 && DA.ActionBase == DEFENSE_ACTION_BASE.BaseH)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                            else if (cList[i].Param == 5 && DA.ActionBase == DEFENSE_ACTION_BASE.Relay)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                //수비수 송구 결과 체크
                case CommentatorCheckType.DefenderThrowResult:
                    {
                        // Param 0 always matches, Param 1 on TurnResult.Out, and Param 2 on Safe.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1 && gameMgr.gameInfo.turnResult == TurnResult.Out)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 2 && gameMgr.gameInfo.turnResult == TurnResult.Safe)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //주자 루타 결과 체크
                case CommentatorCheckType.HoldJudge:
                    {
                        // This check has no unconditional Param: Param 1 matches an Out, and Param
                        // 0 matches any other turn result.
                        if (gameMgr.gameInfo.turnResult == TurnResult.Out)
                        {
                            if (cList[i].Param == 1)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                        else
                        {
                            if (cList[i].Param == 0)
                            {
                                selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                //도루의 종류
                case CommentatorCheckType.Steal:
                    {
                        // Params 0, 1 and 2 follow the steal flags from first, second and third.
                        // Each row tests only its own flag, so when several steals happen at once,
                        // several rows can match.
                        if (gameMgr.gameInfo.stealInfo.steal1Bto2B && cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.stealInfo.steal2Bto3B && cList[i].Param == 1)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (gameMgr.gameInfo.stealInfo.steal3BtoHome && cList[i].Param == 2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;

                //도루결과 (어느 베이스에서 스틸을 체크해야 할지 모르니까 어떤 스틸이든 상관없이 실행해야하기때문에 따로 체크)
                case CommentatorCheckType.StealSuccess:
                    {
                        // Param 0 always matches.
                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                        else if (cList[i].Param == 1)
                        {
                            // For Param 1, finds the first runner, checking first, then second,
                            // then third base, who is on that base, has that base's steal flag set
                            // and is not out. Example: with runners on first and second and only
                            // steal2Bto3B set, the runner on first is discarded and the one on
                            // second is used.
                            Player runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);

                            if (runner != null)
                            {
                                if (gameMgr.gameInfo.stealInfo.steal1Bto2B == false || runner.aiAttack.isOut == true)
                                {
                                    runner = null;
                                }
                            }

                            if (runner == null)
                            {
                                runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);

                                if (runner != null)
                                {
                                    if (gameMgr.gameInfo.stealInfo.steal2Bto3B == false || runner.aiAttack.isOut == true)
                                    {
                                        runner = null;
                                    }
                                }
                            }

                            if (runner == null)
                            {
                                runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                                if (runner != null)
                                {
                                    if (gameMgr.gameInfo.stealInfo.steal3BtoHome == false || runner.aiAttack.isOut == true)
                                    {
                                        runner = null;
                                    }
                                }
                            }

                            if (runner != null)
                            {
                                // The runner found must have a C_Speed status of at least 80. If
                                // no runner qualifies, nothing is added.
                                if (runner.playerStatus.GetStatus(PlayerStatusType.C_Speed) >= 80)
                                    selectFileName.Add(cList[i].FileName);
                            }
                        }
                    }
                    break;

                //도루 실패(누가 던졌는지, 어디를 던졌는지 체크.)
                case CommentatorCheckType.StealFail:
                    {
                        // The lookup comes before the Param test, so a null result drops even
                        // Param 0 rows.
                        var DA = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.ThrowTargetPlayer);

                        if (DA == null)
                            break;

                        if (cList[i].Param == 0)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }

                        // Params 1 to 3 match a throw to Base2, Base3 or BaseH; no Param covers
                        // Base1. The ifs are separate, but a row still adds at most once because
                        // each test needs its own Param.
                        if (cList[i].Param == 1 && DA.ActionBase == DEFENSE_ACTION_BASE.Base2)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }

                        if (cList[i].Param == 2 && DA.ActionBase == DEFENSE_ACTION_BASE.Base3)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }

                        if (cList[i].Param == 3 && DA.ActionBase == DEFENSE_ACTION_BASE.BaseH)
                        {
                            selectFileName.Add(cList[i].FileName);
                        }
                    }
                    break;
            }
        }

        // With no matching row, the group contributes nothing to PlayCommentary.
        if (selectFileName.Count == 0)
        {
            return null;
        }
        else
        {
            
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count - 1 with equal odds. Example: three candidates give index 0, 1 or 2.
            int randNum = UnityEngine.Random.Range(0, selectFileName.Count);

            return selectFileName[randNum];
        }
    }
}
