using UnityEngine;

/// <summary>
/// 등급 포인트 게이지 값 : 구간 [최소, 강등, 승급, 최대] 포인트를 게이지의 [0, A, B, 1] 에 맞춰
/// 구간마다 따로 비례시킨다. 강등(승급) 포인트가 없는 등급이면 (0 이하이거나 구간 밖) 그 점은 없는
/// 것으로 보고 양옆 구간을 이어서 비례시킨다.
/// </summary>
public class PointGaugeValue
{
    public float value_a { get; private set; }
    public float value_b { get; private set; }

    public float point_min { get; private set; }
    public float point_a { get; private set; }
    public float point_b { get; private set; }
    public float point_max { get; private set; }

    public bool point_a_none { get; private set; }
    public bool point_b_none { get; private set; }

    public PointGaugeValue()
    {
        value_a = 0.2f;
        value_b = 0.8f;
    }

    public void SetValueA(float value) { value_a = Mathf.Clamp01(value); }
    public void SetValueB(float value) { value_b = Mathf.Clamp01(value); }

    public void SetPoint(float min, float a, float b, float max)
    {
        point_min = min;
        point_a = a;
        point_b = b;
        point_max = max;

        point_a_none = (a <= 0f || a <= min || a >= max);
        point_b_none = (b <= 0f || b <= min || b >= max);
    }

    /// <summary>
    /// 포인트를 게이지 값(0~1)으로 바꾼다.
    /// </summary>
    public float GetValue(float point)
    {
        if (point <= point_min) return 0f;
        if (point >= point_max) return 1f;

        // 구간 경계 (없는 점은 건너뛴다)
        float p0 = point_min, v0 = 0f;
        if (!point_a_none)
        {
            if (point < point_a) return Lerp(point, p0, point_a, v0, value_a);
            p0 = point_a; v0 = value_a;
        }
        if (!point_b_none)
        {
            if (point < point_b) return Lerp(point, p0, point_b, v0, value_b);
            p0 = point_b; v0 = value_b;
        }
        return Lerp(point, p0, point_max, v0, 1f);
    }

    private static float Lerp(float point, float p0, float p1, float v0, float v1)
    {
        if (p1 <= p0) return v1;
        return v0 + (v1 - v0) * ((point - p0) / (p1 - p0));
    }
}
