namespace Match
{
    /// <summary>
    /// 강제 값(테스트용으로 타격/투구/주루/수비 결과를 정해 두는 값) 묶음 : 처음 상태로 되돌릴 수 있다
    /// </summary>
    public interface IForce
    {
        void Reset();
    }
}
