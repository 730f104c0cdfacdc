/*
 * Draws the batter and the three base runners on a minimap. Apply must run first: it measures the
 * stadium from the four base positions and the minimap from its widget. Those two sizes give the
 * scale that Refresh uses to map each player's foot position into minimap space. Slots 0 to 2 are
 * the runners on first, second and third, and slot 3 is the batter, who is drawn as a runner once
 * the batter starts running.
 */
using Match;
using UnityEngine;

namespace GameUI
{
    public class MinimapUI : UIBase
    {
        [SerializeField] private UIWidget widget_Minimap;
        [SerializeField] private MinimapItemUI[] item_MinimapItem;

        public Vector2 stadiumSize { get; private set; }
        public Vector2 minimapSize { get; private set; }
        public Vector2 minimapHB { get; private set; }

        private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
        
        public void Apply()
        {
            Init();

            Vector3[] basePosition = new Vector3[4];
            for (int i = 0; i < 4; ++i) {
                basePosition[i] = Match.Utility.GetBasePos((Match.BaseType)i);
            }

            // Width is the x span between bases 0 and 2, and height is the z span between bases 1
            // and 3; both must be nonzero for the scale in SetRunnerPosition.
            float mW = basePosition[0].x - basePosition[2].x;
            float mH = basePosition[1].z - basePosition[3].z;
            stadiumSize = new Vector2(mW, mH);

            if (widget_Minimap != null) {
                // Without the widget, minimapSize stays zero and every runner maps to the origin.
                minimapSize = new Vector2((float)widget_Minimap.width, (float)widget_Minimap.height);
                minimapHB = widget_Minimap.transform.localPosition;
            }
        }

        public void Refresh()
        {
            SetBatterPlayer(gameMgr.attackTeam.curBatter);
            SetBatterPosition(gameMgr.attackTeam.curBatter);

            SetRunnerPlayer(0, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
            SetRunnerPosition(0, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));

            SetRunnerPlayer(1, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
            SetRunnerPosition(1, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));

            SetRunnerPlayer(2, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
            SetRunnerPosition(2, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
        }

        public void SetBatterPlayer(Player batter)
        {
            if (batter == null || batter.aiAttack == null || IsAvailable() == false || IsAvailable(3) == false) {
                item_MinimapItem[3].isActive = false;
                return;
            }

            // Relies on the AttackStatus order: any status before run still counts as batting.
            if (batter.aiAttack.GetActionStatus() < AttackStatus.run) {
                item_MinimapItem[3].isActive = true;
                item_MinimapItem[3].SetBatter();
            } else {
                SetRunnerPlayer(3, batter);
            }
        }

        public void SetBatterPosition(Player batter)
        {
            if (batter == null || batter.aiAttack == null || IsAvailable() == false || IsAvailable(3) == false) {
                item_MinimapItem[3].isActive = false;
                return;
            }

            if (batter.aiAttack.GetActionStatus() < AttackStatus.run) {
                item_MinimapItem[3].isActive = true;
                // The batter is pinned to the minimap origin rather than placed at the batter's
                // world position.
                item_MinimapItem[3].SetPosition(Vector2.zero);
            } else {
                SetRunnerPosition(3, batter);
            }
        }

        public void SetRunnerPlayer(int nBase, Player runner)
        {
            if (runner == null || runner.aiAttack == null ||
                IsAvailable() == false || IsAvailable(nBase) == false || IsShowRunner(runner) == false) {
                item_MinimapItem[nBase].isActive = false;
                return;
            }

            item_MinimapItem[nBase].isActive = true;
            item_MinimapItem[nBase].SetRunner();
            item_MinimapItem[nBase].SetStat(Mathf.RoundToInt(runner.playerStatus.GetStatus(PlayerStatusType.C_Speed)));
        }

        public void SetRunnerPosition(int nBase, Player runner)
        {
            if (runner == null || runner.aiAttack == null ||
                IsAvailable() == false || IsAvailable(nBase) == false || IsShowRunner(runner) == false) {
                item_MinimapItem[nBase].isActive = false;
                return;
            }

            item_MinimapItem[nBase].isActive = true;

            Vector3 pos = runner.GetFootStepPos();
            // World x and z scale independently to minimap x and y: a stadium width of 100 and a
            // minimap width of 200 turn a foot x of 10 into 20. The Vector2 widens to a Vector3
            // with z set to 0.
            Vector3 position = new Vector2(pos.x * (minimapSize.x / stadiumSize.x), pos.z * (minimapSize.y / stadiumSize.y));

            item_MinimapItem[nBase].SetPosition(position);
        }

        private bool IsAvailable() {
            return item_MinimapItem != null && item_MinimapItem.Length > 0;
        }

        private bool IsAvailable(int nBase) {
            if (item_MinimapItem.Length <= nBase || item_MinimapItem[nBase] == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads aiAttack without a null check; every caller has already checked it.
        /// </summary>
        private bool IsShowRunner(Player runner)
        {
            if (runner == null) {
                return false;
            }

            if (runner.aiAttack.isOut || runner.aiAttack.isScore) {
                return false;
            } else if (runner.runState == E_RUN_STATE.OnBatterBox) {
                return false;
            }
            return true;
        }
    }
}
