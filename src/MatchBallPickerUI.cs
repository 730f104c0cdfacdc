/*
 * Draws the pitch marker that follows the ball from release to the plate, along with an optional
 * batting-guide ring, a timing box and a result panel giving pitch type and speed. The game state
 * drives it. ThrowStart places the marker, Throw shows it, OnUpdate moves and resizes it each
 * Throw frame, and ThrowEnd or TurnEnd hide it and show the result. Where the marker sits and its
 * colour depend on the release quality in gameInfo.pitchRelease. Whether the batting guide may
 * appear is read once in Init from the season batting-guide table.
 */
using UnityEngine;

public class MatchBallPickerUI : UIBase, Match.IGameStateUI
{
    enum BallState
    {
        Start,
        Move,
        Invisible,
        End,
    }

    [SerializeField]
    UISprite        sprite_Picker;
    [SerializeField]
    UISprite        sprite_Timing;
    [SerializeField]
    GameObject      object_Result;
    [SerializeField]
    UILabel         label_BallType;
    [SerializeField]
    UILabel         label_BallSpeed;
    [SerializeField]
    UISprite        sprite_BattingGuide;

    bool    autoBattingGuide = false;
    bool    manualBattingGuide = false;

    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public BallManager ballMgr
    {
        get { return gameMgr.ballMgr; }
    }

    public Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    public override void Init()
    {
        base.Init();

        if (sprite_Timing != null)
        {
            UIUtil.SetActive(sprite_Timing, false);
        }

        // Outside season mode, or with no table row for the level, both guide flags stay false and
        // the batting guide is never shown.
        var seasonModeInfo = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        if (seasonModeInfo != null)
        {
            SeasonBattingGuideData data = SeasonBattingGuideTBL.GetData(seasonModeInfo.seasonLevel);
            if (data != null)
            {
                autoBattingGuide = data.autoBattingGuide;
                manualBattingGuide = data.manualBattingGuide;
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The marker and the result panel always move together. z is zeroed so both stay on the UI
    /// plane.
    /// </summary>
    void SetPosition(Vector3 position)
    {
        Vector3 pos = Match.GameUtil.WorldToNGUIWorld(position);
        pos.z = 0;

        if (sprite_Picker != null)
        {
            sprite_Picker.transform.position = pos;
        }

        if (object_Result != null)
        {
            object_Result.transform.position = pos;
        }
    }

    /// <summary>
    /// Scales the guide by how far the ball has travelled compared with the spline's start depth.
    /// With a start z of 18 and a ball z of 9 the scale is 0.5. Below 0.17 (ball z under about 3 in
    /// that example) the scale stops updating and keeps its last value. Nothing changes unless both
    /// depths are positive.
    /// </summary>
    void SetBattingGuide()
    {
        if (null != sprite_BattingGuide)
        {
            Vector3 ZeroPos = ballMgr.splineBall.FindPosition(0f);

            float fCurZ = ballMgr.GetBallPos().z;
            if (ZeroPos.z > 0 && fCurZ > 0)
            {
                float fScale = fCurZ / ZeroPos.z;

                if (0.17 <= fScale)
                {
                    sprite_BattingGuide.transform.localScale = new Vector3(fScale, fScale, fScale);
                }
            }
        }
    }

    /// <summary>
    /// The marker's alpha is always fixed at 150/255, whatever the alpha of the colour passed in.
    /// </summary>
    void SetColor(Color color)
    {
        if (sprite_Picker != null)
        {
            UIUtil.SetColor(sprite_Picker, color.r, color.g, color.b, 150 / 255f);
        }
    }

    void SetBall()
    {
        // ball type
        if (label_BallType != null)
        {
            // A negative pitch ID clears the pitch-type text.
            if (gameInfo.pitchID < 0)
            {
                UIUtil.SetLabel(label_BallType, string.Empty);
            }
            else
            {
                if (Config.isSYVIZO == true)
                {
                    UIUtil.SetLabel(label_BallType, Manage.Utility.GetPitchTypeString(gameInfo.pitchID));
                }
                else
                {
                    UIUtil.SetLabel(label_BallType, Manage.Utility.GetPitchTypeEngString(gameInfo.pitchID));
                }
            }
        }

        // ball speed
        if (label_BallSpeed != null)
        {
            // Configurations other than CYVERA show the CalcPitchSpeedForUI value as is, with the
            // other unit string.
            int speed = Match.GameUtil.CalcPitchSpeedForUI(gameMgr.gameInfo.ballSpeed);
            // CYVERA KPH(km/h) 단위로 변경
            if (Config.isCYVERA == true)
            {
                speed = Match.GameUtil.ConvertMileToKM(speed);
                UIUtil.SetLabel(label_BallSpeed, string.Format("{0} {1}", speed, Manage.Utility.GetString(910126)));
            }
            else
            {
                UIUtil.SetLabel(label_BallSpeed, string.Format("{0} {1}", speed, Manage.Utility.GetString(910060)));
            }
        }
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (isActive == false)
            return;

        switch (state)
        {
        case Match.StateType.ThrowStart:

            if (object_Result != null)
            {
                UIUtil.SetActive(object_Result, false);
            }

            if (sprite_Picker != null)
            {
                // At release the marker is shown only when the local side is pitching; the Throw
                // branch then shows it to either side.
                UIUtil.SetActive(sprite_Picker, gameMgr.defenseTeam.isMyTeam ? true : false);
            }

            // 타격 가이드
            if (sprite_BattingGuide != null)
            {
                UIUtil.SetActive(sprite_BattingGuide, false);
            }

            // A Best release starts the marker at the pitch indicator in Color_07, and every other
            // release starts it at the spline's start point in Color_15.
            switch (gameInfo.pitchRelease)
            {
            case Match.PitchRelease.Fail:
            case Match.PitchRelease.Normal:
            case Match.PitchRelease.Power:

                SetPosition(gameMgr.ballMgr.splineZeroPos);
                SetColor(CustomColor.Color_15);

                break;
            case Match.PitchRelease.Best:
                SetPosition(gameInfo.pitchIndicatorPos);
                SetColor(CustomColor.Color_07);
                break;
            }
            break;
        case Match.StateType.Throw:

            if (sprite_Picker != null)
            {
                UIUtil.SetActive(sprite_Picker, true);
            }

            // 타격 커서 노출 값 처리
            if (gameMgr.isAutoTracking == true && autoBattingGuide == true || gameMgr.isAutoTracking == false && manualBattingGuide == true)
            {
                // 타격 가이드 스프라이트 활성화
                if (sprite_BattingGuide != null && ballMgr.ballType == BallType.PitchBall)
                {
                    UIUtil.SetActive(sprite_BattingGuide, true);

                    Vector3 vPosition = Match.GameUtil.WorldToNGUIWorld(ballMgr.splineZeroPos);
                    sprite_BattingGuide.transform.position = vPosition;
                }
            }

            switch (gameInfo.pitchRelease)
            {
            case Match.PitchRelease.Fail:
                if (sprite_Timing != null)
                {
                    // The timing box is shown only for a failed release when the local side is
                    // batting.
                    UIUtil.SetActive(sprite_Timing, gameMgr.attackTeam.isMyTeam ? true : false);
                }

                SetPosition(gameMgr.ballMgr.splineZeroPos);
                SetColor(CustomColor.Color_15);

                break;
            case Match.PitchRelease.Normal:
            case Match.PitchRelease.Power:

                SetPosition(gameMgr.ballMgr.splineZeroPos);
                SetColor(CustomColor.Color_15);

                break;
            case Match.PitchRelease.Best:

                // Colour is not set here, so a Best pitch keeps the Color_07 set at ThrowStart. If
                // no picking position is found, the marker stays where it is.
                Vector3 position;
                if (Match.GameUtil.GetBallPickingPosition(gameInfo.pitchIndicatorPos,
                    gameMgr.ballMgr.splineZeroPos, out position) == true)
                {
                    SetPosition(position);
                }

                break;
            }

            break;
        case Match.StateType.ThrowEnd:
        case Match.StateType.TurnEnd:

            if (sprite_Timing != null)
            {
                UIUtil.SetActive(sprite_Timing, false);
            }

            if (sprite_Picker != null)
            {
                UIUtil.SetActive(sprite_Picker, false);
            }

            // 타격 가이드
            if (sprite_BattingGuide != null)
            {
                UIUtil.SetActive(sprite_BattingGuide, false);
            }
            
            
            // The result panel shares the marker's position, so it is moved back to the spline
            // start and recoloured after the pitch text is filled.
            if (object_Result != null)
            {
                UIUtil.SetActive(object_Result, true);
            }

            SetBall();
            SetPosition(gameMgr.ballMgr.splineZeroPos);
            SetColor(CustomColor.Color_15);

            break;
        }
    }

    /// <summary>
    /// Runs only during Throw. The guide is rescaled every frame, and the timing box size or the
    /// Best marker position is also updated. Normal and Power releases keep a fixed marker.
    /// </summary>
    public void OnUpdate(Match.StateType state)
    {
        if (state != Match.StateType.Throw) return;

        SetBattingGuide();

        switch (gameInfo.pitchRelease)
        {
        case Match.PitchRelease.Fail:

            if (sprite_Timing != null)
            {
                Vector2 size = Match.GameUtil.CalcBatterTimingSize();
                // Absolute values are taken so that a negative size component still gives a
                // positive widget size.
                sprite_Timing.width = Mathf.RoundToInt(Mathf.Abs(size.x));
                sprite_Timing.height = Mathf.RoundToInt(Mathf.Abs(size.y));
            }

            break;
        case Match.PitchRelease.Best:

            Vector3 position;
            if (Match.GameUtil.GetBallPickingPosition(gameInfo.pitchIndicatorPos,
                gameMgr.ballMgr.splineZeroPos, out position) == true)
            {
                SetPosition(position);
            }

            break;
        }
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        // During the throw the picker hides when the hit result is Balls. At ThrowEnd it stays
        // only for a called Ball or Strike. At TurnEnd it keeps whatever visibility ThrowEnd left,
        // so the TurnEnd cleanup runs only when it was already showing. Every other state hides
        // it.
        switch (state)
        {
        case Match.StateType.ThrowStart:
        case Match.StateType.Throw:
            bActive = (gameInfo.hitResult == Match.HitResult.Balls) ? false : true;
            break;
        case Match.StateType.ThrowEnd:
            bActive = (gameInfo.hitResult == Match.HitResult.Ball || gameInfo.hitResult == Match.HitResult.Strike) ? true : false;
            break;

        case Match.StateType.TurnEnd:
            bActive = isActive;
            break;
        }

        this.SetActive(bActive);
    }
}
