using UnityEngine;

/// <summary>
/// 시즌 현황 상자의 "시즌 초기화" 면: 안내 문구와 확인/취소. 확인은 상자의 OnSeasonInit,
/// 취소는 OnSeasonCancel 로 올라간다.
/// </summary>
public class SeasonInitUI : MonoBehaviour
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Desc;
	[SerializeField] private UIButton button_Ok;
	[SerializeField] private UIButton button_Cancel;

	void Awake()
	{
		UIUtil.SetLabel(label_Title, 911502);
		UIUtil.SetLabel(label_Desc, 911142);
		if (null != button_Ok) EventDelegate.Add(button_Ok.onClick, OnClickOk);
		if (null != button_Cancel) EventDelegate.Add(button_Cancel.onClick, OnClickCancel);
	}

	void OnClickOk()
	{
		gameObject.SendMessageUpwards("OnSeasonInit", null, SendMessageOptions.DontRequireReceiver);
	}

	void OnClickCancel()
	{
		gameObject.SendMessageUpwards("OnSeasonCancel", null, SendMessageOptions.DontRequireReceiver);
	}
}
