using UnityEngine;

/// <summary>
/// Where a UI's prefab comes from: a prefab already held (set in a scene or by AppResc) or else
/// the resource path it is loaded from.
/// </summary>
public class UIResc
{
	public string path { get; private set; }
	public GameObject prefab { get; private set; }

	public UIResc()
	{
		path = string.Empty;
	}

	public UIResc(string path)
	{
		this.path = path;
	}

	public UIResc(GameObject prefab)
		: this(string.Empty, prefab)
	{
	}

	public UIResc(UIBase prefab)
		: this(string.Empty, prefab)
	{
	}

	public UIResc(string path, GameObject prefab)
	{
		this.path = path;
		this.prefab = prefab;
	}

	public UIResc(string path, UIBase prefab)
	{
		this.path = path;
		this.prefab = (prefab != null) ? prefab.gameObject : null;
	}

	public bool isValid { get { return prefab != null || !string.IsNullOrEmpty(path); } }

	public string name
	{
		get
		{
			if (prefab != null) return prefab.name;
			int i = path.LastIndexOf('/');
			return (i >= 0) ? path.Substring(i + 1) : path;
		}
	}

	/// <summary>
	/// The prefab; null when neither a prefab nor a path is given.
	/// </summary>
	public GameObject GetObject()
	{
		if (prefab == null && !string.IsNullOrEmpty(path))
			prefab = Resources.Load<GameObject>(path);
		return prefab;
	}

	public override string ToString()
	{
		return string.IsNullOrEmpty(path) ? name : path;
	}
}
