using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 이펙트 애니메이션이 끝났는지 살핀다 : 같은 오브젝트의 Animation 이 재생을 마치면 (또는 애니메이션
/// 이벤트가 OnEffectEnd 를 부르면) onEvent 의 대리자들을 부른다.
/// </summary>
public class EffectAniCheck : MonoBehaviour
{
    public List<EventDelegate> onEvent = new List<EventDelegate>();

    private Animation anim;
    private bool wasPlaying;

    public void AddEvent(MonoBehaviour target, string methodName)
    {
        EventDelegate.Add(onEvent, new EventDelegate(target, methodName));
    }

    public void AddEvent(EventDelegate del)
    {
        EventDelegate.Add(onEvent, del);
    }

    public void RemoveEventAll()
    {
        onEvent.Clear();
    }

    // 애니메이션 이벤트
    public void OnEffectEnd()
    {
        EventDelegate.Execute(onEvent);
    }

    void Update()
    {
        if (anim == null)
            anim = GetComponent<Animation>();
        if (anim == null)
            return;

        bool playing = anim.isPlaying;
        if (wasPlaying && !playing)
            OnEffectEnd();
        wasPlaying = playing;
    }
}
