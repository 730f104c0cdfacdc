// Stand-in for the Unity engine: the player loop. The player and the tests drive frames through it.
using System;
using System.Collections.Generic;
using UnityEngine.Runtime;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// Game time of one frame. Frames run as fast as the machine allows.
		public static float frameStep = 1f / 30f;
		// Real time a frame takes at least (0: as fast as the machine allows), for servers to keep up with game-time timeouts.
		public static int minFrameMilliseconds;
		static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
		public static int exceptionCount;
		public static Exception lastException;
		// Called for every exception a message, coroutine or callback throws (Unity logs and goes on).
		public static event Action<Exception> exceptionThrown;
		// Called at the end of every frame (the player polls its input there).
		public static event Action frameEnded;

		static float s_FixedAccum;

		internal static void Report(Exception e)
		{
			exceptionCount++;
			lastException = e;
			Debug.LogException(e);
			exceptionThrown?.Invoke(e);
		}

		// Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI (repaint), end of frame, Destroy, scene loads.
		public static void Step()
		{
			long started = s_Clock.ElapsedMilliseconds;
			float step = frameStep;
			Time.frameCount++;
			Time.unscaledDeltaTime = step;
			Time.unscaledTime += step;
			Time.realtimeSinceStartup += step;
			float dt = step * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;

			MonoBehaviour[] live = Lifecycle.s_Live.ToArray();
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.m_OnEnabled || mb.m_Started) continue;
				mb.m_Started = true;
				Messages m = Messages.Of(mb.GetType());
				if (m.Start == null) continue;
				object r = Lifecycle.Call(mb, m.Start);
				if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
			}

			s_FixedAccum += dt;
			int fixedSteps = 0;
			while (s_FixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && fixedSteps < 10)
			{
				s_FixedAccum -= Time.fixedDeltaTime;
				fixedSteps++;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedTimeStep = true;
				Time.deltaTime = Time.fixedDeltaTime;
				Send(live, m => m.FixedUpdate);
				Time.inFixedTimeStep = false;
				Time.deltaTime = dt;
			}
			if (fixedSteps == 10) s_FixedAccum = 0f;

			Send(live, m => m.Update);
			Coroutines.Run(false);
			Invokes.Run();
			MonoBehaviour[] late = Lifecycle.s_Live.ToArray();
			Send(late, m => m.LateUpdate);
			GUI.Repaint(() => Send(late, m => m.OnGUI));
			Coroutines.Run(true);
			Lifecycle.ProcessPendingDestroy();
			UnityEngine.SceneManagement.SceneManager.ProcessPendingLoad();
			Input.EndFrame();
			frameEnded?.Invoke();
			long left = minFrameMilliseconds - (s_Clock.ElapsedMilliseconds - started);
			if (left > 0) System.Threading.Thread.Sleep((int)left);
		}

		static void Send(MonoBehaviour[] list, Func<Messages, System.Reflection.MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.m_OnEnabled || !mb.m_Started) continue;
				System.Reflection.MethodInfo mi = pick(Messages.Of(mb.GetType()));
				if (mi != null) Lifecycle.Call(mb, mi);
			}
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Step();
		}

		// Runs frames until the given game time (unscaled) has passed.
		public static void RunFor(float seconds)
		{
			float end = Time.unscaledTime + seconds;
			while (Time.unscaledTime < end - 1e-5f) Step();
		}

		// Runs frames until the condition holds or the (unscaled) game time runs out; tells which.
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			float end = Time.unscaledTime + maxSeconds;
			while (!condition())
			{
				if (Time.unscaledTime >= end) return false;
				Step();
			}
			return true;
		}

		// Registers a scene: its name and the classes the scene carries (one GameObject each).
		public static void AddScene(string name, params Type[] components) => AddScene(name, components, new string[0]);
		// ... and the blank objects the scene holds, by name (found with GameObject.Find; they give the components asked of them).
		public static void AddScene(string name, Type[] components, string[] objects) => UnityEngine.SceneManagement.SceneManager.Register(name, components, objects);

		// A GameObject carrying that class as a scene holds it (its fields wired to blank widgets), woken.
		public static Component CreateSceneObject(Type type)
		{
			var go = new GameObject(type.Name) { m_Placeholder = true };
			return Placeholders.AddWired(go, type);
		}

		// Destroys every object, stops every coroutine and resets the clock (between tests).
		public static void Reset()
		{
			foreach (GameObject go in Lifecycle.Roots()) Lifecycle.DestroyImmediate(go);
			Lifecycle.s_Objects.Clear();
			Lifecycle.s_Live.Clear();
			Lifecycle.s_PendingDestroy.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			UnityEngine.SceneManagement.SceneManager.ClearPending();
			Input.ResetInputAxes();
			Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = Time.fixedTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			s_FixedAccum = 0f;
		}
	}
}
