/*
 * Draws a debug overlay in development builds only. Update counts frames over windows of about one
 * second of unscaled time and turns the count into an average frame time and a frame rate. OnGUI
 * prints those values, and while isMatch is set it also prints ping, both overall values and a
 * data-manager flag, each as outlined text. The static fields let match code feed values in
 * without holding a reference to this component.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float timeA;
	public int fps;
	public int lastFPS;
	float lastTime;

	public static uint latencyGap = 0;
	/// <summary>
	/// Per-frame time buckets that other code fills. At the end of each window they are divided by
	/// the frame count into milliseconds per frame, then zeroed.
	/// </summary>
	public static float[] updateTime;
	float[] time;

	public static int overallHome;
	public static int overallAway;

	// 경기 중일 때만 추가 정보를 보여줌.
	public static bool isMatch = false;

	float deltaTime = 0.0f;


	void Start()
	{
		timeA = Time.timeSinceLevelLoad;
		updateTime = new float[7];
		time = new float[7];

		DontDestroyOnLoad(this);
	}

	void Update()
	{
		if (!Debug.isDebugBuild)
			return;

		deltaTime += Time.unscaledDeltaTime;

		if (Time.unscaledTime - timeA <= 1)
		{
			fps++;
		}
		else
		{
			// The frame that closes the window is counted too. For example, 59 counted frames and
			// 1.01 s of deltaTime give lastFPS 60 and lastTime about 16.8 ms.
			lastFPS = fps + 1;
			lastTime = (deltaTime / lastFPS) * 1000.0f;

			for (int i = 0; i < 7; ++i)
			{
				time[i] = (updateTime[i] / lastFPS) * 1000.0f;
				updateTime[i] = 0;
			}

			timeA = Time.unscaledTime;
			fps = 0;
			deltaTime = 0.0f;
		}
	}

	/// <summary>
	/// Fakes an outline by drawing the text in black shifted 2 pixels left, right, up and down,
	/// then in white at the original spot. Font size is 2/80 of screen height, which is 27 at 1080.
	/// </summary>
	void DrawText(Rect rect, string text)
	{
		GUIStyle style = new GUIStyle();

		style.alignment = TextAnchor.UpperRight;
		style.fontSize = Screen.height * 2 / 80;
		GUI.Label(rect, text, style);

		GUIStyle backupStyle = style;
		Color backupColor = style.normal.textColor;

		style.normal.textColor = Color.black;

		rect.x -= 2;
		GUI.Label(rect, text, style);
		rect.x += 4;
		GUI.Label(rect, text, style);

		rect.x -= 2;
		rect.y -= 2;
		GUI.Label(rect, text, style);

		rect.y += 4;
		GUI.Label(rect, text, style);

		rect.y -= 2;
		style.normal.textColor = new Color(1, 1, 1, 1);
		GUI.Label(rect, text, style);
	}

	void OnGUI()
	{
		if (!Debug.isDebugBuild)
			return;

		int width = Screen.width, height = Screen.height;

		int offsetY = 0;

		Rect rect = new Rect(0, offsetY, width - 10, height * 2 / 100 - 10);
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", lastTime, lastFPS);
		DrawText(rect, text);
		if (isMatch)
		{
			rect.y += 20;
			text = string.Format("ping ({0:0.00} sec)", latencyGap/1000.0f);
			DrawText(rect, text);

			rect.y += 20;
			text = string.Format("Home overall ({0})", overallHome);
			DrawText(rect, text);

			rect.y += 20;
			text = string.Format("Away overall ({0})", overallAway);
			DrawText(rect, text);

			rect.y += 20;
			text = string.Format("isWithDH ({0})", Match.Instance.dataMgr.isWithDH);
			DrawText(rect, text);
		}
		

	}
}
