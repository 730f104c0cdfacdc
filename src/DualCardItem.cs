using UnityEngine;

/// <summary>
/// A player card with both faces (the photo on the front, the record on the back) in one item;
/// SetTextureColor darkens or clears both, as for a card that is not held.
/// </summary>
public class DualCardItem : CardUI
{
	[SerializeField] UITexture texture_Front;
	[SerializeField] UITexture texture_Back;

	public override void Apply(PlayerBase pb = null)
	{
		base.Apply(pb);
		if (pb != null)
			Card.Utility.SetPlayerPhoto(texture_Front, UnitEnum.Size.Large, pb);
	}

	public void SetTextureColor(Color color)
	{
		UIUtil.SetColor(texture_Front, color);
		UIUtil.SetColor(texture_Back, color);
	}
}
