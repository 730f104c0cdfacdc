namespace Net
{
    /// <summary>
    /// 게임 서버 로그인 상태. 로그인 응답 뒤 E_LOAD_* 네 packet 을 받을 때마다 load 횟수를 올리고,
    /// GProtocol.loadCompleteCount 에 이르면 로그인 완료(isLogin)가 된다.
    /// </summary>
    public static class GServer
    {
        public static bool isLogin { get; private set; }
        public static int loadDataCount { get; private set; }

        public static void OnLogin(bool bLogin)
        {
            isLogin = bLogin;
        }

        public static void OnLoadDataCount(int count)
        {
            loadDataCount = count;
        }

        public static int OnAddLoadDataCount(int count)
        {
            loadDataCount += count;
            return loadDataCount;
        }
    }
}
