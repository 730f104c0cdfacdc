using UnityEngine;

/// <summary>
/// Base of every screen, box and widget group. Init runs once after the UI is made, Clear when it
/// goes away; Shuts is asked on the back key and returns true when the UI closed itself.
/// </summary>
public class UIBase : MonoBehaviour
{
	public bool isInit { get; private set; }
	public virtual bool isActive { get { return gameObject.activeSelf; } }

	public virtual void Init()
	{
		isInit = true;
	}

	public virtual void Clear()
	{
		isInit = false;
	}

	/// <summary>
	/// Back key: a UI that closes itself returns true; the default lets the back key pass on.
	/// </summary>
	public virtual bool Shuts()
	{
		return false;
	}

	public virtual void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	/// <summary>
	/// Makes a copy of the prefab under goRoot (or uses the T that goRoot already carries when no
	/// prefab is given), runs Init and sets it active or not. isKeepTransform keeps the prefab's
	/// own local position and scale instead of fitting it to the root.
	/// </summary>
	public static T MakeUI<T>(GameObject goRoot, UIResc resc, bool active = true, bool isKeepTransform = false) where T : UIBase
	{
		GameObject goPrefab = (resc != null) ? resc.GetObject() : null;
		if (goPrefab == null)
		{
			Debug.LogErrorFormat("[UI] MakeUI failed! prefab not found : {0}", resc);
			return null;
		}

		GameObject go = Object.Instantiate(goPrefab);
		go.name = goPrefab.name;
		if (isKeepTransform)
		{
			Vector3 pos = go.transform.localPosition;
			Vector3 scale = go.transform.localScale;
			go.transform.parent = (goRoot != null) ? goRoot.transform : null;
			go.transform.localPosition = pos;
			go.transform.localScale = scale;
		}
		else
		{
			GameObjectUtil.AttachObject(goRoot, go);
		}

		T ui = go.GetComponent<T>();
		if (ui == null)
		{
			Debug.LogErrorFormat("[UI] MakeUI failed! {0} has no {1}", resc, typeof(T).Name);
			Object.Destroy(go);
			return null;
		}

		ui.Init();
		ui.SetActive(active);
		return ui;
	}

	/// <summary>
	/// Clears the UI and destroys its object.
	/// </summary>
	public static void DestroyUI(UIBase ui)
	{
		if (ui == null) return;
		if (ui.isInit) ui.Clear();
		Object.Destroy(ui.gameObject);
	}
}
