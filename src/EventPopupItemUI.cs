using UnityEngine;

/// <summary>
/// One event in the event popup's list: its title, and a highlight while it is the one shown.
/// Clicking it hands its data to clickEvent.
/// </summary>
public class EventPopupItemUI : MonoBehaviour
{
	public delegate void dgOnClickEventPopup(EventPopupData data);

	[SerializeField] UILabel label_Title;
	[SerializeField] GameObject goSelect;

	public dgOnClickEventPopup clickEvent;
	public EventPopupData data { get; private set; }

	public void Adjust(EventPopupData eventData, bool isSelect)
	{
		data = eventData;
		UIUtil.SetLabel(label_Title, eventData != null ? eventData.title : string.Empty);
		UIUtil.SetActive(goSelect, isSelect);
	}

	void OnClick()
	{
		// 다른 항목의 하이라이트는 끄고 이 항목만 켠다.
		if (transform.parent != null)
			foreach (EventPopupItemUI item in transform.parent.GetComponentsInChildren<EventPopupItemUI>())
				UIUtil.SetActive(item.goSelect, item == this);

		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (clickEvent != null && data != null)
			clickEvent(data);
	}
}
