/*
 * Builds and switches the sets of top-level match screens used by each kind of play module. Change
 * maps a module type to a group, GetUI builds that group once and caches it, and AddUI shares each
 * screen instance across groups by its resource path. State notifications from Enter, Update and
 * Exit go only to the current group. Destroy must run before leaving, so the screens made under
 * the main UI are removed and both caches are emptied.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 경기 모듈의 화면 : 모듈 종류마다 쓰는 최상위 경기 화면들을 만들어 두고, 상태가 바뀌면
    /// 지금 모듈의 화면들에게 알린다 (각 화면은 OnEnter 에서 스스로 켜고 끈다).
    /// 바꾸기 요청은 GameModule 과 같이 예약되고 force 면 바로 바뀐다.
    /// </summary>
    public class GameModuleUI
    {
        /// <summary>
        /// Max is the group with no screens: curGroup and nextGroup start there, and Change leaves
        /// curUI null for it.
        /// </summary>
        private enum UIGroup
        {
            Play,       // 직접 조작 (싱글, 네트워크, 점령전, 튜토리얼)
            View,       // 관전
            Simul,      // AI 경기
            TurnVersus, // 턴 대전
            Homerun,    // 홈런 더비/모드
            Max,
        }

        /// <summary>
        /// Groups that have been built, keyed by kind; each is made on first use and kept until
        /// Destroy.
        /// </summary>
        private Dictionary<UIGroup, GameStateUI> groups = new Dictionary<UIGroup, GameStateUI>();
        /// <summary>
        /// Every screen made so far, keyed by resource path. A screen listed in several groups,
        /// such as MatchBatterUI, exists once and is shared by all of them.
        /// </summary>
        private Dictionary<string, UIBase> uis = new Dictionary<string, UIBase>();

        private GameStateUI curUI { get; set; }
        private UIGroup curGroup = UIGroup.Max;
        /// <summary>
        /// Always holds the group of the latest Change request, even when that request is not
        /// applied.
        /// </summary>
        private UIGroup nextGroup = UIGroup.Max;

        /// <summary>
        /// Any module type without a case falls to Play, while PlayModuleType.Max maps to the empty
        /// Max group.
        /// </summary>
        private static UIGroup GetGroup(PlayModuleType type)
        {
            switch (type)
            {
                case PlayModuleType.SingleView:
                case PlayModuleType.NetworkView:
                case PlayModuleType.ClubOccupyView:
                    return UIGroup.View;
                case PlayModuleType.SingleAI:
                case PlayModuleType.NetworkAI:
                case PlayModuleType.ClubOccupyAI:
                    return UIGroup.Simul;
                case PlayModuleType.TurnVersus:
                    return UIGroup.TurnVersus;
                case PlayModuleType.HomerunDerby:
                case PlayModuleType.HomerunMode:
                    return UIGroup.Homerun;
                case PlayModuleType.Max:
                    return UIGroup.Max;
            }
            return UIGroup.Play;
        }

        /// <summary>
        /// 화면 하나 : 모듈 사이에 같은 화면은 한 번만 만든다.
        /// </summary>
        private void AddUI<T>(GameStateUI group, string path) where T : UIBase, IGameStateUI
        {
            UIBase ui = null;
            // Only the first request for a path instantiates the prefab; later groups reuse the
            // cached instance. The third MakeUI argument is false for every screen.
            if (!uis.TryGetValue(path, out ui))
            {
                // Screens are parented to the main UI object when it exists; otherwise the root
                // passed is null.
                GameObject goRoot = (MainUI.main != null) ? MainUI.main.gameObject : null;
                ui = UIBase.MakeUI<T>(goRoot, new UIResc(path), false);
                uis.Add(path, ui);
            }
            // The group receives the shared cached instance, so one object can belong to several
            // groups at once.
            group.Add(ui as T);
        }

        private GameStateUI GetUI(UIGroup type)
        {
            GameStateUI group = null;
            // A group is built only once; later calls return the cached group holding the same
            // screen objects.
            if (groups.TryGetValue(type, out group))
                return group;

            group = new GameStateUI();
            switch (type)
            {
                case UIGroup.Play:
                    AddUI<MatchGameStartUI>(group, "Match/MatchGameStartUI");
                    AddUI<MatchOffenceLineupUI>(group, "Match/MatchOffenceLineupUI");
                    AddUI<MatchActionPlayUI>(group, "Match/MatchActionPlayUI");
                    AddUI<MatchPitcherUI>(group, "Match/MatchPitcherUI");
                    AddUI<MatchBatterUI>(group, "Match/MatchBatterUI");
                    AddUI<MatchRunnerUI>(group, "Match/MatchRunnerUI");
                    AddUI<MatchDefenderUI>(group, "Match/MatchDefenderUI");
                    AddUI<MatchControlTimerUI>(group, "Match/MatchControlTimerUI");
                    break;
                case UIGroup.View:
                    AddUI<MatchGameStartUI>(group, "Match/MatchGameStartUI");
                    AddUI<MatchOffenceLineupUI>(group, "Match/MatchOffenceLineupUI");
                    AddUI<MatchActionPlayUI>(group, "Match/MatchActionPlayUI");
                    break;
                case UIGroup.Simul:
                    AddUI<GameSimulMenuUI>(group, "Match/GameSimulMenuUI");
                    AddUI<GameSimulScoreBoardUI>(group, "Match/GameSimulScoreBoardUI");
                    AddUI<GameSimulLineupUI>(group, "Match/GameSimulLineupUI");
                    AddUI<GameSimulInningChangeUI>(group, "Match/GameSimulInningChangeUI");
                    AddUI<GameSimulChangeViewUI>(group, "Match/GameSimulChangeViewUI");
                    break;
                case UIGroup.TurnVersus:
                    AddUI<GameTurnVersusStartUI>(group, "Match/GameTurnVersusStartUI");
                    AddUI<MatchOffenceLineupUI>(group, "Match/MatchOffenceLineupUI");
                    AddUI<GameVersusPlayUI>(group, "Match/GameVersusPlayUI");
                    AddUI<MatchPitcherUI>(group, "Match/MatchPitcherUI");
                    AddUI<MatchBatterUI>(group, "Match/MatchBatterUI");
                    AddUI<MatchRunnerUI>(group, "Match/MatchRunnerUI");
                    AddUI<MatchDefenderUI>(group, "Match/MatchDefenderUI");
                    AddUI<GameTurnVersusResultUI>(group, "Match/GameTurnVersusResultUI");
                    break;
                case UIGroup.Homerun:
                    AddUI<GameHRModePlayUI>(group, "Match/GameHRModePlayUI");
                    AddUI<MatchBatterUI>(group, "Match/MatchBatterUI");
                    break;
            }

            // A kind with no case, such as Max, still caches an empty group here.
            groups.Add(type, group);
            return group;
        }

        public void Change(PlayModuleType type, bool force = false)
        {
            nextGroup = GetGroup(type);
            // While a group is active, a call that is not forced only records nextGroup. Only the
            // first call (curUI null) or a forced call switches groups.
            if (curUI != null && !force)
                return;

            // A forced request for the group already showing does nothing, so its screens are not
            // reset.
            if (curGroup == nextGroup && curUI != null)
                return;

            // Captured before curUI is replaced. It is true only when screens were already
            // showing, which means a switch during the match rather than the first setup.
            bool playing = curUI != null;
            curGroup = nextGroup;
            curUI = (curGroup != UIGroup.Max) ? GetUI(curGroup) : null;
            // 경기 중에 바뀌면 지난 화면들을 닫고 새 화면들이 지금 상태에 들어간다 (각 화면은 OnEnter 에서 스스로 켠다)
            if (playing && curUI != null)
            {
                // Every cached screen is turned off, including screens shared with the new group,
                // and OnEnter then turns on the ones it needs. For example, going from Play to
                // View hides MatchPitcherUI and the other Play-only screens; MatchGameStartUI
                // comes back only if its OnEnter shows it for the current state.
                foreach (UIBase ui in uis.Values)
                    ui.SetActive(false);
                curUI.OnEnter(Instance.gameMgr.GetGameState());
            }
        }

        /// <summary>
        /// 경기가 끝나 씬을 떠날 때 : 만든 화면을 모두 지운다 (메인 UI 아래에 만들었으므로 씬과 함께 사라지지 않는다).
        /// </summary>
        public void Destroy()
        {
            // Each instance is destroyed once, even if several groups share it, because uis holds
            // each path only once.
            foreach (UIBase ui in uis.Values)
                UIBase.DestroyUI(ui);
            uis.Clear();
            groups.Clear();
            curUI = null;
            // Back to Max, so the next Change is handled as a fresh first call and rebuilds the
            // groups.
            curGroup = UIGroup.Max;
            nextGroup = UIGroup.Max;
        }

        public void Enter(StateType state)
        {
            // Enter, Update and Exit do nothing while no group is active: before the first Change,
            // for the Max group, or after Destroy.
            if (curUI != null) curUI.OnEnter(state);
        }

        public void Update(StateType state)
        {
            if (curUI != null) curUI.OnUpdate(state);
        }

        public void Exit(StateType state)
        {
            if (curUI != null) curUI.OnExit(state);
        }
    }
}
