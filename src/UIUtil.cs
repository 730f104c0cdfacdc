/*
 * Static helpers for NGUI widgets: framed log messages, activation and enable switches that ignore
 * null targets, and setters for sprites, labels, buttons, toggles, progress bars, textures and
 * colors. There are also prefab instantiation under a parent, centering a clipped scroll view on a
 * child, and a check for whether input is over UI. Most overloads that take a root and a child
 * name find the component with GameObjectUtil.FindChildComponentByName, then forward to the
 * overload that takes the component, so null checks and refresh steps live in one place. String-ID
 * overloads resolve text through Manage.Utility.GetString before forwarding. No state is kept
 * between calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NGUI UI 컨트를 하기위한 모음.
/// 
/// 	2012.05.04
/// </summary>
public class UIUtil
{
	/// <summary>
	/// UI 맵 정보 출력
	/// </summary>
	public static void Log(string message, string name="")
	{
		// Example: Log("ok", "Shop") prints >>> Shop :<tab>"ok" <tab><<<; with the default empty
		// name the output starts ">>>  :".
		Debug.Log(">>> " + name + " :\t\"" + message + "\" \t<<<");
	}
	
	public static void LogWarning(string message, string name="")
	{
		Debug.LogWarning(">>> " + name + " :\t\"" + message + "\" \t<<<");
	}
	
	public static void LogError(string message, string name="")
	{
		Debug.LogError(">>> " + name + " :\t\"" + message + "\" \t<<<");
	}
	
	////////////////////////////////////////////////////////////////
	/// Visible
	public static void SetActive(GameObject go, bool value)
	{
		// Unity's overloaded == also treats a destroyed object as null, so calls on torn-down UI
		// are silently ignored.
		if(go != null)
			go.SetActive(value);
	}
	
	public static void SetActive(MonoBehaviour gc, bool value)
	{
		if(gc != null)
			gc.gameObject.SetActive(value);	
	}
	
	public static void SetEnable(MonoBehaviour gc, bool value)
	{
		if(gc != null)
			gc.enabled = value;	
	}
	
	public static void SetButtonEnable(GameObject go, bool value)
	{
		if(go != null)
		{
			// GetComponent looks only at this GameObject, not its children, so a button on a child
			// object is not found.
			UIButton btn = go.GetComponent<UIButton>();
			if(btn != null)
				UIUtil.SetButtonEnable(btn, value);
		}
	}
	
	public static void SetButtonEnable(UIButton btn, bool value)
	{
		if(btn != null)
			btn.isEnabled = value;
	}
	
	////////////////////////////////////////////////////////////////
	/// UISprite
	public static UISprite SetSprite(GameObject goRoot, string uiName, string imgName, bool refreshPixel=true)
	{
		return SetSprite(goRoot.transform, uiName, imgName, refreshPixel);
	}
	
	public static UISprite SetSprite(Transform goRoot, string uiName, string imgName, bool refreshPixel=true)
	{
		// When no child with this name holds a UISprite, null is returned and nothing is changed.
		UISprite uiSprite = GameObjectUtil.FindChildComponentByName<UISprite>(goRoot.transform, uiName);
		if (uiSprite != null)
		{
			uiSprite.spriteName = imgName;
			// MakePixelPerfect resizes the widget to the new sprite's native pixel size; pass
			// false to keep a layout-driven size.
			if (refreshPixel)
				uiSprite.MakePixelPerfect();
		}
		return uiSprite;
	}
	
	public static UISprite SetSprite( UISprite uiSprite, string imgName, bool refreshPixel=true)
	{
		if (uiSprite != null)
		{
			uiSprite.spriteName = imgName;
			if (refreshPixel)
				uiSprite.MakePixelPerfect();
		}
		return uiSprite;
	}
	
	////////////////////////////////////////////////////////////////
	/// UILabel
	public static UILabel SetLabel( GameObject goRoot, string gameObjectName, string text, UIColor color=null)
	{
		// Only this overload guards a null root; it then forwards to the Transform overload, which
		// searches by name.
		if(null == goRoot) return null;
		
		UILabel label = SetLabel(goRoot.transform, gameObjectName, text, color);
		return label;
	}
	
	public static UILabel SetLabel( GameObject goRoot, string gameObjectName, int stringID, UIColor color=null)
	{
		return SetLabel(goRoot, gameObjectName, Manage.Utility.GetString(stringID), color);
	}
	
	public static UILabel SetLabel( Transform goRoot, string gameObjectName, string text, UIColor color=null)
	{
		UILabel label = GameObjectUtil.FindChildComponentByName<UILabel>(goRoot, gameObjectName);
		SetLabel(label, text, color);
		return label;
	}
	
	public static UILabel SetLabel( Transform goRoot, string gameObjectName, int stringID, UIColor color=null)
	{
		return SetLabel(goRoot, gameObjectName, Manage.Utility.GetString(stringID), color);
	}
	
	
	public static UILabel SetLabel( UILabel uiLabel, string text, UIColor color=null)
	{
		if (uiLabel != null)
		{
			// Null or empty text is assigned as is and skips the color and MarkAsChanged steps, so
			// the previous color stays.
			if (string.IsNullOrEmpty(text))
			{
				uiLabel.text = text;
			}
			else
			{
				// Turns a literal backslash followed by n into a real line break. Example: the
				// seven characters A\nB become "A", a newline, then "B".
				if(text.Contains("\\n")) // replace "\\n" -> "\n"
				{
					text = text.Replace("\\n" , System.Environment.NewLine);
				}
				
				uiLabel.text = text;
				
				// Color is applied only when given; otherwise the label keeps its current color.
				if(color != null)
					SetColor(uiLabel, (Color)color);
				
				uiLabel.MarkAsChanged();
			}
		}
		
		
		
		return uiLabel;
	}
	
	public static UILabel SetLabel(UILabel uiLabel, uint stringID, UIColor color=null)
	{
		// The uint is cast to int, so IDs above int.MaxValue wrap to negative values before the
		// lookup.
		return SetLabel(uiLabel, (int)stringID, color);
	}

	public static UILabel SetLabel(UILabel uiLabel, int stringID, UIColor color=null)
	{
		return SetLabel(uiLabel, Manage.Utility.GetString(stringID), color);
	}
	
	public static UILabel SetLabel( UILabel uiLabel, LabelOptionData labelInfo)
	{
		if (null != uiLabel && labelInfo != null)
		{
			// Style, gradient and effect are applied in turn; a null gradient or effect is skipped
			// by its own overload.
			SetLabelStyle(uiLabel, labelInfo.fontStyle);
			SetLabel(uiLabel, labelInfo.gradation);
			SetLabel(uiLabel, labelInfo.effect);
		}
		return uiLabel;
	}
	
	public static UILabel SetLabel(UILabel uiLabel, UILabelGradationData gradation)
	{
		if (null != uiLabel && gradation != null)
		{
			uiLabel.applyGradient = gradation.isGradation;
			// With the gradient turned off, the existing top and bottom colors are left as they
			// were.
			if (uiLabel.applyGradient)
			{
				uiLabel.gradientTop = gradation.topColor;
				uiLabel.gradientBottom = gradation.botColor;
			}
		}
		return uiLabel;
	}
	
	public static UILabel SetLabel(UILabel uiLabel, UILabelEffectData effect)
	{
		if (null != uiLabel && effect != null)
		{
			uiLabel.effectStyle = effect.style;
			uiLabel.effectColor = effect.color;
			uiLabel.effectDistance = effect.spacing;
		}
		return uiLabel;
	}
	
	public static UILabel SetLabelStyle( UILabel uiLabel, FontStyle style)
	{
		if (null != uiLabel)
		{
			uiLabel.fontStyle = style;
		}
		return uiLabel;
	}
	
	public static UILabel SetLabelOption( UILabel uiLabel, int optionID, bool bUsed = true)
	{
		if (null != uiLabel)
		{
			// The UILabelOption is found from the label's transform through
			// GameObjectUtil.FindChildInComponent. ID and used flag are set before Refresh so the
			// refresh sees both new values.
			UILabelOption labelOption = GameObjectUtil.FindChildInComponent<UILabelOption>(uiLabel.transform);
			if (null != labelOption)
			{
				labelOption.SetOptionID(optionID);
				labelOption.SetIsUsed(bUsed);
				labelOption.Refresh();
			}
		}

		return uiLabel;
	}
	
	public static UILabel SetLabelOption( UILabel uiLabel, bool bUsed = true)
	{
		if (null != uiLabel)
		{
			UILabelOption labelOption = GameObjectUtil.FindChildInComponent<UILabelOption>(uiLabel.transform);
			if (null != labelOption)
			{
				// Reuses the option's current ID, so only the used flag changes before the
				// refresh.
				SetLabelOption(uiLabel, labelOption.optionID, bUsed);
			}
		}
		
		return uiLabel;
	}
	
	
	public static UILabel SetLabelMainColor( UILabel uiLabel, UIColor color)
	{
		if (null != uiLabel && color != null)
		{
			uiLabel.color = (Color)color;
		}
		return uiLabel;
	}
	
	public static UILabel SetLabelEffectColor( UILabel uiLabel, UIColor color)
	{
		if (null != uiLabel)
		{
			uiLabel.effectColor = (Color)color;
		}
		return uiLabel;
	}
	
	
	public static string GetStringByHaxColor(string text, UIColor color)
	{
		if(color != null)
		{
			// Wraps the text in NGUI color markup, and [-] restores the previous color afterwards.
			// Example: if color.ToString() gives ff0000, "Hi" becomes "[ff0000]Hi[-]".
			return string.Format("[{0}]{1}[-]", color.ToString(), text);
		}
		
		return text;
	}
	
	////////////////////////////////////////////////////////////////
	/// UIButton
	public static UIButton SetButton( UIButton uiButton, bool uiActive, string text=null, UIColor color=null)
	{
		if (uiButton != null)
		{
			uiButton.isEnabled = uiActive;
			if (!string.IsNullOrEmpty(text))
			{
				// The caption is found by the fixed child name "Label_Name"; if it is missing,
				// nothing is written. Empty text leaves the current caption.
				SetLabel(uiButton.gameObject, "Label_Name", text, color);
			}
		}
		return uiButton;
	}
	
	public static UIButton SetButton( UIButton uiButton, bool uiActive, int stringID, UIColor color=null)
	{
		return SetButton(uiButton, uiActive, Manage.Utility.GetString(stringID), color);
	}
	////////////////////////////////////////////////////////////////
	/// UIToggle
	public static UIToggle SetToggle( UIToggle uiToggle, bool uiEnable, string text=null, UIColor color=null)
	{
		if (uiToggle != null)
		{
			// The enabled state goes through a UIButton found from the toggle's transform, not
			// through the toggle itself.
			UIButton btn = GameObjectUtil.FindChildInComponent<UIButton>(uiToggle.transform);
			if (null != btn)
			{
				SetButton(btn, uiEnable);
			}
			
			if (!string.IsNullOrEmpty(text))
			{
				SetLabel(uiToggle.gameObject, "Label_Name", text, color);
			}
		}
		
		return uiToggle;
	}
	
	public static UIToggle SetToggle( UIToggle uiToggle, bool uiEnable, bool activeValue)
	{
		if (uiToggle != null)
		{
			UIButton btn = GameObjectUtil.FindChildInComponent<UIButton>(uiToggle.transform);
			if (null != btn)
			{
				SetButton(btn, uiEnable);
			}
			uiToggle.value = activeValue;

		}
		
		return uiToggle;
	}
	
	////////////////////////////////////////////////////////////////
	/// UIProgressBar
	public static UIProgressBar SetProgressBar( UIProgressBar uiProgressBar, float fValue, bool bActive=true)
	{
		if (null != uiProgressBar)
		{
			uiProgressBar.value = fValue;
			SetActive(uiProgressBar, bActive);
		}
		return null;
	}
	
	////////////////////////////////////////////////////////////////
	/// UIButtonImg
	public static UITexture SetTexture( GameObject goRoot, string uiName, Texture2D tex2D, bool bRefreshPixel=false)
	{
		return SetTexture(goRoot.transform, uiName, tex2D, bRefreshPixel);
	}
	
	public static UITexture SetTexture( Transform goRoot, string uiName, Texture2D tex2D, bool bRefreshPixel=false)
	{
		UITexture uiTexture = GameObjectUtil.FindChildComponentByName<UITexture>(goRoot, uiName);
		if (null != uiTexture)
		{
			uiTexture.mainTexture = tex2D;
			
			if (bRefreshPixel)
				uiTexture.MakePixelPerfect();
		}
		return uiTexture;
	}
	
	public static UITexture SetTexture( UITexture uiTexture, Texture2D tex2D, bool bRefreshPixel=false)
	{
		if (null != uiTexture)
		{
			uiTexture.mainTexture = tex2D;
			
			// Unlike the name-based overload, this one skips MakePixelPerfect when the texture is
			// null.
			if (bRefreshPixel && null != uiTexture.mainTexture)
			{
				uiTexture.MakePixelPerfect();
			}
		}
		return uiTexture;
	}
	
	/// ScrollView위치 중앙으로 옮겨 주는 함수.
	public static void SetCenter(GameObject gameObject)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		// Only a clipped panel scrolls, so an unclipped panel, or a panel without a UIScrollView,
		// leaves everything unchanged.
		if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			if(sv == null)
				return;
				
			// The target is moved into panel-local space and negated, so moving the panel by this
			// amount brings the target to the panel's origin. Example: a target at local (120,
			// -40) gives an offset of (-120, 40).
			Vector3 offset = -panel.cachedTransform.InverseTransformPoint(gameObject.transform.position);
			// On an axis the scroll view cannot move, the panel's current local position is kept,
			// so the spring leaves that axis still.
			if (!sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
			// SpringPanel animates the panel toward the offset with strength 6 instead of jumping
			// there.
			SpringPanel.Begin(panel.cachedGameObject, offset, 6.0f);
		}
	}
	
	/// ScrollView위치 중앙으로 옮겨 주는 함수.
	public static void SetCenter(MonoBehaviour target)
	{
		UIUtil.SetCenter(target.gameObject);
	}
	
	public static void MarkAsChanged(GameObject gameObject)
	{
		if(gameObject == null)
			return;
		
		// The widget on the object itself is marked first, then every UIWidget collected from its
		// children.
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if(widget != null)
		{
			widget.MarkAsChanged();
		}
		
		List<UIWidget> widgetList = new List<UIWidget>();
		GameObjectUtil.FindChildInComponents(gameObject.transform, widgetList);
		foreach(UIWidget w in widgetList)
		{
			w.MarkAsChanged();
		}
	}
	
	public static void MarkAsChanged(MonoBehaviour gc)
	{
		if(gc == null)
			return;
			
		MarkAsChanged(gc.gameObject); 
	}
	
	/// Prefab 하나 얻어오기.
	public static GameObject GetPrefab(GameObject goRootObj, GameObject goPrefab, bool force=false)
	{
		GameObject goResult = null;
		if (null == goResult)
		{
			if(null != goPrefab)
			{
				// Setting transform.parent keeps the world position, so local position, scale and
				// rotation are reset afterwards to place the copy at the parent's origin with unit
				// scale.
				goResult = (GameObject)GameObject.Instantiate(goPrefab);
				if (null != goResult && null != goRootObj)
				{
					goResult.transform.parent = goRootObj.transform;
					goResult.transform.localPosition = Vector3.zero;
					goResult.transform.localScale = Vector3.one;
					goResult.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
			}
		}
		
		if(null == goResult)
		{
			Debug.LogError(string.Format("GetCardItem Error : {0}, {1}", goResult, goPrefab));
		}
		
		return goResult;
	}
	
	public static T GetPrefab<T>(GameObject goRootObj, UIResc resc, bool force=false) where T:Component
	{
		return GetPrefab<T>(goRootObj, resc.GetObject(), force);
	}
	
	public static T GetPrefab<T>(GameObject goRootObj, UIBase goPrefab, bool force=false) where T:Component
	{
		return GetPrefab<T>(goRootObj, goPrefab.gameObject, force);
	}
	
	/// Prefab 하나 얻어오기.
	public static T GetPrefab<T>(GameObject goRootObj, GameObject goPrefab, bool force=false) where T:Component
	{
		T goResult = null;
		// Unless force is set, a T already under the root is reused, so repeated calls do not
		// create duplicates; with force, a new copy is always created.
		if (!force && null != goRootObj)
		{
			goResult = GameObjectUtil.FindChildInComponent<T>(goRootObj.transform);
		}
		if (null == goResult)
		{
			if(null != goPrefab)
			{
				GameObject goPrefabInstantiate = (GameObject)GameObject.Instantiate(goPrefab);
				// Without a root the copy is still created but never searched, so the method
				// returns null and logs the error.
				if (null != goPrefabInstantiate && null != goRootObj)
				{
					goPrefabInstantiate.transform.parent = goRootObj.transform;
					goPrefabInstantiate.transform.localPosition = Vector3.zero;
					goPrefabInstantiate.transform.localScale = Vector3.one;
					goPrefabInstantiate.transform.localRotation = Quaternion.Euler(Vector3.zero);
					goResult = GameObjectUtil.FindChildInComponent<T>(goPrefabInstantiate.transform);
				}
			}
		}
		
		if(null == goResult)
		{
			Debug.LogError(string.Format("GetCardItem Error : {0}, {1}", goResult, goPrefab));
		}
		
		return goResult;
	}
	
	/// 컬러 셋팅.
	public static void SetColor(UIWidget widget, Color color)
	{
		if(widget != null)
		{
			widget.color = color;
			widget.MarkAsChanged();
		}
	}
	
	public static void SetColor( UIWidget widget, float r, float g, float b, float a=1.0f)
	{
		SetColor(widget, new Color(r,g,b,a));
	}
	
	/// <summary>
	/// Channels are 0 to 255 and go through UIColor's conversion to Color.
	/// </summary>
	public static void SetColor( UIWidget widget, int r, int g, int b, int a=255)
	{
		SetColor(widget, (Color)new UIColor(r,g,b,a));
	}
	
	/// <summary>
	/// Reads widget.color before SetColor's null check, so widget must not be null here; only alpha
	/// changes.
	/// </summary>
	public static void SetColor( UIWidget widget, float a)
	{
		SetColor(widget, new Color(widget.color.r, widget.color.g, widget.color.b, a));
	}
	
	public static void SetColor( UIWidget widget, int a)
	{
		// Alpha is scaled from 0 to 255 down to 0 to 1; for example, 128 gives about 0.502.
		SetColor(widget, new Color(widget.color.r, widget.color.g, widget.color.b, a/255f));
	}

	public static bool IsOverUI()
	{
		// During NGUI event dispatch currentTouch is set and its own flag answers the question;
		// otherwise the active touches are scanned.
		if (UICamera.currentTouch != null)
			return UICamera.currentTouch.isOverUI;

		for (int i = 0, imax = UICamera.activeTouches.Count; i < imax; ++i)
		{
			UICamera.MouseOrTouch touch = UICamera.activeTouches[i];
			// A touch counts only if it pressed something that is not the fall-through object and
			// lies under a UIRoot.
			if(touch.pressed != null && touch.pressed != UICamera.fallThrough && NGUITools.FindInParents<UIRoot>(touch.pressed) != null)
				return true;
		}

		return false;
	}
}
