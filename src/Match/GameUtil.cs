/*
 * Static helpers for the match. They convert points between the game camera, the NGUI UI camera
 * and screen space, and scale sizes against an 800 by 480 reference screen. They also classify
 * fielding positions and map pitch and swing data to the values the UI shows. Several members
 * reach the live match through Match.Instance.gameMgr, so they work only once a match with its
 * cameras, ball and defense team exists.
 */
using UnityEngine;


namespace Match
{
    public static class GameUtil
    {
        public static Vector3 aiSimulPitchStart = new Vector3(0.0f, 1.7f, 18.0f);

        // private fields
        static Camera uiCam { get { return UIManager.uiMainMgr.uiCamera; } }
        static Camera gameCam { get { return Match.Instance.gameMgr.gameCamera.camera; } }

        // public properties
        public static float resolutionMax
        {
            // Screen-to-reference scale per axis, taking the larger one; on 1920 by 1080 the
            // height gives 2.25 and the width 2.4, so this returns 2.4.
            get { return Mathf.Max((float)Screen.height / 480.0f, (float)Screen.width / 800.0f); }
        }

        public static float resolutionMin
        {
            // The smaller axis scale; on 1920 by 1080 this is 2.25, and it is used to turn screen
            // pixels into reference units.
            get { return Mathf.Min((float)Screen.height / 480.0f, (float)Screen.width / 800.0f); }
        }

        public static float resolutionToNGUI
        {
            get { return resolutionMin * 1.0f; }
        }

        public static float resolutionToWorld
        {
            // The reciprocal of resolutionMin: on 1920 by 1080, max(480/1080, 800/1920) is 0.444,
            // which is 1/2.25.
            get { return Mathf.Max((480.0f / Screen.height), (800.0f / Screen.width)); }
        }

        // public methods
        public static Vector2 GameWorldToScreen(Vector3 position)
        {
            return gameCam.WorldToScreenPoint(position);
        }

        public static Vector3 ScreenToGameWorld(Vector3 position)
        {
            return gameCam.ScreenToWorldPoint(position);
        }

        public static Vector2 NGUIWorldToScreen(Vector3 position)
        {
            return uiCam.WorldToScreenPoint(position);
        }
        public static Vector3 ScreenToNGUIWorld(Vector3 position)
        {
            return uiCam.ScreenToWorldPoint(position);
        }

        public static Vector3 WorldToNGUIWorld(Vector3 position)
        {
            // Projects through the game camera and back through the UI camera; z is zeroed so the
            // point lies on the UI plane.
            Vector3 ret = NGUIMath.WorldToLocalPoint(position, gameCam, uiCam, null);
            ret.z = 0f;

            return ret;
        }

        public static Vector3 NGUIWorldToWorld(Vector3 position)
        {
            // The z set here is the game camera's screen depth of the world origin; x and y then
            // pass through the UI camera's screen space into the game world.
            position.z = gameCam.WorldToScreenPoint(Vector3.zero).z;
            var screenPos = uiCam.WorldToScreenPoint(position);     // ngui screen pos
            var worldPos = GameUtil.ScreenToGameWorld(screenPos);   // unity game world pos
            return worldPos;
        }

        /// <summary>
        /// Multiplies by 0.621371 and rounds to the nearest integer, so 150 gives 93.
        /// </summary>
        public static int ConvertMileToKM(float km)
        {
            return Mathf.RoundToInt(km * 0.621371f);
        }

        public static Rect GetStrikeZoneSize()
        {
            // Corners of the zone at z 0, centred on x 0 and on the zone centre's y.
            Vector3 left_bottom = new Vector3(-Utility.strikeZoneSize.width * 0.5f, Utility.strikeZoneCenter.y - (Utility.strikeZoneSize.height * 0.5f), 0.0f);
            Vector3 right_top = new Vector3(Utility.strikeZoneSize.width * 0.5f, Utility.strikeZoneCenter.y + (Utility.strikeZoneSize.height * 0.5f), 0.0f);

            Vector3 screen_left_bottom = GameWorldToScreen(left_bottom);
            Vector3 screen_right_top = GameWorldToScreen(right_top);

            Vector3 temp = GameUtil.WorldToNGUIWorld(Utility.strikeZoneCenter);

            // Position is the zone centre in UI coordinates; width and height are the projected
            // pixel span divided by resolutionMin, so a 90 pixel span at 2.25 becomes 40.
            return new Rect(temp.x, temp.y, (screen_right_top.x - screen_left_bottom.x) / resolutionMin, (screen_right_top.y - screen_left_bottom.y) / resolutionMin);
        }

        public static bool IsInFielder(E_PLAYER_POSITION position)
        {
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsOutFielder(E_PLAYER_POSITION position)
        {
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsStrike(Vector3 pos)
        {
            // The zone is recalculated on every call before the test, and Rect.Contains with a
            // Vector3 tests only x and y.
            Utility.CalcStrikeZone();

            return Utility.strikeZoneSize.Contains(pos);
        }

        public static bool GetBallPickingPosition(Vector2 start, Vector2 end, out Vector3 position)
        {
            // A ball with negative z gives no position.
            if(Match.Instance.gameMgr.ballMgr.ballObject.transform.position.z < 0.0f)
            {
                position = Vector2.zero;
                return false;
            }

            Vector2 dir = end-start;

            // The reference length is the distance from the spline's zero point to the spline
            // position at 0.5.
            float fZeroDist = Vector3.Distance(Match.Instance.gameMgr.ballMgr.splineZeroPos, Match.Instance.gameMgr.ballMgr.splineBall.FindPosition(0.5f));
            float distance = Vector3.Distance(Match.Instance.gameMgr.ballMgr.splineZeroPos, Match.Instance.gameMgr.ballMgr.ballObject.transform.position);

            if(distance <= fZeroDist)
            {
                // At distance 0 the result is end, and at the reference length it is start; with a
                // length of 10 and a distance of 2.5 it lies 75 percent of the way from start to
                // end.
                position = dir * (1 - (distance / fZeroDist)) + start;
                return true;
            }

            position = Vector2.zero;
            return false;
        }

        public static Vector3 GetPitchingMeterMinSize()
        {
            float unit = 0f;
            Vector3 minSize = new Vector3(unit * 0.5f, unit * 0.5f, 0.0f);
            Vector3 maxSize = new Vector3(minSize.x - unit, minSize.y + unit, 0.0f);
            Vector3 screenMinSize = GameWorldToScreen(minSize);
            Vector3 screenMaxSize = GameWorldToScreen(maxSize);
            return screenMaxSize - screenMinSize;
        }

        public static void GetPitchDirIndicatorsData(PitchType pitchType, out byte btTurn, out byte btCount)
        {
            PlayerPitchStat playerPitch = Match.Instance.gameMgr.defenseTeam.pitcher.playerStatus.GetPitch(pitchType);
            PlayerDefinePitch pitchDefine = PlayerDefinePitchTBL.GetData(playerPitch.pitchID);
            // A pitch with no definition gets zero turn and zero count.
            if (null == pitchDefine)
            {
                btTurn = 0;
                btCount = 0;
                return;
            }
            // 구종에 따른 회전방향, 회전수, 인디케터 
            btTurn = pitchDefine.pitchTurn;
            // The average picks one of six count buckets by exclusive upper bound: 70 uses the
            // 56-70 count, 71 the 71-85 count, and anything from 121 up the last one.
            if (playerPitch.average < 56)
            {
                // 구속 40~55
                btCount = pitchDefine.pitchTurnCount4055;
            }
            else if (playerPitch.average < 71)
            {
                // 구속 56~70
                btCount = pitchDefine.pitchTurnCount5670;
            }
            else if (playerPitch.average < 86)
            {
                // 구속 71~85
                btCount = pitchDefine.pitchTurnCount7185;
            }
            else if (playerPitch.average < 101)
            {
                // 구속 86~100
                btCount = pitchDefine.pitchTurnCount86100;
            }
            else if (playerPitch.average < 121)
            {
                // 구속 101~120
                btCount = pitchDefine.pitchTurnCount101120;
            }
            else
            {
                // 구속 121~150
                btCount = pitchDefine.pitchTurnCount121150;
            }
        }

        public static SwingTiming ConvertTiming(float timing)
        {
            // Thresholds are exclusive upper bounds: 0.04 is VeryFast, 0.4 is Normal, 0.6 is Slow
            // and 0.95 or more is VerySlow.
            if (timing < 0.05f)
            {
                return SwingTiming.VeryFast;
            }
            else if (timing < 0.4f)
            {
                return SwingTiming.Fast;
            }
            else if (timing < 0.6f)
            {
                return SwingTiming.Normal;
            }
            else if (timing < 0.95f)
            {
                return SwingTiming.Slow;
            }
            else
            {
                return SwingTiming.VerySlow;
            }
        }

        public static Vector2 CalcBatterTimingSize()
        {
            float curDist = Match.Instance.gameMgr.ballMgr.ballObject.transform.position.z;
            float maxDist = GameConfigTBL.GetData(GameConfigType.ThrowDistance);

            float fBatterTimingMeterScale = 1f;
            Vector3 minMeterSize = GetPitchingMeterMinSize();

            // The meter size is scaled by the ball's z relative to the configured throw distance,
            // then by resolutionToWorld.
            return minMeterSize * fBatterTimingMeterScale * (curDist / maxDist) * resolutionToWorld;
        }

        public static int CalcPitchSpeedForUI(float ballSpeed)
        {
            var data = BallDataTBL.GetBallData(Match.Instance.gameMgr.gameInfo.pitchID, Match.Instance.gameMgr.defenseTeam.isAI);
            float fThrowDistance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);
            // The speed is divided by 3.6, the configured throw distance is divided by that
            // result, and the quotient is scaled by the ball data's view ratio: a distance of 18,
            // a speed of 144 and a ratio of 200 give 18 / 40 * 200 = 90.
            int iResult = Mathf.RoundToInt(fThrowDistance / (ballSpeed / 3.6f) * data.throwViewThrowRatio);
            return iResult;
        }
    }
}
