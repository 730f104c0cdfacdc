/*
 * Catch directions: plain front, back and hand sides first, then combined and diagonal variants
 * valued 5 to 12, BackHandLow last.
 */
using UnityEngine;

public enum BALL_CATCH_DIRECTION
{
    None = 0,
    Front,
    Back,

    ForeHand,
    BackHand,

    Front_ForeHand,      //앞인데 포핸드
    Front_BackHand,     //앞인데 백핸드
    Back_ForeHand,     //뒤인데 포핸드
    Back_BackHand,    //뒤인데 백핸드
    ForeHandHigh,     //포핸드 위쪽 (앞 대각선)
    BackHandHigh,     //백핸드 위쪽 (앞 대각선)
    ForeHandLow,      //포핸드 아래쪽 (뒤 대각선)
    BackHandLow,      //백핸드 아래쪽 (뒤 대각선)
}
