// Stand-in for the game server: TCP on 127.0.0.1 with the client's packets, plus the login's CDN files over http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Listens on 127.0.0.1 (port from the constructor, else the setting GAME_SERVER_PORT, else
	/// 30100; 0 picks a free one) and serves the files under cdn/ over http on 127.0.0.1 (port from
	/// GAME_CDN_PORT, else a free one). Each request type has a handler that answers from the
	/// account of the signed-in user. Start and Stop run it inside the calling process.
	/// </summary>
	public partial class GameServer
	{
		public const int DEFAULT_PORT = 30100;

		delegate void Handler(Session session, BodyReader body, byte enc);

		readonly Dictionary<ushort, Handler> m_Handlers = new Dictionary<ushort, Handler>();
		readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
		readonly object m_Lock = new object();
		readonly Random m_Random = new Random();
		readonly string m_CdnDir;
		int m_Port;
		int m_CdnPort;
		TcpListener m_Listener;
		HttpListener m_Http;
		CancellationTokenSource m_Stop;
		readonly List<TcpClient> m_Clients = new List<TcpClient>();
		readonly List<Session> m_Sessions = new List<Session>();	// the game server's links (not the match server's)
		int m_NextUserKey = 7001;

		/// <summary>Written to for every packet and error; standard error unless set.</summary>
		public TextWriter Log = Console.Error;

		public GameServer(int port = -1, int cdnPort = -1, string cdnDir = null)
		{
			m_Port = port >= 0 ? port : Setting("GAME_SERVER_PORT", DEFAULT_PORT);
			m_CdnPort = cdnPort >= 0 ? cdnPort : Setting("GAME_CDN_PORT", 0);
			m_CdnDir = cdnDir ?? Path.Combine(AppContext.BaseDirectory, "cdn");
			RegisterHandlers();
		}

		static int Setting(string name, int fallback)
		{
			int v;
			return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : fallback;
		}

		public int Port { get { return m_Port; } }
		/// <summary>The CDN root the client's CDN check is pointed at.</summary>
		public string CdnRoot { get { return string.Format("http://127.0.0.1:{0}", m_CdnPort); } }

		/// <summary>
		/// True (the setting NEW_USERS, 1 unless set): the account made for a user the server has not
		/// seen is a new user's, with no team (and no players) until its R_TEAM_CREATE. False: it has
		/// the default made team, as an account the server held from before (the tests' guests).
		/// </summary>
		public bool NewUsers = Setting("NEW_USERS", 1) != 0;

		/// <summary>The account of a platform user, made from the default on first use (a new user's: NewUsers).</summary>
		public Account GetAccount(string userID)
		{
			lock (m_Lock)
			{
				Account a;
				if (!m_Accounts.TryGetValue(userID, out a))
				{
					a = Account.CreateDefault(userID, m_NextUserKey++);
					if (NewUsers)
					{
						a.teamNo = 0;
						a.teamName = string.Empty;
						a.cards.Clear();
						a.tutorials.Clear();
					}
					m_Accounts.Add(userID, a);
				}
				return a;
			}
		}

		/// <summary>The game server's link the account is signed in on (null: not connected).</summary>
		Session SessionOf(Account a)
		{
			lock (m_Sessions) return a == null ? null : m_Sessions.LastOrDefault(s => s.account == a);
		}

		#region Start / Stop

		public void Start()
		{
			m_Stop = new CancellationTokenSource();

			m_Listener = new TcpListener(IPAddress.Loopback, m_Port);
			m_Listener.Start();
			m_Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			Task.Run(() => AcceptLoop(m_Listener, m_Handlers, m_Stop.Token));

			if (m_CdnPort == 0)
				m_CdnPort = FreePort();
			m_Http = new HttpListener();
			m_Http.Prefixes.Add(CdnRoot + "/");
			m_Http.Start();
			Task.Run(() => HttpLoop(m_Stop.Token));

			if (!PlatformService.Install())
				Log.WriteLine("[GameServer] the engine stand-in has no AndroidJavaObject.nativeHandler: platform sign-in not answered");
			Log.WriteLine("[GameServer] game 127.0.0.1:{0}, cdn {1}", m_Port, CdnRoot);
		}

		public void Stop()
		{
			if (m_Stop == null)
				return;
			m_Stop.Cancel();
			m_Listener.Stop();
			m_Http.Close();
			lock (m_Clients)
			{
				foreach (TcpClient c in m_Clients)
					c.Close();
				m_Clients.Clear();
			}
			m_Stop = null;
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		async Task AcceptLoop(TcpListener listener, Dictionary<ushort, Handler> handlers, CancellationToken stop)
		{
			while (!stop.IsCancellationRequested)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(stop); }
				catch (Exception) { return; }
				lock (m_Clients) m_Clients.Add(client);
				client.NoDelay = true;		// an answer's packets go out at once, not held for the client's acknowledgement
				Thread t = new Thread(() => Serve(client, handlers)) { IsBackground = true, Name = "GameServer client" };
				t.Start();
			}
		}

		/// <summary>
		/// The listener of a server beside the game server (the match server, the club server) for
		/// its own handlers, on the port of the setting, else a free one; at the game server's stop
		/// it stops and calls stopped.
		/// </summary>
		TcpListener Listen(string portSetting, Dictionary<ushort, Handler> handlers, Action stopped)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, Setting(portSetting, 0));
			listener.Start();
			m_Stop.Token.Register(() => { listener.Stop(); lock (m_Lock) stopped(); });
			Task.Run(() => AcceptLoop(listener, handlers, m_Stop.Token));
			return listener;
		}

		void Serve(TcpClient client, Dictionary<ushort, Handler> handlers)
		{
			Session session = null;
			try
			{
				// Inside the try: a Stop that closes the link before this thread starts ends it quietly.
				session = new Session(client.GetStream());
				if (handlers == m_Handlers)
					lock (m_Sessions) m_Sessions.Add(session);
				ushort type;
				byte enc;
				byte[] body;
				while (session.Read(out type, out enc, out body))
					Dispatch(session, handlers, type, enc, body);
			}
			catch (Exception e)
			{
				if (m_Stop != null && !m_Stop.IsCancellationRequested)
					Log.WriteLine("[GameServer] link closed: {0}", e.Message);
			}
			finally
			{
				client.Close();
				lock (m_Clients) m_Clients.Remove(client);
				lock (m_Sessions) m_Sessions.Remove(session);
				if (handlers == m_Handlers && session != null && SessionOf(session.account) == null && m_Stop != null && !m_Stop.IsCancellationRequested)
					lock (m_Lock) DropWaitingMatches(session.account);
			}
		}

		void Dispatch(Session session, Dictionary<ushort, Handler> handlers, ushort type, byte enc, byte[] body)
		{
			string name = handlers == m_Handlers ? Name(type) : handlers == m_ClubHandlers ? ((PROTOCOL_TYPE_CX)type).ToString() : ((PROTOCOL_TYPE_AX)type).ToString();
			Handler handler;
			if (!handlers.TryGetValue(type, out handler))
			{
				Log.WriteLine("[GameServer] no handler for packet {0}", name);
				return;
			}
			Log.WriteLine("[GameServer] {0}", name);
			lock (m_Lock)
				handler(session, new BodyReader(body), enc);
		}

		static string Name(ushort type)
		{
			if (Enum.IsDefined(typeof(PROTOCOL_SYSTEM), type)) return ((PROTOCOL_SYSTEM)type).ToString();
			if (Enum.IsDefined(typeof(PROTOCOL_TYPE), type)) return ((PROTOCOL_TYPE)type).ToString();
			return type.ToString();
		}

		void On(PROTOCOL_TYPE type, Handler handler) { m_Handlers[(ushort)type] = handler; }
		void On(PROTOCOL_SYSTEM type, Handler handler) { m_Handlers[(ushort)type] = handler; }

		#endregion

		#region CDN

		async Task HttpLoop(CancellationToken stop)
		{
			while (!stop.IsCancellationRequested)
			{
				HttpListenerContext ctx;
				try { ctx = await m_Http.GetContextAsync(); }
				catch (Exception) { return; }
				try { ServeFile(ctx); }
				catch (Exception e) { Log.WriteLine("[GameServer] cdn: {0}", e.Message); }
			}
		}

		/// <summary>
		/// Serves cdn/&lt;path&gt; (the query string is ignored). server_config.json goes out with
		/// this server's own address and port in every entry.
		/// </summary>
		void ServeFile(HttpListenerContext ctx)
		{
			string rel = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
			string full = Path.GetFullPath(Path.Combine(m_CdnDir, rel));
			HttpListenerResponse res = ctx.Response;
			if (!full.StartsWith(Path.GetFullPath(m_CdnDir)) || !File.Exists(full))
			{
				Log.WriteLine("[GameServer] cdn 404 {0}", rel);
				res.StatusCode = 404;
				res.Close();
				return;
			}

			byte[] data = File.ReadAllBytes(full);
			if (Path.GetFileName(full) == "server_config.json")
				data = Encoding.UTF8.GetBytes(WithOwnAddress(Encoding.UTF8.GetString(data)));

			Log.WriteLine("[GameServer] cdn {0}", rel);
			res.StatusCode = 200;
			res.ContentType = "application/json";
			res.ContentLength64 = data.Length;
			res.OutputStream.Write(data, 0, data.Length);
			res.Close();
		}

		string WithOwnAddress(string json)
		{
			JsonData root = JsonMapper.ToObject(json);
			JsonData list = root["config_list"];
			for (int i = 0; i < list.Count; i++)
			{
				list[i]["serverAddress"] = "127.0.0.1";
				list[i]["serverPort"] = m_Port.ToString();
			}
			return root.ToJson();
		}

		#endregion
	}
}
