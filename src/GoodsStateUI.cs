/*
 * Shows the state badge of a goods entry: remaining counts, a live countdown, or a free-item timer
 * group. Apply stores the goods and asks CheckEventState whether the given event type still
 * applies, hiding the whole object if not. If it does apply, Apply resets the free group and
 * notice label and runs one Apply_* routine for that event type. The eventType argument is
 * separate from goods.eventType, so a Period badge can be shown for free goods, which then get the
 * free timer layout. Timers run as coroutines that refresh every second and call onStopAni when
 * time is up.
 */
using System;
using UnityEngine;
using System.Collections;

public class GoodsStateUI : MonoBehaviour
{
	[SerializeField] UISprite		sprite_Label;
	[SerializeField] UILabel		label_Notice;

	/// <summary>
	/// SetTimer invokes this once, when the remaining time reaches zero or below.
	/// </summary>
	public Action					onStopAni;

	[SerializeField] GameObject	FreeGroup;
	[SerializeField] UILabel		label_FreeTitle;
	[SerializeField] UILabel		label_FreeVal;

	//===============================================================================
	public GoodsData		goods			{ get; protected set; }
	public GoodsEventType	type			{
		get { return goods != null ? goods.eventType : GoodsEventType.None; }
	}

	public UIColor	labelColor		{
		set { UIUtil.SetColor(this.sprite_Label, value); }
	}

	public bool		freeCharging	{
		get
		{
			// Zero seconds left still counts as charging here, while CheckEventState requires more
			// than zero.
			return (this.type == GoodsEventType.FreeNormal || this.type == GoodsEventType.FreeLuxury)
				&& this.goods.expireTimer.totalSeconds >= 0d;
		}
	}

	//===============================================================================
	public bool Apply(GoodsEventType eventType, GoodsData goods)
	{
		// A null goods returns false without touching visibility.
		if (goods == null)
			return false;

		this.goods = goods;

		if (!CheckEventState(eventType))
		{
			UIUtil.SetActive(this, false);
			return false;
		}

		UIUtil.SetActive(this, true);

		UIUtil.SetActive(this.FreeGroup, false);
		UIUtil.SetActive(this.label_Notice, false);

		switch (eventType)
		{
		case GoodsEventType.Period:
				if (this.goods.eventType == GoodsEventType.FreeNormal
					|| this.goods.eventType == GoodsEventType.FreeLuxury
					|| this.goods.eventType == GoodsEventType.FreeForce)
				{
					Apply_Period_Free();
				}
				else
				{
					Apply_Period();
				}
			break;
		case GoodsEventType.PersonalCount:
				Apply_PersonalCount();
			break;
		case GoodsEventType.TotalCount:
				Apply_TotalCount();
			break;
		case GoodsEventType.FreeNormal:
		case GoodsEventType.FreeLuxury:
				Apply_PersonalCount_Free();
			break;
		case GoodsEventType.FreeForce:
				Apply_Force_Free();
			break;
		}

		return true;
	}

	bool CheckEventState(GoodsEventType eventType)
	{
		switch (eventType)
		{
		case GoodsEventType.None:
			return false;

		case GoodsEventType.TotalCount:
		case GoodsEventType.PersonalCount:
			return (this.goods.limitNowCount < this.goods.limitCount);

		case GoodsEventType.Period:
			if (this.goods.eventType == GoodsEventType.FreeLuxury
				|| this.goods.eventType == GoodsEventType.FreeNormal
				|| this.goods.eventType == GoodsEventType.FreeForce)
			{
				// 이용 만료 시간은 잘림이 없어야함 -> total
				return (this.goods.expireTimer.totalSeconds > 0d);
			}

			// Non-free goods also need isShowDate set to show the period badge.
			return (this.goods.isShowDate && this.goods.expireTimer.totalSeconds > 0d);

		case GoodsEventType.FreeNormal:
		case GoodsEventType.FreeLuxury:
		case GoodsEventType.FreeForce:
			return (this.goods.limitNowCount < this.goods.limitCount);
		}

		return false;
	}
		
	void Apply_Period()
	{
		UIUtil.SetActive(this.label_Notice, true);
		StartCoroutine(SetTimer(this.label_Notice));
		this.labelColor = CustomColor.Color_14;
	}

	void Apply_PersonalCount()
	{
		UIUtil.SetActive(this.label_Notice, true);
		// The format receives the remaining count, e.g. limitCount 5 and limitNowCount 2 give 3.
		UIUtil.SetLabel(this.label_Notice, string.Format(Manage.Utility.GetString(936362), this.goods.limitCount - this.goods.limitNowCount));
		this.labelColor = CustomColor.Color_20;
	}

	void Apply_TotalCount()
	{
		UIUtil.SetActive(this.label_Notice, true);
		// The format receives the remaining and the total count, e.g. 3 and 5 for limitCount 5 and
		// limitNowCount 2.
		UIUtil.SetLabel(this.label_Notice, string.Format(Manage.Utility.GetString(936363), this.goods.limitCount - this.goods.limitNowCount, this.goods.limitCount));
		this.labelColor = CustomColor.Color_20;
	}

	void Apply_PersonalCount_Free()
	{
		UIUtil.SetActive(this.label_Notice, true);
		UIUtil.SetLabel(this.label_Notice, string.Format(Manage.Utility.GetString(936327), this.goods.limitCount - this.goods.limitNowCount));
		this.labelColor = CustomColor.Color_20;
	}

	void Apply_Period_Free()
	{
		UIUtil.SetActive(this.FreeGroup, true);
		UIUtil.SetLabel(this.label_FreeTitle, Manage.Utility.GetString(936324), CustomColor.Color_05);

		StartCoroutine(SetTimer(this.label_FreeVal));
		this.labelColor = CustomColor.Color_16;
	}

	void Apply_Force_Free()
	{
		UIUtil.SetActive(this.label_Notice, true);
		UIUtil.SetLabel(this.label_Notice, string.Format(Manage.Utility.GetString(936398), this.goods.limitCount - this.goods.limitNowCount));
		this.labelColor = CustomColor.Color_16;
	}

	IEnumerator SetTimer(UILabel label)
	{
		while (true)
		{
			TimeSpan remainTime = this.goods.expireTimer.remainTime;

			string	remainTimer = null;
			// One day 5 hours takes the first format with 1 and 5; 2 hours 3 minutes 4 seconds
			// takes the second with 2, 3 and 4.
			if (remainTime.Days > 0)
				remainTimer = string.Format(Manage.Utility.GetString(936337), remainTime.Days, remainTime.Hours);		// 00일 00시간
			else
				remainTimer = string.Format(Manage.Utility.GetString(936325), remainTime.Hours, remainTime.Minutes, remainTime.Seconds);		// 00시간 00분 00초

			// Inactive labels are skipped, but the loop keeps counting down.
			if (label.gameObject.activeSelf)
				UIUtil.SetLabel(label, remainTimer);

			// Once no time remains, the last text stays on the label, onStopAni fires and the
			// coroutine ends.
			if (remainTime.TotalSeconds > 0d)
			{
				yield return new WaitForSeconds(1);
			}
			else
			{
				if (this.onStopAni != null)
					this.onStopAni();

				break;
			}
		}
	}
}
