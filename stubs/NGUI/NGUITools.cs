// Stand-in for NGUI's NGUITools: finding UI objects, their activity and their widget colliders.
using System;
using UnityEngine;

public static class NGUITools
{
	// The size of the screen the UI is laid out for.
	public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

	public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : go.GetComponentInParent<T>();
	public static T FindInParents<T>(Transform trans) where T : Component => trans == null ? null : trans.gameObject.GetComponentInParent<T>();

	// The object's own component of type T, if it has one (never made on demand).
	internal static T Find<T>(GameObject go) where T : class
	{
		if (go == null) return null;
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}

	internal static T FindInChildren<T>(GameObject go) where T : class
	{
		if (go == null) return null;
		T[] all = go.GetComponentsInChildren<T>(true);
		return all.Length > 0 ? all[0] : null;
	}

	public static bool GetActive(Behaviour mb) => mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	public static bool GetActive(GameObject go) => go != null && go.activeInHierarchy;

	// A box collider the size of the object's widgets.
	public static void AddWidgetCollider(GameObject go) => AddWidgetCollider(go, false);
	public static void AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider box = Find<BoxCollider>(go);
		if (box == null) box = go.AddComponent<BoxCollider>();
		UpdateWidgetCollider(box, considerInactive);
	}

	public static void UpdateWidgetCollider(GameObject go) => UpdateWidgetCollider(go, false);
	public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider box = Find<BoxCollider>(go);
		if (box != null) UpdateWidgetCollider(box, considerInactive);
	}

	static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		GameObject go = box.gameObject;
		UIWidget w = Find<UIWidget>(go);
		if (w != null)
		{
			Vector4 dr = w.drawingDimensions;
			box.center = new Vector3((dr.x + dr.z) * 0.5f, (dr.y + dr.w) * 0.5f, 0f);
			box.size = new Vector3(dr.z - dr.x, dr.w - dr.y, 0f);
		}
		else
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, considerInactive);
			box.center = b.center;
			box.size = new Vector3(b.size.x, b.size.y, 0f);
		}
	}
}
