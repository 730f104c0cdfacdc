/*
 * Shows the steps of the current tutorial, one pooled item per step, and advances through them.
 * Awake binds a TutorialAction for the tutorial and routes its completion to OnNextStep. Apply,
 * which Open calls, rebuilds the item list and may start playback. The step position lives in
 * TutorialManager.CurrentTutorialSubIndex: OnNextStep, Hide and OnNextPlay move it forward, and
 * Play reads it.
 */
using System.Collections.Generic;

using UnityEngine;

using Manage;

using Net;

using AppAtlas;

public class TutorialUI : UIBase
{
	public static TutorialUI Open(object ob, bool bPlay = true)
	{
		var ui = MainUI.ActiveUI<TutorialUI>( UI.TutorialUI, new UIResc( "Tutorial/TutorialUI" ), true, false );
		if( null != ui )
		{
			ui.Apply( ob, bPlay );
		}
		return ui;
	}

	private void Awake()
	{
		// Apply and Update both use action, so it has to exist before Open calls Apply.
		action = TutorialAction.Get( Singleton<TutorialManager>.Inst.CurrentTutorial, this );
		action.CompleteAction = OnNextStep;
	}

	private void Apply( object ob, bool bPlay )
	{
		List<TutorialStepData> stepList = TutorialStepTBL.GetData( Singleton<TutorialManager>.Inst.CurrentTutorial );

		CurrentIndex = Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex;
		// Index of the last step: three steps give 2, so OnNextStep(2) completes the tutorial.
		CompleteCount = stepList.Count - 1;

		// Drops the items from any earlier Apply before building new ones, so ItemList stays
		// aligned with stepList.
		pool.Remove( pool_parent );
		ItemList.Clear();

		for( int i = 0; i < stepList.Count; i++ )
		{
			GameObject go = pool.AddChild( pool_parent );
			ItemList.Add( go.GetComponent<TutorialItemUI>() );
			go.GetComponent<TutorialItemUI>().Apply( stepList[i], this );
			go.GetComponent<TutorialItemUI>().onNext = OnNextStep;
			go.GetComponent<TutorialItemUI>().onAction = OnAction;
		}

		if( bPlay )
		{
			Play();
		}

		action.SetData( ob );
	}

	public void Play()
	{
		ItemList[Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex].gameObject.SetActive( true );		
		action.Resume();
		bHide = false;
	}

	private void OnNextStep( int index )
	{
		ItemList[index].gameObject.SetActive( false );

		if( index == CompleteCount )
		{
			// An already-complete tutorial, or bCreate, finishes locally; otherwise the completion
			// request goes to the server.
			if( Singleton<TutorialManager>.Inst.IsComplete( Singleton<TutorialManager>.Inst.CurrentTutorial ) || Singleton<TutorialManager>.Inst.bCreate )
			{
				OnReceiveComplete();
			}
			else
			{
				DataGlobalProtocol.OnSend_R_TUTORIAL_COMPLETE( (int)Singleton<TutorialManager>.Inst.CurrentTutorial );
			}
		}
		else
		{
			ItemList[index + 1].gameObject.SetActive( true );
		}

		// Runs in both branches, so after the last step the sub-index points one past the end.
		Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index + 1;
	}

	public void Hide( int index, bool bUpdate = true )
	{
		ItemList[index].gameObject.SetActive( false );
		bHide = true;

		if( bUpdate )
		{
			Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index + 1;	
		}
		else
		{
			// Without bUpdate the index stays where it is, and the action plays for that step
			// instead.
			action.Play( index );
		}
	}

	public bool IsHide()
	{
		return bHide;
	}

	public void OnNextPlay()
	{
		for( int i = 0; i < ItemList.Count; i++ )
		{
			if( ItemList[i].gameObject.activeSelf )
			{
				ItemList[i].gameObject.SetActive( false );
			}
		}

		Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex += 1;
		Play();
	}

	private void OnAction( int index )
	{
		// Ignores the request while a previous action is still running.
		if( action.IsEnd() )
			action.Play( index );
	}

	private void Update()
	{
		action.Update();
	}

	public void OnReceiveComplete()
	{
		Singleton<TutorialManager>.Inst.End( Singleton<TutorialManager>.Inst.CurrentTutorial, true );
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		return true;
	}

	public void OnClose()
	{
		gameObject.SetActive( false );
	}

	[SerializeField]
	GameObjectPool pool;

	[SerializeField]
	GameObject pool_parent;

	TutorialAction action;

	public List<TutorialItemUI> ItemList = new List<TutorialItemUI>();

	public bool bHide = false;

	int CurrentIndex = 0;
	int CompleteCount = 0;
}
