/// <summary>
/// 투수 기록 인덱스 (PitcherRecord.record 의 칸)
/// </summary>
public enum PitcherRecordType
{
    OUT = PitcherRecord.Type.Outs,     // 투구 (잡은 아웃 수)
}
