/*
 * Shows or hides one of two notice sprites chosen by type. The array needs at least two entries,
 * and any type other than FREE_NORMAL or FREE_SPECIAL is ignored.
 */
using UnityEngine;

public class FreeNoticeGroupUI : MonoBehaviour
{
	public const int FREE_NORMAL = 0;
	public const int FREE_SPECIAL = 1;
	public const int FREE_MAX = 2;

	[SerializeField] private UISprite[] notice;


	//===============================================================================
	public void Active_Notice(int type, bool active)
	{
		if (notice == null || notice.Length < 2)
			return;

		switch(type)
		{
		case FREE_NORMAL:
		case FREE_SPECIAL:
				UIUtil.SetActive(notice[type], active);
			break;
		}
	}
}
