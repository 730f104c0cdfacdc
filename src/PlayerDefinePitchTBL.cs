/// <summary>
/// 구종 정의 (번호는 선수 표의 Pitch1ID ~ Pitch4ID, 공 궤적 표 BallDataTBL 의 uID 와 같다)
/// </summary>
public class PlayerDefinePitchTBL : RowTBL<PlayerDefinePitchTBL, PlayerDefinePitch>
{
	static public PlayerDefinePitch GetData(int pitchID)
	{
		return GetDataList().Find(d => d.pitchID == pitchID);
	}
}
