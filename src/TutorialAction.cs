using System;

/// <summary>
/// Runs the staged event (연출 이벤트) of the current tutorial's steps for a TutorialUI: Play starts
/// a step's action, Update finishes it while the UI is not paused, and CompleteAction then moves the
/// UI to the next step.
/// </summary>
public class TutorialAction
{
	public Action<int> CompleteAction = null;

	public TutorialInfoTBL.TYPE type { get; private set; }
	public TutorialUI ui { get; private set; }
	public object data { get; private set; }

	int playIndex = -1;
	bool bPlaying = false;
	bool bPause = true;

	public static TutorialAction Get( TutorialInfoTBL.TYPE type, TutorialUI ui )
	{
		TutorialAction action = new TutorialAction();
		action.type = type;
		action.ui = ui;
		return action;
	}

	public void SetData( object ob )
	{
		data = ob;
	}

	// 단계 연출 시작
	public void Play( int index )
	{
		playIndex = index;
		bPlaying = true;
	}

	public void Resume()
	{
		bPause = false;
	}

	public bool IsEnd()
	{
		return !bPlaying;
	}

	// 연출이 끝나면 다음 단계로
	public void Update()
	{
		if( bPause || !bPlaying )
			return;

		bPlaying = false;
		if( null != CompleteAction )
		{
			CompleteAction( playIndex );
		}
	}
}
