namespace Season.Auto
{
	/// <summary>
	/// 자동 진행 화면 쪽: AutoPlayer 가 시작/진행 횟수/중단/로그를 알린다 (SeasonAutoTool).
	/// </summary>
	public interface IControl
	{
		void OnActiveUI(int playCount, int maxCount, dgOnUIEvent onBreak);
		void OnRefreshUI(int playCount, int maxCount);
		void OnBreakUI();
		void OnLOG(Step step, string logInfo);
	}
}
