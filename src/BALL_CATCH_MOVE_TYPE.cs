using UnityEngine;

public enum BALL_CATCH_MOVE_TYPE
{
    SlowDown = 0,
    FullSpeedStop,
    FullSpeed,
    Direct
}
