namespace Net
{
    /// <summary>
    /// 요청/응답 처리 결과. server 는 서버가 보낸 결과 코드(보내기 실패/잠김은 ResultParam 의 음수),
    /// client 는 응답을 읽으면서 클라이언트가 판정한 코드(1001~, 0 이면 문제 없음).
    /// </summary>
    public class Result
    {
        public static readonly Result OK = new Result(ResultParam.OK);
        public static readonly Result Failed = new Result(ResultParam.Failed);
        public static readonly Result Locked = new Result(ResultParam.Locked);

        public int server { get; private set; }
        public int client { get; private set; }

        public Result(int server)
            : this(server, 0)
        {
        }

        public Result(int server, int client)
        {
            this.server = server;
            this.client = client;
        }

        // 서버 코드가 있으면 서버 코드, 없으면 클라이언트 코드.
        public int code { get { return server != 0 ? server : client; } }

        public bool isOK { get { return server == 0 && client == 0; } }

        // 응답을 받았고 클라이언트 판정에 문제가 없음 (서버 결과 코드는 따로 본다).
        public bool isClientOK { get { return server >= 0 && client == 0; } }

        public override string ToString()
        {
            if (client == 0)
                return server.ToString();
            return string.Format("{0}-{1}", server, client);
        }
    }
}
