/*
 * Catch height bands ordered from Ground at zero up to TooHigh at four.
 */
using UnityEngine;

public enum BALL_CATCH_HEIGHT
{
    Ground = 0,
    Low,
    Front,
    High,
    TooHigh
}
