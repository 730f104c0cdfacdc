/*
 * Shows the inning-change screen with both team banners, the score record, the inning indicator
 * and the first batters of the team about to bat. OnEnter first runs SetActive, and only when that
 * leaves the panel visible does Apply fill every part. All match data is read through properties
 * on the shared game manager at call time, so Apply shows whatever state the manager holds then.
 * InningInfo and NextBatter are serialized helpers, and each draws one part of the screen from the
 * values Apply hands it.
 */
using UnityEngine;
using Match;

public class GameActionInningChangeUI : UIBase, IGameStateUI
{
    [SerializeField] protected Unit.TeamInfoUI unit_Away;
    [SerializeField] protected Unit.TeamInfoUI unit_Home;
    [SerializeField] protected MatchScoreRecordUI match_ScoreRec;
    [SerializeField] protected InningInfo inningInfos;
    [SerializeField] protected NextBatter[] nextBatters;
    [SerializeField] protected GameObject prefab_Card;

    [System.Serializable]
    public class InningInfo
    {
        public UILabel label_Inning;
        public UISprite sprite_TopInning;
        public UISprite sprite_BotInning;

        public void Apply(GameScore gameScore)
        {
            if (label_Inning != null)
            {
                // The label shows the coming inning, so it goes up by one only after a Bottom
                // half: the bottom of the 3rd shows 4, while the top of the 3rd shows 3.
                UIUtil.SetLabel(label_Inning, gameScore.inningType == InningType.Bottom ? gameScore.inning + 1 : gameScore.inning);
            }

            if (sprite_TopInning != null)
            {
                // The sprites mark the half about to start: after a Bottom half the top sprite is
                // lit, and after a Top half the bottom sprite is lit.
                UIUtil.SetActive(sprite_TopInning, gameScore.inningType == InningType.Bottom);
            }
            if (sprite_BotInning != null)
            {
                UIUtil.SetActive(sprite_BotInning, gameScore.inningType == InningType.Top);
            }
        }
    }

    [System.Serializable]
    public class NextBatter
    {
        public GameObject object_CardRoot;
        public UILabel label_Record;

        public SmallCardItem smallCardItem { get; set; }
        bool isTutorial { get { return Instance.gameMgr.isTutorial; } }

        public void Apply(Player player, GameObject goPrefab)
        {
            // The card is created on the first Apply only and is reused on every later call.
            if (smallCardItem == null)
                smallCardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, goPrefab);

            if (smallCardItem != null)
            {
                // In tutorial games the card is drawn from the player's base data alone rather
                // than from the full match player.
                if (isTutorial)
                {
                    smallCardItem.Apply(player.playerBase);
                }
                else
                {
                    smallCardItem.Apply(player);
                }
                smallCardItem.SetConditionActive(true);
            }

            if (label_Record != null)
            {
                int nAB = player != null && player.batterRec != null ? player.batterRec.AB : 0;
                int nHit = player != null && player.batterRec != null ? player.batterRec.HIT : 0;

                // The record text is the one-based batting slot plus a localized suffix, followed
                // by hits over at-bats. For example, batter_idx 2 with 1 hit in 3 at-bats gives
                // "3<suffix>(1/3)".
                string sPos = string.Format("{0}{1}", player.lineupData.batter_idx + 1, Manage.Utility.GetString(910019));
                string sRecord = string.Format("{0}({1}/{2})", sPos, nHit, nAB);

                UIUtil.SetLabel(label_Record, sRecord);
            }
        }
    }

    Match.GameManager gameMgr { get { return Instance.gameMgr; } }
    GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    Team offenceTeam { get { return gameMgr.attackTeam; } }
    /// <summary>
    /// The team now on defense is the one that bats once the inning changes, so the next-batter row
    /// is built from it.
    /// </summary>
    Team nextOffenceTeam { get { return gameMgr.defenseTeam; } }

    Team awayTeam { get { return gameMgr.awayTeam; } }
    Team homeTeam { get { return gameMgr.homeTeam; } }

    public void Apply()
    {
        if (unit_Away != null)
        {
            unit_Away.Apply(awayTeam.teamInfo);
            unit_Away.SetTeamSubColorFromTeamID(awayTeam.teamInfo.teamID, 0.4f);
        }
        if (unit_Home != null)
        {
            unit_Home.Apply(homeTeam.teamInfo);
            unit_Home.SetTeamSubColorFromTeamID(homeTeam.teamInfo.teamID, 0.4f);
        }

        if (match_ScoreRec != null)
        {
            match_ScoreRec.Apply(gameScore);
        }
        if (inningInfos  != null)
        {
            inningInfos.Apply(gameScore);
        }

        if (nextBatters != null && nextBatters.Length > 0)
        {
            // The walk starts at the next team's current batting order and wraps from index 8 back
            // to 0, a nine-slot order. With order 7 and three slots, the row shows batters 7, 8
            // and 0.
            int nIndex = nextOffenceTeam.curBattingOrder;
            for (int i = 0; i < nextBatters.Length; ++i)
            {
                nextBatters[i].Apply(nextOffenceTeam.batters[nIndex], prefab_Card);

                nIndex++;
                if (nIndex > 8)
                    nIndex = 0;
            }
        }
    }

    public void OnEnter(Match.StateType state)
    {
		SetActive(state);
        if (!isActive)
            return;

        Apply();
    }

    public void OnUpdate(Match.StateType state) { }
    public void OnExit(Match.StateType state) { }

    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
		{
            case Match.StateType.ChangeInning:
                // The panel is shown for ChangeInning only outside turn-versus games; any other
                // state hides it.
                bActive = !gameMgr.isTurnVersus;
            break;
        }

        base.SetActive(bActive);
    }
}
