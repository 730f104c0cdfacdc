/*
 * Runs queued IEvent objects one at a time in insertion order. Update, called repeatedly, starts
 * the head of the queue only when nothing is running. The finish callback clears current so the
 * next Update starts the following event. Break stops the running event and can also drop the
 * queue.
 */
using System.Collections.Generic;

public class EventCache
{
    protected List<IEvent> cache;
    protected IEvent current;

    public EventCache(int capacity = 16)
    {
        cache = new List<IEvent>(capacity);
    }
    public int count
    {
        get { return cache.Count; }
    }
    public void Add(IEvent _event)
    {
        if (null == _event) return;
        cache.Add(_event);
    }
    public void Break(bool isAll)
    {
        // 진행중인 이벤트
        if (null != current)
        {
            current.Break();
            current = null;
        }

        // 기능정지된 이벤트를 모두삭제
        if (isAll)
            cache.Clear();
    }
    public void Clear()
    {
        cache.Clear();
    }

    public void Update()
    {
        // 진행중인 이벤트가 있는지 확인
        if (null != current) return;

        // 등록된 이벤트 중에 최초의 이벤트 1개를 실행
        if (0 < cache.Count)
        {
            current = cache[0];
            // Remove drops the first element equal to current, which is the one just taken from
            // index 0.
            cache.Remove(current);
            if (null != current)
                current.Active(OnFinish);
        }
    }

    // 완료처리
    void OnFinish(IEvent _event)
    {
        // 완료된 이벤트 체크
        if (current != _event)
        {
            Debug.LogErrorFormat("[EVENT.CACHE] event finish error!");
            Debug.Break();
        }

        // 다음 이벤트를 실행
        current = null;
    }
}
