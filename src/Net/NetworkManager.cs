// namespace 밖의 호출(PacketWriter, g_NetManager, 각 SceneProtocol)은 전역 이름 NetworkManager 로 쓴다.
global using NetworkManager = Net.NetworkManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// 서버 종류(SERVER_TYPE)마다 TCP 연결 하나를 관리한다. 접속, 송신 큐, 수신 packet 분해는 여기서 하고,
    /// 결과는 NetworkAction 으로 쌓아 두었다가 frameUpdate 가 한 번에 하나씩 g_NetManager 에 넘긴다.
    /// 재접속 모드인 서버에는 시스템 packet 만 보내고, 나머지는 재접속이 끝날 때까지 큐에 남긴다.
    /// </summary>
    public class NetworkManager
    {
        public static NetworkManager Inst { get { return Singleton<NetworkManager>.Inst; } }

        /// <summary>
        /// Per-server state: address, socket, the pending connect task, reconnect mode and ticket,
        /// the resume flag and time, the received bytes not yet split into packets, the send queue,
        /// and the answer-wait deadline.
        /// </summary>
        class Server
        {
            public string host;
            public ushort port;
            public NetworkSocket socket = new NetworkSocket();
            public Task connecting;
            public bool reconnect;
            public ReconnectTicket ticket;
            public bool resume;
            public float resumeTime;
            /// <summary>
            /// Bytes carried between frames. Receive appends to it and keeps only the incomplete
            /// tail after splitting out packets.
            /// </summary>
            public MemoryStream recv = new MemoryStream();
            /// <summary>
            /// Packets wait here until the socket is connected. In reconnect mode, non-system
            /// packets stay here.
            /// </summary>
            public Queue<NetworkSend> sendQ = new Queue<NetworkSend>();
            // 요청(R_, 시스템)을 보낸 뒤 응답을 기다리는 실제 시각의 끝
            public DateTime answerUntil = DateTime.MinValue;
            public bool answered = true;    // 보낸 요청의 응답 (A_) 이 왔는지
        }

        // 접속과 요청의 응답을 한 frame 에서 기다리는 최대 실제 시간 (frame 이 시간보다 빨리 도는 player 에서도
        // 보낸 요청의 응답은 다음 frame 에 읽힌다). 응답을 받은 뒤 이어 오는 packet 은 조금 더 기다린다.
        const int ConnectWaitMs = 3000;
        /// <summary>
        /// Example: after a request is written at time T, the next Receive may block until T+1000
        /// ms for data. Once the answer arrives, the deadline moves to 30 ms after it.
        /// </summary>
        const int AnswerWaitMs = 1000;
        const int FollowWaitMs = 30;

        private Server[] m_Servers;
        /// <summary>
        /// Results from all servers in arrival order. frameUpdate hands out only one per call, so a
        /// burst of packets spreads over several frames.
        /// </summary>
        private Queue<NetworkAction> m_Actions = new Queue<NetworkAction>();

        private g_NetManager m_gNetManager;
        private INetworkAction m_NetworkAction;

        private NetworkCallBack.OnConnectResult m_cbConnect;
        private NetworkCallBack.OnRecvMessage m_cbRecv;
        private NetworkCallBack.OnRecvMessageAx m_cbRecvAx;
        private NetworkCallBack.OnRecvMessageCx m_cbRecvCx;

        private const int PACKET_BUFFER_SIZE = 1024;

        public NetworkManager()
        {
            // There is one Server per SERVER_TYPE value, indexed by the enum's integer, so Get
            // needs a type below SERVER_MAX.
            m_Servers = new Server[(int)SERVER_TYPE.SERVER_MAX];
            for (int i = 0; i < m_Servers.Length; i++)
                m_Servers[i] = new Server();
        }

        Server Get(SERVER_TYPE type)
        {
            return m_Servers[(int)type];
        }

        #region Initialize

        /// <summary>
        /// 장면이 바뀌어도 남는 g_NetManager 를 만들고(처음 한 번) network 상황 처리기를 넘긴다.
        /// </summary>
        public void Initialize(INetworkAction networkAction = null)
        {
            // A null argument keeps the handler given by an earlier call.
            if (networkAction != null)
                m_NetworkAction = networkAction;

            // The GameObject is created once and kept across scene loads. Later calls only
            // re-initialize it and push the callbacks again.
            if (m_gNetManager == null)
            {
                GameObject go = new GameObject("g_NetManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                m_gNetManager = go.AddComponent<g_NetManager>();
            }
            m_gNetManager.Initialize(this, m_NetworkAction);
            ApplyCallBacks();
        }

        void ApplyCallBacks()
        {
            if (m_gNetManager == null)
                return;
            // Callbacks registered before g_NetManager exists stay in the fields and are copied
            // here on Initialize, so the order of registration and Initialize does not matter.
            m_gNetManager.Callback_connect = m_cbConnect;
            m_gNetManager.Callback_recv = m_cbRecv;
            m_gNetManager.Callback_recv_Ax = m_cbRecvAx;
            m_gNetManager.Callback_recv_Cx = m_cbRecvCx;
        }

        public void CallBackRecv(NetworkCallBack.OnRecvMessage callback)
        {
            m_cbRecv = callback;
            ApplyCallBacks();
        }

        public void CallBackRecvAx(NetworkCallBack.OnRecvMessageAx callback)
        {
            m_cbRecvAx = callback;
            ApplyCallBacks();
        }

        public void CallBackRecvCx(NetworkCallBack.OnRecvMessageCx callback)
        {
            m_cbRecvCx = callback;
            ApplyCallBacks();
        }

        public void SendMessage(dgMessage message, float fDelay)
        {
            // Without g_NetManager the message runs at once and fDelay is ignored.
            if (m_gNetManager != null)
                m_gNetManager.SendMessage(message, fDelay);
            else if (message != null)
                message();
        }

        #endregion

        #region Address

        public void UpdateAddress(SERVER_TYPE type, string address, ushort port)
        {
            // 게임 서버 주소는 설정(GAME_SERVER_HOST, GAME_SERVER_PORT)이 있으면 그것이 config 의 주소를 대신한다.
            if (type == SERVER_TYPE.GSERVER)
            {
                // GAME_SERVER_HOST replaces the address only when it is non-empty.
                // GAME_SERVER_PORT replaces the port only when it parses as a number from 0 to
                // 65535; any other value keeps the given port.
                string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
                ushort settingPort;
                if (!string.IsNullOrEmpty(host))
                    address = host;
                if (ushort.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out settingPort))
                    port = settingPort;
            }

            Server server = Get(type);
            server.host = address;
            server.port = port;
        }

        /// <summary>
        /// 서버가 알려준 IPv4 주소(uint)와 port.
        /// </summary>
        public void UpdateServerInfo(SERVER_TYPE type, uint ip, ushort port)
        {
            // The uint widens to long, and IPAddress takes its lowest byte as the first octet, so
            // 0x0100007F becomes 127.0.0.1.
            UpdateAddress(type, new IPAddress(ip).ToString(), port);
        }

        public void UpdateServerInfo(SERVER_TYPE type, string ip, ushort port)
        {
            UpdateAddress(type, ip, port);
        }

        #endregion

        #region Connect

        public void ConnectedToServer(string address, ushort port, NetworkCallBack.OnConnectResult callback, SERVER_TYPE type)
        {
            UpdateAddress(type, address, port);
            ConnectToServerEx(callback, type);
        }

        /// <summary>
        /// 저장된 주소로 접속을 시작한다. 결과는 다음 frameUpdate 들에서 eNET_ONCONNECT 로 돌아온다.
        /// callback 이 null 이면(재접속) 앞서 등록한 callback 을 그대로 쓴다.
        /// </summary>
        public void ConnectToServerEx(NetworkCallBack.OnConnectResult callback, SERVER_TYPE type)
        {
            if (callback != null)
            {
                m_cbConnect = callback;
                ApplyCallBacks();
            }

            Server server = Get(type);
            // Partial bytes left from an earlier connection are dropped before connecting again.
            server.recv.SetLength(0);

            IPAddress ip;
            AddressFamily af = AddressFamily.InterNetwork;
            // An IP literal picks its own address family, for example IPv6 for an IPv6 literal. A
            // host name or a missing host uses IPv4.
            if (server.host != null && IPAddress.TryParse(server.host, out ip))
                af = ip.AddressFamily;

            server.socket.Init(type, af);
            server.socket.ConnectStatus = CONNECTION_STATUS.eCS_CONNECTING;

            // The socket is reset before this check, so a missing host still leaves a clean state.
            // The failure is reported through the action queue, like any other connect result.
            if (string.IsNullOrEmpty(server.host))
            {
                Debug.LogError("#Network : no address for " + type);
                server.socket.Disconnect();
                PushAction(NETWORK_ACTION.eNET_ONCONNECT, type, false);
                return;
            }

            // Starts without blocking; UpdateServer checks this task every frame.
            server.connecting = server.socket.NetSocket().ConnectAsync(server.host, server.port);
        }

        public void Disconnect(SERVER_TYPE type)
        {
            Server server = Get(type);
            // Dropping the task means UpdateServer never reports a result for this connect. Unsent
            // packets are discarded, but the reconnect flag and ticket are kept.
            server.connecting = null;
            server.socket.Disconnect();
            server.recv.SetLength(0);
            server.sendQ.Clear();
            server.resume = false;
        }

        public bool Connected(SERVER_TYPE type)
        {
            return Get(type).socket.Connected;
        }

        public void Release()
        {
            for (int i = 0; i < m_Servers.Length; i++)
                Disconnect((SERVER_TYPE)i);
            // Results not yet handed out by frameUpdate are discarded too.
            m_Actions.Clear();
        }

        #endregion

        #region Reconnect

        public bool IsReconnect(SERVER_TYPE type)
        {
            return Get(type).reconnect;
        }

        public void Reconnect(SERVER_TYPE type, bool bReconnectMode)
        {
            // Turning reconnect mode on only holds back non-system packets. Turning it off sends
            // everything held, provided the socket is connected by then.
            Get(type).reconnect = bReconnectMode;
            // 재접속이 끝나면 그동안 쌓인 packet 을 보낸다.
            if (bReconnectMode == false)
                Flush(type);
        }

        public bool FindTicket(SERVER_TYPE type, out ReconnectTicket ticket)
        {
            ticket = Get(type).ticket;
            return ticket != null;
        }

        public int FindToken(SERVER_TYPE type)
        {
            ReconnectTicket ticket = Get(type).ticket;
            // 0 means no ticket has been stored.
            return ticket != null ? ticket.GameToken : 0;
        }

        public void UpdateTicket(SERVER_TYPE type, int gameToken, int tokenKey)
        {
            Server server = Get(type);
            // The ticket is created on first use and updated in place afterwards.
            if (server.ticket == null)
                server.ticket = new ReconnectTicket();
            server.ticket.GameToken = gameToken;
            server.ticket.TokenKey = tokenKey;
        }

        #endregion

        #region Resume

        /// <summary>
        /// 백그라운드에서 돌아옴 : 연결된 서버에 알리고 응답을 기다린다 (응답이 없으면 g_NetManager 가 끊는다).
        /// </summary>
        public void OnResumeConnectionState(SERVER_TYPE type, float fNow)
        {
            Server server = Get(type);
            // Nothing is sent to a disconnected server, and the resume flag stays as it was.
            if (server.socket.Connected == false)
                return;

            server.resume = true;
            // resumeTime keeps the caller's clock value for GetResumeConnectionStateTime.
            // OnResumeConnectionStateSuccess clears the flag, and Disconnect or a detected drop
            // clears it too.
            server.resumeTime = fNow;

            PacketWriter pw = PacketEx(PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)1);
            // The writer is sent through the method for that server type; any other type sends
            // nothing.
            switch (type)
            {
            case SERVER_TYPE.GSERVER: pw.SendPacketEx(true); break;
            case SERVER_TYPE.ASERVER: pw.SendPacketAx(true); break;
            case SERVER_TYPE.CSERVER: pw.SendPacketCx(true); break;
            case SERVER_TYPE.BSERVER: pw.SendPacketBx(true); break;
            }
        }

        public bool GetResumeConnectionState(SERVER_TYPE type)
        {
            return Get(type).resume;
        }

        public float GetResumeConnectionStateTime(SERVER_TYPE type)
        {
            return Get(type).resumeTime;
        }

        public void OnResumeConnectionStateSuccess(SERVER_TYPE type)
        {
            Get(type).resume = false;
        }

        #endregion

        #region Send

        public PacketWriter PacketEx(PROTOCOL_TYPE type, PACKET_ENCRYPT_TYPE eENC = PACKET_ENCRYPT_TYPE.pET_NONE)
        {
            return PacketEx((ushort)type, eENC);
        }

        public PacketWriter PacketEx(PROTOCOL_TYPE_AX type, PACKET_ENCRYPT_TYPE eENC = PACKET_ENCRYPT_TYPE.pET_NONE)
        {
            return PacketEx((ushort)type, eENC);
        }

        public PacketWriter PacketEx(PROTOCOL_TYPE_CX type, PACKET_ENCRYPT_TYPE eENC = PACKET_ENCRYPT_TYPE.pET_NONE)
        {
            return PacketEx((ushort)type, eENC);
        }

        public PacketWriter PacketEx(PROTOCOL_SYSTEM type, PACKET_ENCRYPT_TYPE eENC = PACKET_ENCRYPT_TYPE.pET_NONE)
        {
            return PacketEx((ushort)type, eENC);
        }

        PacketWriter PacketEx(ushort type, PACKET_ENCRYPT_TYPE eENC)
        {
            // Every packet gets a fresh writer, with the header for its type and encryption
            // written first.
            PacketWriter writer = new PacketWriter(this, PACKET_BUFFER_SIZE);
            writer._HeaderEx(type, eENC);
            return writer;
        }

        /// <summary>
        /// 본문(stream 의 앞 packetSize byte)을 큐에 넣고 보낼 수 있으면 바로 보낸다.
        /// 연결도 재접속 중도 아닌 서버에는 보내지 않고 false.
        /// </summary>
        public bool AppendNetworkSendQ(ushort packetType, PACKET_ENCRYPT_TYPE eENC, MemoryStream stream, ushort packetSize, bool bSystem, SERVER_TYPE type)
        {
            Server server = Get(type);
            // While reconnecting, packets are queued even without a socket, and Flush sends them
            // once reconnect mode ends.
            if (server.socket.Connected == false && server.reconnect == false)
            {
                Debug.LogWarning(string.Format("#Network : {0} not connected, packet {1} dropped", type, packetType));
                return false;
            }

            NetworkSend send = new NetworkSend();
            send.packetType = packetType;
            send.eENC = eENC;
            send.bSystem = bSystem;
            send._buff = new byte[packetSize];
            // Only the first packetSize bytes of the stream are copied into the queued packet.
            Array.Copy(stream.ToArray(), send._buff, packetSize);
            server.sendQ.Enqueue(send);

            Flush(type);
            return true;
        }

        void Flush(SERVER_TYPE type)
        {
            Server server = Get(type);
            // Nothing is written until UpdateServer has processed the connect result and the
            // status is connected; until then the queue waits.
            if (server.socket.Connected == false || server.socket.ConnectStatus != CONNECTION_STATUS.eCS_CONNECTED)
                return;

            // Count is read once, so packets re-queued inside this loop are not seen again. In
            // reconnect mode, a queue [A, S, B] with S a system packet becomes [A, B] after S is
            // written, keeping their order.
            int count = server.sendQ.Count;
            for (int i = 0; i < count; i++)
            {
                NetworkSend send = server.sendQ.Dequeue();
                // 재접속 중에는 시스템 packet 만 나가고 나머지는 순서대로 다시 큐에 남는다.
                if (server.reconnect && send.bSystem == false)
                {
                    server.sendQ.Enqueue(send);
                    continue;
                }
                Write(server, send);
            }
        }

        void Write(Server server, NetworkSend send)
        {
            ushort checkSum, size;
            byte sequence;
            send.SendStream = new MemoryStream();
            server.socket.PacketEncrpt(send, 0, out checkSum, out size, out sequence);

            BinaryWriter header = new BinaryWriter(send.SendStream);
            // The header is written over the front of SendStream after encryption: size (2 bytes),
            // encryption type (1), sequence (1), checksum (2) and packet type (2), 8 bytes in all,
            // little-endian as BinaryWriter writes them.
            send.SendStream.Seek(0, SeekOrigin.Begin);
            header.Write(size);
            header.Write((byte)send.eENC);
            header.Write(sequence);
            header.Write(checkSum);
            header.Write(send.packetType);

            try
            {
                // size covers the whole packet, matching the size Receive reads from the first two
                // bytes.
                server.socket.NetStream().Write(send.SendStream.GetBuffer(), 0, size);
                // Only system packets and R_ requests start an answer wait, and each such send
                // resets the deadline to 1000 ms from now.
                if (send.bSystem || IsRequest(server, send.packetType))
                {
                    server.answerUntil = DateTime.UtcNow.AddMilliseconds(AnswerWaitMs);
                    server.answered = false;
                }
            }
            catch (Exception e)
            {
                // A failed write is only logged; the packet has already left the queue and is not
                // retried.
                Debug.LogError("#Network : send failed " + e.Message);
            }
        }

        #endregion

        #region Update

        void PushAction(NETWORK_ACTION eAction, SERVER_TYPE type, bool bResult, ushort packetType = 0, byte[] buff = null)
        {
            NetworkAction action = new NetworkAction();
            action.eAction = eAction;
            action.ServerType = type;
            action.bResult = bResult;
            action.packetType = packetType;
            action._buff = buff;
            m_Actions.Enqueue(action);
        }

        /// <summary>
        /// 접속 결과, 받은 packet, 끊김을 확인해 쌓고, 쌓인 것 중 하나를 돌려준다 (없으면 null).
        /// </summary>
        public NetworkAction frameUpdate(float fNow)
        {
            // Every server is polled on each call, even when results are already waiting.
            for (int i = 0; i < m_Servers.Length; i++)
                UpdateServer((SERVER_TYPE)i, fNow);

            if (m_Actions.Count == 0)
                return null;
            // One action per call; the rest wait in the queue for later frames.
            return m_Actions.Dequeue();
        }

        void UpdateServer(SERVER_TYPE type, float fNow)
        {
            Server server = Get(type);

            if (server.connecting != null)
            {
                if (server.connecting.IsCompleted == false)
                {
                    // This can block the frame for up to ConnectWaitMs. Exceptions from a failed
                    // connect are swallowed, and the task status below decides the result.
                    try { server.connecting.Wait(ConnectWaitMs); }
                    catch (AggregateException) { }
                }
                // If the connect is still pending after the wait, the server is tried again next
                // frame and nothing is received.
                if (server.connecting.IsCompleted == false)
                    return;

                // Success needs both a task that ran to completion and a connected socket; a
                // faulted or cancelled task counts as failure.
                bool bResult = server.connecting.Status == TaskStatus.RanToCompletion && server.socket.Connected;
                server.connecting = null;
                if (bResult)
                {
                    server.socket.OnConnect();
                    server.socket.UpdateHeartBeat(fNow);
                }
                else
                {
                    Debug.LogWarning(string.Format("#Network : connect {0} {1}:{2} failed", type, server.host, server.port));
                    server.socket.Disconnect();
                }
                PushAction(NETWORK_ACTION.eNET_ONCONNECT, type, bResult);
                // On success, packets queued before the connect finished are written right away.
                if (bResult)
                    Flush(type);
                return;
            }

            // Servers that are not connected are skipped, including sockets reset by Disconnect.
            if (server.socket.ConnectStatus != CONNECTION_STATUS.eCS_CONNECTED)
                return;

            Receive(server, type, fNow);

            // ConnectCheck runs after receiving, so packets that arrived before the drop are
            // queued ahead of the disconnect result.
            if (server.socket.ConnectCheck() == false)
            {
                server.socket.Disconnect();
                server.recv.SetLength(0);
                // Unlike Disconnect, this keeps the send queue, the reconnect flag and the ticket,
                // so held packets can go out after reconnecting.
                server.resume = false;
                PushAction(NETWORK_ACTION.eNET_ONDISCONNECT, type, false);
            }
        }

        /// <summary>
        /// 응답이 오는 요청인지 (R_ 로 시작하는 packet).
        /// </summary>
        bool IsRequest(Server server, ushort packetType)
        {
            string name = PacketName(server, packetType);
            // A number with no name is never treated as a request.
            return name != null && name.StartsWith("R_");
        }

        /// <summary>
        /// 요청의 응답인지 (A_ 로 시작하는 packet, 또는 system packet).
        /// </summary>
        bool IsAnswer(Server server, ushort packetType)
        {
            string name = PacketName(server, packetType);
            // A number with no name in that server's enum counts as an answer.
            return name == null || name.StartsWith("A_");
        }

        /// <summary>
        /// 그 서버의 packet 이름 (서버마다 packet 번호가 겹친다).
        /// </summary>
        string PacketName(Server server, ushort packetType)
        {
            // The same number can mean different packets on different servers. BSERVER and GSERVER
            // both use PROTOCOL_TYPE.
            if (server == Get(SERVER_TYPE.CSERVER))
                return Enum.GetName(typeof(PROTOCOL_TYPE_CX), packetType);
            if (server == Get(SERVER_TYPE.ASERVER))
                return Enum.GetName(typeof(PROTOCOL_TYPE_AX), packetType);
            return Enum.GetName(typeof(PROTOCOL_TYPE), packetType);
        }

        void Receive(Server server, SERVER_TYPE type, float fNow)
        {
            NetworkStream stream;
            try
            {
                stream = server.socket.NetStream();
                // The wait is zero or negative once the deadline has passed, so no wait happens.
                // Poll takes microseconds, hence the multiplication by 1000.
                int waitMs = (int)(server.answerUntil - DateTime.UtcNow).TotalMilliseconds;
                // Blocks until data arrives or the wait ends. For example, a request sent 200 ms
                // ago leaves up to 800 ms of waiting.
                if (stream.DataAvailable == false && waitMs > 0)
                    server.socket.NetSocket().Client.Poll(waitMs * 1000, SelectMode.SelectRead);
                byte[] buff = new byte[4096];
                // When no answer is pending, any new data moves the deadline to FollowWaitMs from
                // now, so the next frame waits briefly for the rest.
                if (stream.DataAvailable && server.answered)
                    server.answerUntil = DateTime.UtcNow.AddMilliseconds(FollowWaitMs);
                // Reads everything available now and appends it after the bytes left from earlier
                // frames.
                while (stream.DataAvailable)
                {
                    int read = stream.Read(buff, 0, buff.Length);
                    if (read <= 0)
                        break;
                    server.recv.Seek(0, SeekOrigin.End);
                    server.recv.Write(buff, 0, read);
                    // Any received bytes count as a heartbeat.
                    server.socket.UpdateHeartBeat(fNow);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("#Network : receive failed " + e.Message);
                // Bytes already appended stay buffered and are split into packets in a later
                // frame.
                return;
            }

            // 완성된 packet 을 모두 꺼낸다.
            byte[] data = server.recv.ToArray();
            int offset = 0;
            // Each packet starts with its total size in two bytes, and it is taken out only when
            // all its bytes are present. For example, 10 buffered bytes announcing a size of 14
            // wait for the next frame.
            while (data.Length - offset >= 2)
            {
                int size = BitConverter.ToUInt16(data, offset);
                // A size below the header length cannot be split, so every buffered byte is
                // dropped.
                if (size < NetworkConstants.HEADER_SIZE)
                {
                    Debug.LogError("#Network : broken packet size " + size);
                    offset = data.Length;
                    break;
                }
                if (data.Length - offset < size)
                    break;

                byte[] packet = new byte[size];
                Array.Copy(data, offset, packet, 0, size);
                offset += size;

                ushort packetType, packetSize;
                byte[] body = server.socket.PacketDecrpt(packet, size, out packetType, out packetSize);
                // A packet that fails to decrypt is skipped, and splitting continues with the next
                // one.
                if (body != null)
                {
                    // An incoming packet that is not R_ and is A_ or has no name ends the pending
                    // wait, leaving 30 ms for follow-up packets.
                    if (!server.answered && !IsRequest(server, packetType) && IsAnswer(server, packetType))
                    {
                        server.answered = true;
                        server.answerUntil = DateTime.UtcNow.AddMilliseconds(FollowWaitMs);
                    }
                    PushAction(NETWORK_ACTION.eNET_RECV_TCP, type, true, packetType, body);
                }
            }

            // The buffer keeps only the incomplete tail. For example, 40 bytes holding one 30-byte
            // packet keep the last 10.
            server.recv.SetLength(0);
            if (offset < data.Length)
                server.recv.Write(data, offset, data.Length - offset);
        }

        #endregion
    }
}
