using System;
using System.Collections.Generic;

/// <summary>
/// 장비 세트 테이블(EquipSetTBL)의 한 세트: 이름/설명 문자열 ID 와 착용 개수별 효과 단계
/// </summary>
public class EquipSetData
{
    public int uID;
    public int nameNO;
    public int descNO;

    /// <summary>
    /// 효과 단계 (착용 개수가 적은 순)
    /// </summary>
    public List<EquipSetUnit> setDatas = new List<EquipSetUnit>();
}
