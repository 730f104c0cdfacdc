// Stand-in for the Unity engine: UnityWebRequest, DownloadHandler and WWW (real http through HttpClient; file paths read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data => m_Data;
		public string text => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
		public bool isDone { get; internal set; }
		public virtual void Dispose() { m_Data = null; }
		internal virtual void Received(byte[] bytes) { m_Data = bytes; isDone = true; }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	// A downloaded bundle opens as a bundle (no asset can be read out of one here).
	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		readonly string m_Url;
		AssetBundle m_Bundle;
		/// <summary>
		/// The crc argument is ignored, so no checksum is ever checked. Unity checks a nonzero crc
		/// against the downloaded bundle.
		/// </summary>
		public DownloadHandlerAssetBundle(string url, uint crc) { m_Url = url; }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && isDone && m_Data != null)
					m_Bundle = new AssetBundle { name = Path.GetFileName(new Uri(new Uri("file:///"), m_Url ?? "").AbsolutePath) };
				return m_Bundle;
			}
		}
		public override void Dispose() { base.Dispose(); m_Bundle = null; }
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data => m_Data;
		public string contentType { get; set; }
		public virtual void Dispose() { }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
		internal UnityWebRequestAsyncOperation(UnityWebRequest r) : base(() => r.isDone) { webRequest = r; m_Progress = () => r.downloadProgress; }
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		static readonly HttpClient s_Client = new HttpClient();

		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		volatile bool m_Done;
		volatile bool m_Started;
		string m_Error;
		bool m_NetworkError;
		long m_Received, m_Length = -1;
		CancellationTokenSource m_Cancel;

		public string url { get; set; }
		public string method { get; set; } = kHttpVerbGET;
		public int timeout { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public long responseCode { get; private set; }
		public bool isDone => m_Done;
		public bool isNetworkError => m_Done && m_NetworkError;
		public bool isError => isNetworkError;
		public string error => m_Done ? m_Error : null;
		public ulong downloadedBytes => (ulong)Interlocked.Read(ref m_Received);
		public float downloadProgress
		{
			get
			{
				if (m_Done) return 1f;
				if (!m_Started) return -1f;
				long len = Interlocked.Read(ref m_Length);
				return len > 0 ? (float)Interlocked.Read(ref m_Received) / len : 0f;
			}
		}

		public UnityWebRequest() { }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
		}

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
		public static UnityWebRequest GetAssetBundle(string uri) => GetAssetBundle(uri, 0u);
		public static UnityWebRequest GetAssetBundle(string uri, uint crc) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null);

		public AsyncOperation Send() => SendWebRequest();
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation(this);
			// A second send returns a fresh operation on the same request and changes nothing.
			// Unity throws an InvalidOperationException when a request is sent twice.
			if (m_Started) return op;
			m_Started = true;
			string path = LocalPath(url);
			if (path != null)
			{
				if (File.Exists(path)) { Finish(200, File.ReadAllBytes(path), null, false); }
				else Finish(0, null, "Cannot connect to destination host", true);
				return op;
			}
			m_Cancel = new CancellationTokenSource();
			if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
			Task.Run(() => Run(m_Cancel.Token));
			return op;
		}

		// A file path or file:// URL, read from disk; null for a web address.
		internal static string LocalPath(string url)
		{
			if (string.IsNullOrEmpty(url)) return null;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return Uri.UnescapeDataString(new Uri(url).LocalPath);
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) return null;
			return url;
		}

		async Task Run(CancellationToken ct)
		{
			try
			{
				using (var msg = new HttpRequestMessage(new HttpMethod(method), url))
				{
					if (uploadHandler?.data != null)
					{
						msg.Content = new ByteArrayContent(uploadHandler.data);
						if (uploadHandler.contentType != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
					}
					// No member here adds to m_Headers, so unlike with Unity's SetRequestHeader no
					// custom header can be set and this loop sends none.
					foreach (KeyValuePair<string, string> h in m_Headers)
						if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value)) msg.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
					using (HttpResponseMessage resp = await s_Client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, ct))
					{
						foreach (var h in resp.Headers) m_ResponseHeaders[h.Key] = string.Join(",", h.Value);
						foreach (var h in resp.Content.Headers) m_ResponseHeaders[h.Key] = string.Join(",", h.Value);
						Interlocked.Exchange(ref m_Length, resp.Content.Headers.ContentLength ?? -1);
						var buffer = new MemoryStream();
						using (Stream s = await resp.Content.ReadAsStreamAsync(ct))
						{
							var chunk = new byte[16384];
							int n;
							while ((n = await s.ReadAsync(chunk, 0, chunk.Length, ct)) > 0)
							{
								buffer.Write(chunk, 0, n);
								Interlocked.Add(ref m_Received, n);
							}
						}
						int code = (int)resp.StatusCode;
						Finish(code, buffer.ToArray(), code >= 400 ? "HTTP/1.1 " + code + " " + resp.ReasonPhrase : null, false);
					}
				}
			}
			catch (OperationCanceledException) { Finish(0, null, m_Aborted ? "Request aborted" : "Request timeout", true); }
			catch (Exception e) { Finish(0, null, e is HttpRequestException ? "Cannot connect to destination host" : e.Message, true); }
		}

		void Finish(long code, byte[] data, string err, bool networkError)
		{
			responseCode = code;
			m_Error = err;
			m_NetworkError = networkError;
			if (data != null) Interlocked.Exchange(ref m_Received, data.Length);
			if (data != null) downloadHandler?.Received(data);
			m_Done = true;
		}

		/// <summary>
		/// No member sets this, so a cancelled request always reports "Request timeout". Unity's
		/// Abort has no counterpart here.
		/// </summary>
		bool m_Aborted;

		public void Dispose()
		{
			if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
			if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
			m_Cancel?.Dispose();
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.Networking;

	// WWW: a request started at construction; a coroutine yielding it waits until it is done.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest m_Request;

		public WWW(string url)
		{
			m_Request = UnityWebRequest.Get(url);
			m_Request.SendWebRequest();
		}

		public string url => m_Request.url;
		public bool isDone => m_Request.isDone;
		public string error => !m_Request.isDone ? null : m_Request.error;
		public byte[] bytes => m_Request.isDone ? (m_Request.downloadHandler.data ?? new byte[0]) : new byte[0];
		public string text => m_Request.isDone ? (m_Request.downloadHandler.text ?? "") : "";
		public override bool keepWaiting => !m_Request.isDone;
		public void Dispose() => m_Request.Dispose();
	}
}
