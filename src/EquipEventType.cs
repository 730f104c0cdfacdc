/// <summary>
/// 장비 이벤트 종류 (서버가 byte 로 보내는 EquipEventInfo.eventType)
/// </summary>
public enum EquipEventType
{
    EquipExpUp = 1,     // 장비 강화 경험치 증가 이벤트
}
