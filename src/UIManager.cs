using UnityEngine;

/// <summary>
/// A UI that holds child UIs in numbered slots (NewBases sizes them): Active makes or shows the
/// UI of a slot, Inactive clears and removes it. uiMainMgr is the app's top manager (MainUI).
/// </summary>
public class UIManager : UIBase
{
	protected UIBase[] bases = new UIBase[0];
	protected bool[] dontCleans = new bool[0];

	public static UIManager uiMainMgr { get { return MainUI.main; } }

	public int baseCount { get { return bases.Length; } }

	// 이 UI 를 그리는 카메라 (UI 루트 아래)
	public Camera uiCamera { get { return GetComponentInChildren<Camera>(); } }

	protected void NewBases(int count)
	{
		bases = new UIBase[count];
		dontCleans = new bool[count];
	}

	public override void Clear()
	{
		InactiveAll(true);
		base.Clear();
	}

	/// <summary>
	/// The UI of the slot, made from resc under goRoot (this object when null) the first time.
	/// isDontClean keeps it through CleanUIs.
	/// </summary>
	public T Active<T>(int index, UIResc resc, GameObject goRoot = null, bool active = true, bool isDontClean = false) where T : UIBase
	{
		if (index < 0 || index >= bases.Length)
		{
			Debug.LogErrorFormat("[UI] {0} slot out of range : {1}", name, index);
			return null;
		}

		T ui = bases[index] as T;
		if (ui == null)
		{
			if (bases[index] != null)
				Inactive<UIBase>(index);

			ui = MakeUI<T>((goRoot != null) ? goRoot : gameObject, resc, active);
			if (ui == null) return null;
			bases[index] = ui;
		}
		else
		{
			ui.SetActive(active);
		}

		dontCleans[index] = isDontClean;
		return ui;
	}

	/// <summary>
	/// Puts a UI that already exists (a child the prefab holds) into a slot, under goRoot: its
	/// Init runs once, then it is shown or hidden.
	/// </summary>
	public UIBase Add(int index, GameObject goUI, GameObject goRoot, bool active = true, bool isDontClean = false)
	{
		if (index < 0 || index >= bases.Length || goUI == null)
			return null;

		UIBase ui = goUI.GetComponent<UIBase>();
		if (ui == null)
			return null;

		if (goRoot != null && goUI.transform.parent != goRoot.transform)
			goUI.transform.SetParent(goRoot.transform, false);
		if (!ui.isInit)
			ui.Init();
		ui.SetActive(active);

		bases[index] = ui;
		dontCleans[index] = isDontClean;
		return ui;
	}

	public T Get<T>(int index) where T : UIBase
	{
		if (index < 0 || index >= bases.Length) return null;
		return bases[index] as T;
	}

	public bool IsActive(int index)
	{
		if (index < 0 || index >= bases.Length) return false;
		return bases[index] != null && bases[index].isActive;
	}

	/// <summary>
	/// Clears and removes the UI of the slot; returns it (now destroyed) or null when the slot was
	/// empty.
	/// </summary>
	public T Inactive<T>(int index) where T : UIBase
	{
		if (index < 0 || index >= bases.Length) return null;

		UIBase ui = bases[index];
		bases[index] = null;
		dontCleans[index] = false;
		if (ui == null) return null;

		DestroyUI(ui);
		return ui as T;
	}

	/// <summary>
	/// Removes every UI; isAll false keeps the ones made with isDontClean.
	/// </summary>
	public void InactiveAll(bool isAll)
	{
		for (int i = 0; i < bases.Length; ++i)
		{
			if (!isAll && dontCleans[i]) continue;
			Inactive<UIBase>(i);
		}
	}

	/// <summary>
	/// Shows or hides every UI made in the slots (they stay made; Active shows one again).
	/// </summary>
	public void SetActiveAll(bool active)
	{
		for (int i = 0; i < bases.Length; ++i)
		{
			if (bases[i] != null)
				bases[i].SetActive(active);
		}
	}

	/// <summary>
	/// Back key: the last active slot whose UI closes itself takes it.
	/// </summary>
	public override bool Shuts()
	{
		for (int i = bases.Length - 1; 0 <= i; --i)
		{
			if (bases[i] != null && bases[i].isActive && bases[i].Shuts())
				return true;
		}
		return false;
	}

	/// <summary>
	/// The prefab that resc names, to make copies from (GameObjectPool).
	/// </summary>
	public static GameObject LoadOBJ(UIResc resc)
	{
		return (resc != null) ? resc.GetObject() : null;
	}
}
