/*
 * Keeps a page index between a lower and an upper bound and drives a pair of next and previous
 * buttons. Init sets the bounds and the callback. SetPage clamps an index and refreshes the
 * buttons without calling back. OnNext and OnBack step by one, pass the new index to the callback,
 * then refresh the buttons.
 */
using UnityEngine;
using System;

public class CommonPageUI : MonoBehaviour {

	[SerializeField] private UIButton Nextbtn;
	[SerializeField] private UIButton Prevbtn;

	private int minIndex;
	private int MaxIndex = 2;
	public int CurrentIndex;

	private Action<int> Onclick;
	// Use this for initialization

	public void Init(int minindex,int maxindex,Action<int> onclick)
	{
		Onclick = onclick;
		MaxIndex = maxindex;
		minIndex = minindex;
	}

	public void SetPage(int index)
	{
		if( index > MaxIndex)
		{
			index = MaxIndex;
		}
		if( index < minIndex)
		{
			index = minIndex;
		}
		CurrentIndex = index;
		CheckBtnState();

	}

	public void OnNext()
	{
		if( CurrentIndex >= MaxIndex)
		{
			return ;
		}
		// Pre-increments so the callback receives the new index; with CurrentIndex 1 and MaxIndex
		// 2 the callback gets 2.
		Onclick(++CurrentIndex);
		CheckBtnState ();
	}

	public void OnBack()
	{
		if( CurrentIndex <= minIndex)
		{
			return;
		}
		Onclick(--CurrentIndex);
		CheckBtnState();
	}

	private void CheckBtnState()
	{
		if( CurrentIndex <= minIndex)
		{
			Prevbtn.isEnabled = false;
		}
		if( CurrentIndex >= MaxIndex )
		{
			Nextbtn.isEnabled = false;
		}
		// These two checks re-enable a button once the index has moved off that bound, so each
		// button is disabled exactly while the index sits on its own limit.
		if( !Prevbtn.isEnabled && CurrentIndex > minIndex)
		{
			Prevbtn.isEnabled = true;
		}
		if( !Nextbtn.isEnabled && CurrentIndex < MaxIndex)
		{
			Nextbtn.isEnabled = true;
		}
	}
}
