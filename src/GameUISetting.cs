using UnityEngine;

/// <summary>
/// 경기 화면 쪽 설정: 시뮬레이션 경기에서 라인업 창을 펼쳐 두는지, 이모티콘 그림.
/// </summary>
public static class GameUISetting
{
	/// <summary>
	/// 시뮬레이션 경기의 라인업 창 표시 여부(경기 메뉴의 라인업 토글이 바꾼다).
	/// </summary>
	public static bool isSimulLineup = false;

	public static Texture2D GetEmoticonTexture(string name)
	{
		return string.IsNullOrEmpty(name) ? null : Resources.Load<Texture2D>("Texture/Emoticon/" + name);
	}
}
