using System;
using UnityEngine;

/// <summary>
/// One step of the tutorial overlay: shows the step's text; a click runs the step's action when it
/// has one, else moves to the next step.
/// </summary>
public class TutorialItemUI : MonoBehaviour
{
	[SerializeField]
	UILabel label_Text;

	public Action<int> onNext = null;
	public Action<int> onAction = null;

	public TutorialStepData data { get; private set; }
	public int index { get; private set; }

	public void Apply( TutorialStepData step, TutorialUI ui )
	{
		data = step;
		// TutorialUI adds this item to its list before Apply, so the last slot is this step's.
		index = ui.ItemList.Count - 1;
		if( null != label_Text )
			label_Text.text = Manage.Utility.GetString( step.nString );
		gameObject.SetActive( false );
	}

	public void OnClick()
	{
		if( null == data )
			return;

		if( 0 != data.action )
		{
			if( null != onAction )
				onAction( index );
		}
		else if( null != onNext )
		{
			onNext( index );
		}
	}
}
