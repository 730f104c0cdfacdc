// Stand-in for the Unity engine: Camera (plain perspective/orthographic projection maths, draws nothing) and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		static readonly List<WeakReference<Camera>> s_All = new List<WeakReference<Camera>>();
		public Camera() { lock (s_All) s_All.Add(new WeakReference<Camera>(this)); }

		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				lock (s_All)
				{
					s_All.RemoveAll(w => !w.TryGetTarget(out Camera c) || c.m_Destroyed);
					foreach (var w in s_All) if (w.TryGetTarget(out Camera c) && c.isActiveAndEnabled) list.Add(c);
				}
				return list.ToArray();
			}
		}
		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get { foreach (Camera c in allCameras) if (c.gameObject.CompareTag("MainCamera")) return c; return null; }
		}

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
			set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
		}
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		float m_Aspect = -1f;
		public float aspect { get => m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }

		// Camera space: the camera looks down its +z, left-handed, scale ignored.
		Vector3 ToCamera(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
		Vector3 FromCamera(Vector3 local) => transform.rotation * local + transform.position;
		float HalfHeightAt(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = ToCamera(position);
			float hh = orthographic ? orthographicSize : Math.Abs(l.z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (hh == 0f) return new Vector3(0.5f, 0.5f, l.z);
			float sx = l.x / (hh * aspect), sy = l.y / hh;
			return new Vector3((sx + 1f) * 0.5f, (sy + 1f) * 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeightAt(position.z);
			return FromCamera(new Vector3((position.x * 2f - 1f) * hh * aspect, (position.y * 2f - 1f) * hh, position.z));
		}
		public Vector3 ViewportToScreenPoint(Vector3 position) { Rect p = pixelRect; return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { Rect p = pixelRect; return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
	}

	/// <summary>
	/// This stub defines only two orientations, while Unity's enum also has Portrait,
	/// PortraitUpsideDown and LandscapeRight.
	/// </summary>
	public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }

	public static partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// The player's window: a fixed landscape size.
	public static partial class Screen
	{
		/// <summary>
		/// Width and height are fixed at 1280 by 720 in this stub and nothing changes them, unlike
		/// Unity, where they report the size of the actual game window or device screen; every
		/// camera's pixelRect and default aspect follow from them.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}
}
