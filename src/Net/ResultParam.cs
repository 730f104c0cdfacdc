namespace Net
{
    /// <summary>
    /// Result.server 에 쓰는 클라이언트 쪽 값. 서버 결과 코드(0 이상)와 겹치지 않도록 음수를 쓴다.
    /// </summary>
    public static class ResultParam
    {
        public const int OK = 0;
        public const int Failed = -1;   // packet 을 보내지 못함
        public const int Locked = -2;   // 같은 요청의 응답을 기다리는 중
    }
}
