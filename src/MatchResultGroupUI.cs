/*
 * Builds and tears down the match-result screen's sub-panels. Each of the eight nested group
 * classes pairs a scene root with a prefab and creates one panel type from its own "Match/..."
 * resource path. Init and Clear on the outer class fan out to every group in a fixed order. The
 * groups share no state: each owns only the panel reference it created. A group whose root is
 * unassigned creates nothing and is skipped again on Clear.
 */
using System;
using UnityEngine;
using Unit;

public class MatchResultGroupUI : UIBase
{
    #region inner_class
    /// <summary>
    /// Serialized in the inspector, so the group exists before Init runs; only its uiObject is
    /// filled at runtime.
    /// </summary>
    [SerializeField]
    protected ResultBoardGroup groupResultBoard;
    /// <summary>
    /// Every group class below follows this shape: Init creates the panel under root_object,
    /// isValid reports whether that happened, and Clear releases it. Only the panel type and
    /// resource path change.
    /// </summary>
    [Serializable]
    public class ResultBoardGroup
    {
        /// <summary>
        /// Parent for the created panel; when left unassigned, Init does nothing and uiObject stays
        /// null.
        /// </summary>
        [SerializeField]
        private GameObject root_object;

        /// <summary>
        /// Set only by Init, so outside code can read the panel but cannot swap it.
        /// </summary>
        public MatchResultBoardUI uiObject { get; private set; }
        /// <summary>
        /// True only after Init ran with a root assigned and MakeUI returned a non-null object; it
        /// turns false again after Clear.
        /// </summary>
        public bool isValid { get { return (null != uiObject) ? true : false; } }

        /// <summary>
        /// Handed to UIResc together with the resource path; how the two are combined is left to
        /// UIResc and MakeUI.
        /// </summary>
        [SerializeField]
        private MatchResultBoardUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                // The call resolves to MakeUI on the outer class, so nested groups need no
                // instance of MatchResultGroupUI to build their panel.
                uiObject = MakeUI<MatchResultBoardUI>(root_object, new UIResc("Match/MatchResultBoardUI", prefab_object));
            }
        }

        /// <summary>
        /// The reference is set to null after the panel's own Clear, so calling Clear twice, or
        /// before Init, does nothing.
        /// </summary>
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// Same pattern as the result board group, but it holds the score board panel.
    /// </summary>
    [SerializeField]
    protected ScoreBoardGroup groupScoreBoard;
    [Serializable]
    public class ScoreBoardGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchScoreBoardUI uiObject { get; private set; }
        public bool isValid { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchScoreBoardUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchScoreBoardUI>(root_object, new UIResc("Match/MatchScoreBoardUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// Same pattern, for the panel that lists winning, losing, save and hold pitchers.
    /// </summary>
    [SerializeField]
    protected PitcherRecGroup groupPitcherRec;
    [Serializable]
    public class PitcherRecGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchResultPitcherUI uiObject { get; private set; }
        public bool isValid { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchResultPitcherUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultPitcherUI>(root_object, new UIResc("Match/MatchResultPitcherUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// Same pattern, for the team highlight-record panel.
    /// </summary>
    [SerializeField]
    protected MyTeamRecGroup groupMyTeamRec;
    [Serializable]
    public class MyTeamRecGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchResultTeamRecUI uiObject { get; private set; }
        public bool isValid { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchResultTeamRecUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultTeamRecUI>(root_object, new UIResc("Match/MatchResultTeamRecUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// Same pattern, for the versus grade panel.
    /// </summary>
    [SerializeField]
    protected VersusGradeGroup groupVersusGrade;
    [Serializable]
    public class VersusGradeGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchResultVsGradeUI uiObject { get; private set; }
        public bool isValid { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchResultVsGradeUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultVsGradeUI>(root_object, new UIResc("Match/MatchResultVsGradeUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [SerializeField]
    protected VersusGradeEffGroup groupVersusEffGrade;
    /// <summary>
    /// This group and the two after it expose isVaild, spelled as it stands, rather than isValid,
    /// so callers must use that exact name.
    /// </summary>
    [Serializable]
    public class VersusGradeEffGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchResultVsEffGradeUI uiObject { get; private set; }
        public bool isVaild { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchResultVsEffGradeUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultVsEffGradeUI>(root_object, new UIResc("Match/MatchResultVsEffGradeUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// Same pattern, for the versus point grade panel.
    /// </summary>
    [SerializeField]
    protected VersusPointGradeGroup groupVersusPointGrade;
    [Serializable]
    public class VersusPointGradeGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchResultVsPointGradeUI uiObject { get; private set; }
        public bool isVaild { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchResultVsPointGradeUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultVsPointGradeUI>(root_object, new UIResc("Match/MatchResultVsPointGradeUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// Same pattern, for the club occupy result panel.
    /// </summary>
    [SerializeField]
    protected ClubOccupyResultGroup groupClubOccupyResult;
    [Serializable]
    public class ClubOccupyResultGroup
    {
        [SerializeField]
        private GameObject root_object;

        public MatchResultClubOccupyUI uiObject { get; private set; }
        public bool isVaild { get { return (null != uiObject) ? true : false; } }

        [SerializeField]
        private MatchResultClubOccupyUI prefab_object;

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultClubOccupyUI>(root_object, new UIResc("Match/MatchResultClubOccupyUI", prefab_object));
            }
        }

        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }
    #endregion

    #region Override_Method
    /// <summary>
    /// The base class is initialised before any group builds its panel; the groups are then created
    /// in declaration order.
    /// </summary>
    public override void Init()
    {
        base.Init();

        groupResultBoard.Init();
        groupScoreBoard.Init();
        groupPitcherRec.Init();
        groupMyTeamRec.Init();
        groupVersusGrade.Init();
        groupVersusEffGrade.Init();
        groupVersusPointGrade.Init();
        groupClubOccupyResult.Init();
    }

    /// <summary>
    /// The groups are released first and base.Clear runs last, the reverse of the order Init uses.
    /// </summary>
    public override void Clear()
    {
        groupResultBoard.Clear();
        groupScoreBoard.Clear();
        groupPitcherRec.Clear();
        groupMyTeamRec.Clear();
        groupVersusGrade.Clear();
        groupVersusEffGrade.Clear();
        groupVersusPointGrade.Clear();
        groupClubOccupyResult.Clear();

        base.Clear();
    }
    #endregion
}
