namespace Manage.Define
{
	/// <summary>
	/// Plain values the managers pass as defaults: Default is the first slot (starter 0, the
	/// first lineup index) or no uniform.
	/// </summary>
	public enum ConstValue
	{
		Default = 0,
		Zero = 0,
		One = 1,
	}
}
