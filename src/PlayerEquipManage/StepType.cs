namespace PlayerEquipManage
{
	/// <summary>
	/// The equipment screen's step: a player chosen first (and then his equipment), or an
	/// equipment piece chosen first (and then the player to wear it).
	/// </summary>
	public enum StepType
	{
		PlayerMode = 0,
		EquipMode,
	}
}
