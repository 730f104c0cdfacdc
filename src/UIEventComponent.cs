/*
 * Holds one click callback and its argument; each AddClickAction replaces the previous one, and
 * OnClick calls it with the stored argument.
 */
using System;
using UnityEngine;

public class UIEventComponent : MonoBehaviour 
{
    private object clickarg = null;
    private Action<object> onClick = null;

    //
    // Click 이벤트 발생시 실행 할 Action을 추가한다.
    //
    public void AddClickAction(Action<object> action, object arg)
    {
        clickarg = arg;
        onClick = action;
    }

    public void OnClick()
    {
        onClick(clickarg);
    }
}
