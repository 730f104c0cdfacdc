/*
 * Shows a rank-grade emblem, mark, top-rank number and class name for a versus mode, choosing the
 * grade from a point total through VersusUserGroupPointTBL. Callers either pass raw points, which
 * are turned into a table row via the mode type and then handed to the data-driven Apply, or pass
 * the row directly. The data-driven Apply also overwrites modeType from the row, so a later
 * points-only call uses that row's mode. A null row hides all four widgets.
 */
using UnityEngine;
using Manage;

[System.Serializable]
public class RankGradeIconUI
{
    public enum GameModeType
    {
        VsAction,
        VsSimul,
        Season,
    }

    [SerializeField] private GameModeType modeType;
    [SerializeField] private UISprite sprite_Icon;
    [SerializeField] private UISprite spriet_Mark;
    [SerializeField] private UILabel label_TopRank;
    [SerializeField] private UILabel label_Name;

    private bool isVersus { get { switch (modeType) { case GameModeType.VsAction: case GameModeType.VsSimul: return true; } return false; } }
    private bool isSeason { get { switch (modeType) { case GameModeType.Season: return true; } return false;} }

    public void Apply(GameModeType type, int point, int rank = 0)
    {
        SetGameModeType(type);
        Apply(point, rank);
    }

    public void Apply(int point, int rank = 0)
    {
        // Versus modes turn point into a grade row for their mode and reuse the data-driven Apply,
        // which also handles a null row.
        if (isVersus)
        {
            SetVersusMode(point, rank);
        }

        if (isSeason)
        {
            SetSeasonMode(point);
        }
    }

    public void Apply(VersusUserGroupPointData pointData, int rank = 0)
    {
        if (pointData != null)
        {
            SetActive(true);

            modeType = GetGameModeType(pointData.modeType);

            // If the emblem atlas cannot be set, the icon is hidden, but MakePixelPerfect still
            // runs on it.
            if(!Utility.SetGradeEmblemAtlas(sprite_Icon, pointData.classIcon, UnitEnum.IconSize.IconSize_64))
            {
                UIUtil.SetActive(sprite_Icon, false);
            }
            sprite_Icon.MakePixelPerfect();

            Utility.SetGradeEmblemAtlas(spriet_Mark, pointData.classMark_S, UnitEnum.IconSize.IconSize_64);
            spriet_Mark.MakePixelPerfect();

            // The rank number appears only for top-rank classes with 1 <= rank <= topCutRank; e.g.
            // topCutRank 100 and rank 37 shows 37, while rank 0 (the default) or 150 clears the
            // label.
            if (pointData.isTopRank && rank <= pointData.topCutRank && 0 < rank)
            {
                UIUtil.SetLabel(label_TopRank, rank);
            }
            else
            {
                UIUtil.SetLabel(label_TopRank, string.Empty);
            }

            UIUtil.SetLabel(label_Name, pointData.classNameStringID);
        }
        else
        {
            SetActive(false);
        }
    }

    public void SetActive(bool bActive)
    {
        UIUtil.SetActive(sprite_Icon, bActive);
        UIUtil.SetActive(spriet_Mark, bActive);
        UIUtil.SetActive(label_TopRank, bActive);
        UIUtil.SetActive(label_Name, bActive);
    }

    public void SetGameModeType(GameModeType type)
    {
        modeType = type;
    }

    private void SetVersusMode(int rankPoint, int rank = 0)
    {
        Versus.eModeType vsModeType = GetVsModeType();
        VersusUserGroupPointData pointData = VersusUserGroupPointTBL.GetData(vsModeType, rankPoint);

        Apply(pointData, rank);
    }

    private Versus.eModeType GetVsModeType()
    {
        switch (modeType)
        {
            case GameModeType.VsAction:
                return Versus.eModeType.Action;
            case GameModeType.VsSimul:
                return Versus.eModeType.Simulation;
        }

		// Season and any other type map to Max.
		return Versus.eModeType.Max;
    }

    private GameModeType GetGameModeType(Versus.eModeType type)
    {
        switch (type)
        {
            case Versus.eModeType.Action:
                return GameModeType.VsAction;
            case Versus.eModeType.Simulation:
                return GameModeType.VsSimul;
        }

        // Any mode other than Action or Simulation falls back to VsAction.
        return GameModeType.VsAction;
    }

    private void SetSeasonMode(int point)
    { 
    
    }
}
