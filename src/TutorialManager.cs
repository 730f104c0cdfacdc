/*
 * Tracks tutorials and their progress. Each Tutorial wraps one table row with a list of steps and
 * a step cursor. TutorialManager is a singleton holding one Tutorial per type, loaded once from
 * TutorialInfoTBL, along with the current tutorial type and a completion count. Start and End on
 * the manager switch the current type and reset or close the matching Tutorial, while
 * ApplyComplete marks a type complete from outside and counts it only once.
 */
using System.Collections.Generic;

public class Tutorial
{
    public int index { get; private set; }
    public bool isEnd { get; private set; }

    public TutorialInfoData data;
    public bool bComplete = false;
    /// <summary>
    /// Steps in order; index points into this list.
    /// </summary>
    private List<ITutorial> lstDatas = new List<ITutorial>();

    public Tutorial( TutorialInfoData _data)
    {
        data = _data;
    }

    public int length
    {
        get
        {
            // With no steps, length reports 0 and tutorial returns null.
            return isActive ? lstDatas.Count : 0;
        }
    }

    public bool isActive
    {
        get
        {
           return  null != lstDatas && 0 < lstDatas.Count ? true : false;
        }
    }

    public ITutorial tutorial
    {
        get
        {
            return isActive ? lstDatas[index] : null;
        }
    }
	/// <summary>
	/// Empties the step list, rewinds index to 0 and clears isEnd; the null check recreates the
	/// list if it was null.
	/// </summary>
	public void Reset()
	{
		if( null == lstDatas )
		{
			lstDatas = new List<ITutorial>();
		}
		if( null != lstDatas )
		{
			lstDatas.Clear();
		}
		index = 0;
		isEnd = false;
	}
    public void Add(ITutorial tutorial)
    {
        if (null == lstDatas)
        {
            lstDatas = new List<ITutorial>();
        }
        lstDatas.Add(tutorial);
    }

    public void Start()
    {
        Start(index);
    }

    /// <summary>
    /// Sets the cursor with no range check.
    /// </summary>
    public void Start(int idx)
    {
        index = idx;
    }

    public void End()
    {
        // Advances one step and sets isEnd once index reaches the step count; with 3 steps,
        // calling End at index 2 moves to 3 and ends the tutorial.
        ++index;
        if (lstDatas.Count <= index)
        {
            SetEnd(true);
        }
    }

    public void SetEnd( bool bEnd )
    {
        isEnd = bEnd;
    }
}

public class TutorialManager : Singleton<TutorialManager>
{
	public int CompleteCount = 0;
	public TutorialInfoTBL.TYPE CurrentTutorial = TutorialInfoTBL.TYPE.NONE;
	public int CurrentTutorialSubIndex = 0;

    public bool bCreate = false;
    public bool bForceTutorialTry = false;

    /// <summary>
    /// Holds one Tutorial per TutorialInfoTBL type; init fills it and Clear empties it.
    /// </summary>
    private Dictionary<TutorialInfoTBL.TYPE, Tutorial> dicDatas = new Dictionary<TutorialInfoTBL.TYPE, Tutorial>();

    public Match.DataManager matchDataMgr;

    public int MaxCount
    {
        get
        {
            return dicDatas.Count;
        }
    }

    public void init()
    {
        // Loads only when empty, so repeated calls keep existing progress, and the first call
        // after Clear reloads. A type repeated in the table would make Dictionary.Add throw.
        if (0 != dicDatas.Count)
        {
            return;
        }

        List<TutorialInfoData> lstDatas = TutorialInfoTBL.GetData();

        for (int i = 0; i < lstDatas.Count; ++i)
        {
            Tutorial tutorial = new Tutorial( lstDatas[i] );
            dicDatas.Add( lstDatas[i].type, tutorial );
        }
    }

    // 튜토리얼 정보 초기화.
    public void Clear()
    {
        dicDatas.Clear();
        CompleteCount = 0;
        CurrentTutorial = TutorialInfoTBL.TYPE.NONE;
        CurrentTutorialSubIndex = 0;
        bCreate = false;
    }

    // 튜토리얼 정보 반환.
    public Dictionary<TutorialInfoTBL.TYPE, Tutorial> Get()
    {
        return dicDatas;
    }

    // 튜토리얼 전체 완료 여부 판단.
    public bool IsComplete()
    {
        // All tutorials count as complete when the count equals the number of loaded tutorials.
        return ( CompleteCount == MaxCount ) ? true : false;
    }

    // 튜토리얼 각 항목 완료 여부 판단.
    public bool IsComplete(TutorialInfoTBL.TYPE type)
    {
        Tutorial data = Find( type );

        // A type that is not loaded counts as not complete.
        return null != data && data.bComplete;
    }

    public void OnTutorialTry()
    {
        // The notice is shown only while bCreate is set, and the flag is cleared so the notice
        // appears once per setting.
        if( true == bCreate)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnTutorial, NotiType.Notification, 0, 992005);
            bCreate = false;
        }
    }

    private void OnTutorial(MsgID id)
    {
    }

    // 튜토리얼 시작
    public void Start( TutorialInfoTBL.TYPE contents )
    {
        // An unknown type is logged and leaves the current state unchanged.
        if (false == dicDatas.ContainsKey(contents))
        {
            UnityEngine.Debug.LogErrorFormat("[ TUTORIAL ] NOT Start tutorial !! {0}", contents);
            return;
        }

        // Reset runs before Start, so the cursor sits at step 0. Setting CurrentTutorial makes
        // IsTutorial report true.
        dicDatas[contents].Reset();
        dicDatas[contents].Start();
        CurrentTutorial = contents;
        CurrentTutorialSubIndex = 0;
    }

    // 튜토리얼 종료
    public void End( TutorialInfoTBL.TYPE contents, bool bSuccess )
    {
        if (false == dicDatas.ContainsKey(contents))
        {
            UnityEngine.Debug.LogErrorFormat("[ TUTORIAL ] NOT Start tutorial !! {0}", contents);
            return;
        }

        // The tutorial is marked ended and the current type cleared whatever bSuccess is; bSuccess
        // is not read.
        dicDatas[contents].SetEnd(true);

        CurrentTutorial = TutorialInfoTBL.TYPE.NONE;

        switch ( contents )
        {
            case TutorialInfoTBL.TYPE.InGame:
                // Only the InGame tutorial does more, and only while bCreate is set: it loads the
                // team-create scene, marks the tutorial complete and raises the count.
                if( true == bCreate)
                {
                    AppScene.Load(SceneType.TeamCreateScene, 1);
                    dicDatas[contents].bComplete = true;
                    ++CompleteCount;
                }
                break;
            default: break;
        }
    }

    public void ApplyComplete(int completeID)
    {
        // init runs first, so the table is loaded even when a completion arrives before any other
        // call.
        init();

        Tutorial tutorialData = Find((TutorialInfoTBL.TYPE)completeID);

        if (null == tutorialData)
        {
            return;
        }

        // A tutorial is counted only on its first completion, so repeated IDs do not raise the
        // count.
        if (false == tutorialData.bComplete)
        {
            ++CompleteCount;
        }

        tutorialData.bComplete = true;
    }

    public bool IsTutorial()
    {
        return (TutorialInfoTBL.TYPE.NONE == CurrentTutorial) ? false : true;
    }

    // 튜토리얼 데이터 찾기.
    private Tutorial Find(TutorialInfoTBL.TYPE type)
    {
        Tutorial data = null;

        // TryGetValue leaves data null when the type is not in the dictionary.
        dicDatas.TryGetValue(type, out data);

        return data;
    }
}
