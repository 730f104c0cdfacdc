using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hierarchy helpers: find a child (at any depth) by name or by component, and attach an object
/// under a parent keeping its local layout.
/// </summary>
public static class GameObjectUtil
{
	public static GameObject FindChildByName(GameObject goRoot, string name)
	{
		if (goRoot == null) return null;
		Transform t = FindChildByName(goRoot.transform, name);
		return (t != null) ? t.gameObject : null;
	}

	/// <summary>
	/// Searches every level below root; not found there, the root's own Find has the last word.
	/// </summary>
	public static Transform FindChildByName(Transform root, string name)
	{
		if (root == null) return null;
		return FindInChildren(root, name) ?? root.Find(name);
	}

	static Transform FindInChildren(Transform root, string name)
	{
		for (int i = 0; i < root.childCount; ++i)
		{
			Transform child = root.GetChild(i);
			if (child.name == name) return child;

			Transform found = FindInChildren(child, name);
			if (found != null) return found;
		}
		return null;
	}

	public static T FindChildComponentByName<T>(Transform root, string name) where T : Component
	{
		Transform t = FindChildByName(root, name);
		return (t != null) ? t.GetComponent<T>() : null;
	}

	public static T FindChildComponentByName<T>(GameObject goRoot, string name) where T : Component
	{
		return (goRoot != null) ? FindChildComponentByName<T>(goRoot.transform, name) : null;
	}

	/// <summary>
	/// The first T on the root or below it, inactive objects included.
	/// </summary>
	public static T FindChildInComponent<T>(Transform root) where T : Component
	{
		if (root == null) return null;
		return root.GetComponentInChildren<T>(true);
	}

	/// <summary>
	/// Fills the list with every T on the root and below it, inactive objects included.
	/// </summary>
	public static void FindChildInComponents<T>(Transform root, List<T> list) where T : Component
	{
		if (root == null || list == null) return;
		list.AddRange(root.GetComponentsInChildren<T>(true));
	}

	/// <summary>
	/// Puts goChild under goParent with a zero local position and rotation, unit scale and the
	/// parent's layer.
	/// </summary>
	public static void AttachObject(GameObject goParent, GameObject goChild)
	{
		if (goChild == null) return;

		Transform t = goChild.transform;
		t.parent = (goParent != null) ? goParent.transform : null;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		if (goParent != null)
			goChild.layer = goParent.layer;
	}
}
