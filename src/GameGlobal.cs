using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 게임 전역 값과 관리자 모음 (Singleton). 여기서는 오류 기록만: 나머지 멤버는 경기 쪽 파일이 더한다.
/// </summary>
public partial class GameGlobal
{
	/// <summary>
	/// 예외 등 남겨둘 내용을 시각과 함께 persistentDataPath 의 GameLog.txt 에 덧붙인다.
	/// </summary>
	public void LogFile(string text)
	{
		try
		{
			string path = Path.Combine(Application.persistentDataPath, "GameLog.txt");
			File.AppendAllText(path, string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1}{2}", DateTime.Now, text, Environment.NewLine));
		}
		catch (Exception e)
		{
			Debug.LogWarning("[GameGlobal] LogFile : " + e.Message);
		}
	}
}
