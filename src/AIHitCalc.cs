/// <summary>
/// AI 타자가 본 투구 : 공의 실제 위치(스트라이크/볼)와 타자가 읽은 위치(스트라이크/볼)의 네 경우.
/// Case1 스트라이크를 스트라이크로, Case2 스트라이크를 볼로, Case3 볼을 스트라이크로, Case4 볼을 볼로.
/// </summary>
public enum AIHitCalc
{
    Case1 = 0,
    Case2,
    Case3,
    Case4,
}
