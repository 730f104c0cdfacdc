/// <summary>
/// 스카우터 종류별 이벤트: 확률/할인 퍼센트, 종류, 선택 표시
/// </summary>
public class ScouterEvent
{
    public byte btPer;
    public byte btSale;
    public byte btType;
    public byte btSelectFlag;

    public ScouterEvent(byte per, byte sale, byte type, byte selectFlag)
    {
        btPer = per;
        btSale = sale;
        btType = type;
        btSelectFlag = selectFlag;
    }
}
