/*
 * Loads rows of a type name and an animation state path into one string set per
 * AnimationShadowType, so IsUseShadowUpdate can answer whether the shadow follows the model for a
 * given state. Each row lands in the set of its own type, and length is the sum of all set sizes.
 */
using System.Collections.Generic;

/// <summary>
/// 그림자가 모델을 따라가야 하는 (발이 바닥에서 떨어지는) 애니메이션 상태. 한 줄에 종류와 상태 경로.
/// </summary>
public class AnimationShadowTBL : LineTBL<AnimationShadowTBL>
{
	HashSet<string>[] setData;

	public AnimationShadowTBL()
	{
		setData = new HashSet<string>[(int)AnimationShadowType.max];
		for (int i = 0; i < setData.Length; ++i)
			setData[i] = new HashSet<string>();
	}

	public override int length { get { int n = 0; foreach (HashSet<string> s in setData) n += s.Count; return n; } }

	protected override void ReadRow(string[] cols)
	{
		AnimationShadowType type;
		// Rows whose first column is not a type name, or names the max sentinel, are skipped
		// without error; a path repeated within one type is kept once by the set.
		if (!System.Enum.TryParse(cols[0], out type) || type == AnimationShadowType.max) return;
		setData[(int)type].Add(cols[1]);
	}

	public override void Destroy()
	{
		foreach (HashSet<string> s in setData) s.Clear();
	}

	static public bool IsUseShadowUpdate(AnimationShadowType type, string hashPath)
	{
		// Out-of-range types and empty paths answer false before the singleton's sets are touched.
		if (type < 0 || type >= AnimationShadowType.max || string.IsNullOrEmpty(hashPath))
			return false;
		return Singleton<AnimationShadowTBL>.Inst.setData[(int)type].Contains(hashPath);
	}
}
