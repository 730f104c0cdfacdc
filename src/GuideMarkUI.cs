/*
 * Places guide marks. Each GuideMarkUI whose page and guide numbers are active creates one
 * GuideMarkRC under itself at Start and registers it in a static list shared by all instances. The
 * marks start hidden, and static Active shows or hides them together. Clicks are forwarded with
 * the page and guide numbers to the static onClickGuide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideMarkRC : UIBase
{
	[SerializeField]	UILabel label_Desc	= null;

	public Action	onClickGuide	{ get; set; }

	public int	depth				{ get; private set; }

	public void SetDepth(int depth)
	{
		this.depth = depth;
	}

	public void SetLabelDesc(int pageNo, int guideNo)
	{
		// Hides the description label whatever numbers are passed.
		UIUtil.SetActive(label_Desc, false);
	}

	public void OnClickGuide()
	{
		if (onClickGuide != null)
		{
			onClickGuide();
		}
	}
}

public class GuideMarkUI : UIBase
{
	// Static Variable
	public static List<GuideMarkRC>	lstMarkRCs = new List<GuideMarkRC>();


	// Variable
	GuideMarkRC	gMarkRC	= null;

	// Inspector Variable
	[SerializeField]	int pageNo	= -1;
	[SerializeField]	int guideNo	= -1;


	//Static Property
	public static Action<int, int>	onClickGuide	{ get; set; }
	

	#region FUNC
	void Start()
	{
		Attach();
	}

	void OnDestroy()
	{
		Detach();
	}
	#endregion FUNC

	#region FUNC
	void Attach()
	{
		if ( !Guide.App.Utility.IsActiveGuide(pageNo, guideNo) )
		{
			return;
		}


		if (null == gMarkRC)
		{
			gMarkRC = MakeUI<GuideMarkRC>(gameObject, new UIResc(AppResc.guideMark));
		}

		if(null == gMarkRC)
		{
			Debug.LogErrorFormat("GuideMarkRC load failed : {0}.{1:000}", pageNo, guideNo);
			// Debug.Break pauses the editor so the load failure is noticed.
			Debug.Break();
			return;
		}

		UIPanel oPanel = gMarkRC.GetComponent<UIPanel>();
		UIPanel pPanel = GetComponentInParent<UIPanel>();
		if (null != pPanel && null != oPanel)
		{
			// Puts the mark just above the parent panel's band: a parent below 90 gives 95, below
			// 140 gives 145, and anything else gives 195. For example, a parent at 100 gives 145.
			if(pPanel.depth < 90)
			{
				oPanel.depth = 95;
			}
			else if(pPanel.depth < 140)
			{
				oPanel.depth = 145;
			}
			else
			{
				oPanel.depth = 195;
			}

		    gMarkRC.SetDepth(oPanel.depth);
		}
		else
		{
			Debug.LogErrorFormat("[GUIDE] ERROR! {0}.{1}, {2}/{3}", pageNo, guideNo, (oPanel != null) ? oPanel.depth : -1, (pPanel != null) ? pPanel.depth : -1);
		}

		UIUtil.SetActive(gMarkRC, false);
		// The mark is registered even when its depth could not be set.
		lstMarkRCs.Add(gMarkRC);

		gMarkRC.SetLabelDesc(pageNo, guideNo);
		gMarkRC.onClickGuide = OnClickGuide;
	}
	void Detach()
	{
		if(null != gMarkRC)
		{
			lstMarkRCs.Remove(gMarkRC);
		}
	}

	void OnClickGuide()
	{
		if (onClickGuide != null)
		{
			onClickGuide(pageNo, guideNo);
		}
	}

	/// <summary>
	/// Changing the numbers only updates the label; it does not repeat the IsActiveGuide check made
	/// at Start.
	/// </summary>
	public void Apply(int pageNo, int guideNo)
	{
		this.pageNo = pageNo;
		this.guideNo = guideNo;

		if (gMarkRC != null)
		{
			gMarkRC.SetLabelDesc(pageNo, guideNo);
		}
	}

	public void ApplyPageNo(int pageNo)
	{
		this.pageNo = pageNo;

		if (gMarkRC != null)
		{
			gMarkRC.SetLabelDesc(pageNo, guideNo);
		}
	}

	public void ApplyGuideNo(int guideNo)
	{
		this.guideNo = guideNo;

		if (gMarkRC != null)
		{
			gMarkRC.SetLabelDesc(pageNo, guideNo);
		}
	}


	public static void Active(bool isActive)
	{
		if (lstMarkRCs.Count < 1)
		{
			return;
		}

		for (int i = 0; i < lstMarkRCs.Count; ++i)
		{
			UIUtil.SetActive(lstMarkRCs[i], isActive);
		}
	}

	public static bool IsVaildGuide(int viewDepth)
	{
        for (int i = 0; i < lstMarkRCs.Count; ++i)
		{
			bool visible = false;
            // Briefly activates each mark so that activeInHierarchy shows whether its parents are
            // active, then hides it again, so every mark checked ends up hidden. Returns true for
            // the first visible mark deeper than viewDepth.
            UIUtil.SetActive(lstMarkRCs[i], true);
			visible = lstMarkRCs[i].gameObject.activeInHierarchy;
            UIUtil.SetActive(lstMarkRCs[i], false);
			if(visible && viewDepth < lstMarkRCs[i].depth)
			{
				return true;
			}			
		}
		return false;
	}
	#endregion FUNC
}
