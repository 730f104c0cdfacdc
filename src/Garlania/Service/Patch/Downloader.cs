/*
 * Downloads a list of files through a fixed number of UnityWebRequest slots that run in parallel,
 * and reports each finished file through callbacks. The single instance is created the first time
 * Instance is read. The callbacks are public fields that the Download coroutine reads while it
 * runs. An error on any request disposes every live request, calls onError and ends the whole
 * download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace Garlania.Service.Patch
{
	public class Downloader
	{
		public static Downloader Instance
		{
			get
			{
				if (Downloader.instance == null)
				{
					Downloader.instance = new Downloader();
				}
				return Downloader.instance;
			}
		}

		public int downloadComplete
		{
			get;
			private set;
		}

		public ulong downloadedBytes
		{
			get;
			private set;
		}

		public UnityWebRequest[] requests
		{
			get;
			private set;
		}

		public IEnumerator Download(List<string> patchURL, int maxRequestCount = 3)
		{
			if (patchURL == null)
			{
				this.OnError("[PatchManager - Download] patchURL list is null");
				yield break;
			}
			this.downloadComplete = 0;
			this.downloadedBytes = 0UL;
			int downloadIdx = 0;
			this.requests = new UnityWebRequest[maxRequestCount];
			// Runs until as many files have completed as there are URLs; an empty list finishes at
			// once.
			while (patchURL.Count > this.downloadComplete)
			{
				// Handles one slot per frame, because every branch below yields before moving on,
				// so slots fill one frame apart. An empty slot takes the next URL: with 3 slots
				// and 5 URLs, the fourth and fifth start only as slots free up.
				for (int i = 0; i < this.requests.Length; i++)
				{
					if (this.requests[i] == null && patchURL.Count > downloadIdx)
					{
						this.requests[i] = new UnityWebRequest();
						this.requests[i] = UnityWebRequest.Get(patchURL[downloadIdx]);
						downloadIdx++;
						if (this.requests[i] == null)
						{
							this.OnError("[PatchManager - Download] UnityWebRequest is null");
							yield break;
						}
						this.requests[i].disposeDownloadHandlerOnDispose = true;
						this.requests[i].Send();
					}
					// A slot that is still empty here means every URL has already been handed out.
					bool isIdle = this.requests[i] == null;
					if (isIdle)
					{
						yield return 0;
						continue;
					}
					bool isError = this.requests[i].isError;
					if (isError)
					{
						this.OnError(this.requests[i].error);
						yield break;
					}
					bool isDone = this.requests[i].isDone;
					if (isDone)
					{
						if (this.onComplete != null)
						{
							string[] segments = this.requests[i].url.Split(new char[]
							{
								'/'
							});
							// The key is the last URL path segment, so ".../resource_123/x.bundle"
							// gives "x.bundle"; a URL with no '/' gives null.
							string key = (segments.Length > 1) ? segments[segments.Length - 1] : null;
							if (this.onComplete != null)
							{
								this.onComplete(key, this.requests[i].downloadHandler.data);
							}
							this.requests[i].Dispose();
							this.requests[i] = null;
							this.downloadComplete++;
						}
						this.requests[i] = null;
					}
					else
					{
						if (this.onUpdateProgress != null)
						{
							// Reports the byte count of this one request only, not a total across
							// files.
							this.onUpdateProgress(this.requests[i].downloadedBytes);
						}
					}
					yield return 0;
				}
			}
			yield break;
		}

		private void OnError(string msg)
		{
			bool hasRequests = this.requests != null;
			if (hasRequests)
			{
				for (int i = 0; i < this.requests.Length; i++)
				{
					if (this.requests[i] != null)
					{
						this.requests[i].Dispose();
					}
				}
			}
			if (this.onError != null)
			{
				this.onError(msg);
			}
		}

		private static Downloader instance;

		public Action<ulong> onUpdateProgress;

		public Action<string> onError;

		public Action<string, byte[]> onComplete;
	}
}
