/*
 * Shows a player's set-equipment bonuses. Apply refills a pooled grid with one detail item per set
 * equip, sizes the tooltip background to that count, and tints the icon and label by whether any
 * sets exist. The tooltip stays hidden until OnPress shows it, and OnRelease hides it again. Apply
 * runs Init on first use, which creates the pool from goItem.
 */
using UnityEngine;
using Unit;

public class MatchSetEquipInfo : UIBase 
{
	enum Direction
	{
		left = 0,
		right,
	}

	[SerializeField]
	private	UISprite					sprite_ToolTip;
	[SerializeField]
	private	UISprite					sprite_Icon;
	[SerializeField]
	private	UILabel						label_SetEquip;
	[SerializeField]
	private GameObject					tool_tip;
			/// <summary>
			/// ClearPool passes the grid object to this pool before each refill, so items from an
			/// earlier Apply don't pile up.
			/// </summary>
			GameObjectPool        		goPool;
	[SerializeField]
	private UIGrid						uiGrid;
	[SerializeField]
	private UISprite					sprite_ToolTipBG;
	[SerializeField]
	private UISprite					sprite_ToolTipBG2;
	[SerializeField]
	private Direction			  		direction;
	[SerializeField]
	private GameObject					goItem;
	
	private bool						isInit;
	
	/// <summary>
	/// Padding for the tooltip background: x is added to one cell's width, and y once to the full
	/// column height.
	/// </summary>
	private Vector2				spacing = new Vector2(10.0f, 8.0f);

	public void Init() 
	{

        if (goPool == null && goItem != null)
        {
            goPool = GameObjectPool.MakeComponent(this.gameObject, goItem, 1, 1);
        }

		isInit = true;
	}
	
	public void Clear() 
	{
		ClearPool();
	}

	private void ClearPool()
	{
		if( goPool != null && uiGrid != null )
		{
			goPool.Remove(uiGrid.gameObject);
		}
	}

    public void Apply(Match.Player player)
    {
		if(isInit == false) Init();

		ClearPool();

		bool bIcon = false;
		if(player.playerBase.equipment.setEquips != null && 0 < player.playerBase.equipment.setEquips.Count)
		{
			bIcon = true;
			for(int i = 0; i < player.playerBase.equipment.setEquips.Count; i++)
			{
				GameObject equip = goPool.AddChild(uiGrid.gameObject);
				if(null != equip)
				{
					EquipSetDetailInfoItemUI equipItem = equip.GetComponent<EquipSetDetailInfoItemUI>();
					if(null != equipItem)
					{
						equipItem.Apply(player.playerBase, EquipSetTBL.GetData(player.playerBase.equipment.setEquips[i].setID));
					}
				}
				uiGrid.Reposition();				
			}

			CaculateRect(player.playerBase.equipment.setEquips.Count);
		}
		
		UIUtil.SetActive(sprite_ToolTip, bIcon);
		UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(bIcon ? 13 : 11));
		
		UIUtil.SetActive(tool_tip, false);
		SetString(player);
	}
	
	private	void SetString(Match.Player player)
	{
		if(null == label_SetEquip) return;
		
		if(player.playerBase.equipment.setEquips != null && player.playerBase.equipment.setEquips.Count > 0)
		{
			UIUtil.SetLabel(label_SetEquip, 910132, ContentsColorTBL.GetColor(7)); 	//910132 : 세트 확인
		}
		else
		{
			UIUtil.SetLabel(label_SetEquip, "-", ContentsColorTBL.GetColor(11));
		}
	}
	
	private void CaculateRect(int count)
	{
		if(uiGrid == null) return;
		
		// With cellWidth 200, cellHeight 40 and 3 sets, the inner background becomes 210 by 128
		// and the outer frame 214 by 132.
		sprite_ToolTipBG.width = (int)(uiGrid.cellWidth + this.spacing.x);				// 10 size
		sprite_ToolTipBG.height = (int)(uiGrid.cellHeight * count + this.spacing.y);	// 4p * 2
		
		sprite_ToolTipBG2.width = sprite_ToolTipBG.width + 4;
		sprite_ToolTipBG2.height = sprite_ToolTipBG.height + 4;
		
		switch(direction)
		{
		case Direction.left:
			sprite_ToolTipBG.pivot = sprite_ToolTipBG2.pivot = UIWidget.Pivot.BottomRight;
			break;
		case Direction.right:
			sprite_ToolTipBG.pivot = sprite_ToolTipBG2.pivot = UIWidget.Pivot.BottomLeft;
			break;
		}
		
		// The pivot sets which bottom corner the backgrounds grow from. The inner background sits
		// 2 units up and 2 sideways toward the popup direction (x = -2 for left), inside the outer
		// frame, which stays at the origin.
		sprite_ToolTipBG.transform.localPosition = new Vector3(2 * ((int) direction == 0 ? -1 : 1), 2, 0);
		sprite_ToolTipBG2.transform.localPosition = Vector3.zero;
	}
	
	public void OnPress()
	{
		UIUtil.SetActive(tool_tip, true);
	}
	
	public void OnRelease()
	{
		UIUtil.SetActive(tool_tip, false);
	}
}
