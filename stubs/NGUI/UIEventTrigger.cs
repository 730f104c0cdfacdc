// Stand-in for NGUI's UIEventTrigger: lists of EventDelegate fired by the UI messages that reach its object.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	// True when the object has no collider, or its collider is enabled.
	public bool isColliderEnabled
	{
		get
		{
			Collider c = NGUITools.Find<Collider>(gameObject);
			return c == null || c.enabled;
		}
	}

	void Fire(List<EventDelegate> list)
	{
		if (current != null || !isColliderEnabled) return;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}

	void OnPress(bool pressed) => Fire(pressed ? onPress : onRelease);
	void OnClick() => Fire(onClick);
}
