using UnityEngine;

public class UIWidgetRateResize : MonoBehaviour {
	
	public UIWidget 	widget;
	
	public Vector2		spriteSize = new Vector2(800, 480);
	
	public Vector2		screenSize = Vector2.zero;
	
	// Use this for initialization
	void Start () 
	{
		if(widget == null)
		{
			widget = GetComponent<UIWidget>();
		}
		if(widget == null)
		{
			// With no widget found, the component disables itself so Update does no work.
			this.enabled = false;
			return;
		}
		
		Refresh(NGUITools.screenSize);
	}
	// Update is called once per frame
	void Update () 
	{
		if(widget != null) 
		{
			Vector2 uiScreenSize = NGUITools.screenSize;
			
			// Refresh runs only when the screen size differs from the last one applied, so it does
			// not run every frame.
			if(screenSize != uiScreenSize) // 해상도 변경.
			{
				Refresh(uiScreenSize);
			}
		}
	}
	
	void Refresh(Vector2 uiScreenSize)
	{
		screenSize = uiScreenSize;
		
		// The ratio is width over height; a zero height would make it infinite.
		float uiRatio		= screenSize.x / screenSize.y; // 사용자 해상도 비율.
		float spriteRatio	= spriteSize.x / spriteSize.y; // 이미지 원본사이즈 비율.
		
		// A screen narrower than the sprite's ratio keeps height and derives width. For example,
		// 4:3 (1.33) against 800x480 (1.67) takes this branch.
		if(uiRatio < spriteRatio)
		{
			////	이미지 원본pixel 을 기준으로한 비율 유지.......
			widget.bottomAnchor.absolute 	= -1;
			widget.topAnchor.absolute 		= 1;
			widget.keepAspectRatio 			= UIWidget.AspectRatioSource.BasedOnHeight;
			widget.aspectRatio 				= spriteRatio;
		}
		else
		{
			////	이미지 원본pixel 을 기준으로한 비율 유지.......
			widget.leftAnchor.absolute 		= -1;
			widget.rightAnchor.absolute 	= 1;
			widget.keepAspectRatio 			= UIWidget.AspectRatioSource.BasedOnWidth;
			widget.aspectRatio 				= spriteRatio;
		}
		
	}
}
