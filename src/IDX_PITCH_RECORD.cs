/// <summary>
/// 투수 기록 배열(PitcherRecord.record)의 인덱스
/// </summary>
public static class IDX_PITCH_RECORD
{
    public const int OUT_COUNT = (int)PitcherRecord.Type.Outs;     // 잡은 아웃 수
}
