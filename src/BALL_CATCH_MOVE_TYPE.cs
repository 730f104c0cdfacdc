/*
 * Ways a fielder approaches a catch, SlowDown at zero through Normal at four.
 */
using UnityEngine;

public enum BALL_CATCH_MOVE_TYPE
{
    SlowDown = 0,
    FullSpeedStop,
    FullSpeed,
    Direct,
    Normal,             // 보통 속도로 가서 잡는다
}
