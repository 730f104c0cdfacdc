using System;
using System.Collections.Generic;

/// <summary>
/// 장비 세트의 효과 한 단계: setCount 개 이상 끼면 addStats 가 더해진다.
/// accAddStats 는 이 단계까지의 효과를 모두 모은 것이다.
/// </summary>
public class EquipSetUnit
{
    public int setCount;
    public AddStatData addStats;
    public List<AddStatData> accAddStats = new List<AddStatData>();

    /// <summary>
    /// 이 단계에 주는 효과가 있는지
    /// </summary>
    public bool isEffect { get { return 0 < accAddStats.Count; } }
}
