/*
 * Shows a grade change in versus and times its animation. Apply records the type and resets
 * elapsed to zero. Update adds each frame's time, and IsAnimEnd turns true once elapsed reaches
 * animTime.
 */
using UnityEngine;

/// <summary>
/// 대전 등급 승급/강등 연출 창 (UI.VersusGrade). 연출이 끝나면 IsAnimEnd 가 true.
/// </summary>
public class EffectVersusGrade : UIBase
{
	public enum Type
	{
		None = 0,
		Up,
		Down,
		NewWeek,
	}

	[SerializeField] UILabel	label_Grade;
	[SerializeField] float		animTime = 2.0f;

	Type	effType = Type.None;
	float	elapsed;

	public Type type { get { return effType; } }

	public static EffectVersusGrade Open(VersusInfo info, Type type)
	{
		EffectVersusGrade ui = MainUI.ActiveUI<EffectVersusGrade>(UI.VersusGrade, new UIResc("Versus/EffectVersusGrade"));
		if (ui != null)
			ui.Apply(info, type);
		return ui;
	}

	public void Apply(VersusInfo info, Type type)
	{
		effType = type;
		elapsed = 0.0f;

		VersusUserGroupPointData data = (info != null) ? VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint) : null;
		// The grade label is set only when a table row matches the mode and rank point; otherwise
		// it keeps its old text.
		if (data != null)
			UIUtil.SetLabel(label_Grade, data.classNameStringID);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
	}

	public bool IsAnimEnd()
	{
		return animTime <= elapsed;
	}
}
