using System;

/// <summary>
/// 남은 시간 타이머. Active 로 지금부터 몇 초 뒤에 만료되는지 정하고, 남은 시간을 읽는다.
/// 값 형식이라 한 번도 Active 하지 않은 타이머(default)는 이미 만료된 상태다.
/// </summary>
public struct ExpireTimer
{
    private DateTime expireTime;

    public void Active(double second)
    {
        expireTime = DateTime.Now.AddSeconds(second);
    }

    public void Active(TimeSpan span)
    {
        expireTime = DateTime.Now.Add(span);
    }

    public bool isExpire { get { return expireTime <= DateTime.Now; } }

    /// <summary>
    /// 남은 시간 (만료 후에는 0)
    /// </summary>
    public TimeSpan remainTime
    {
        get
        {
            TimeSpan remain = expireTime - DateTime.Now;
            return remain < TimeSpan.Zero ? TimeSpan.Zero : remain;
        }
    }

    /// <summary>
    /// 남은 초. 만료 시각이 지났으면 음수가 된다.
    /// </summary>
    public int seconds
    {
        get
        {
            if (expireTime == DateTime.MinValue)
                return 0;
            return (int)Math.Ceiling((expireTime - DateTime.Now).TotalSeconds);
        }
    }

    public int days { get { return remainTime.Days; } }
    public int hours { get { return remainTime.Hours; } }
    public int minutes { get { return remainTime.Minutes; } }

    public double totalDays { get { return remainTime.TotalDays; } }
    public double totalHours { get { return remainTime.TotalHours; } }
    public double totalMinutes { get { return remainTime.TotalMinutes; } }
    public double totalSeconds { get { return remainTime.TotalSeconds; } }
}
