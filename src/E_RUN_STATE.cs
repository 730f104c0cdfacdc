/// <summary>
/// 주자 상태 : 베이스 위, 다음 베이스로 진루 중, 이전 베이스로 귀루 중
/// </summary>
public enum E_RUN_STATE
{
    OnBatterBox = 0,
    OnBase1B,
    OnBase2B,
    OnBase3B,
    OnBaseH,

    RunTo1B,
    RunTo2B,
    RunTo3B,
    RunToH,

    Return1B,
    Return2B,
    Return3B,
}
