namespace Versus
{
	/// <summary>
	/// 대전 모드: 액션, 시뮬레이션, 친선전. VersusManager.vsModeInfo 는 이 값으로 색인한다.
	/// </summary>
	public enum eModeType
	{
		Action = 0,
		Simulation,
		Friendly,
		Max
	}
}
