/// <summary>
/// 수비 위치 한 벌 : 경기장, 그룹, 투수부터 우익수까지 9명 자리 (E_PLAYER_POSITION - 1 순서)
/// </summary>
public class FormationData
{
	public int stadiumID;		// 0 이면 모든 경기장
	public int groupID;
	public UnityEngine.Vector3[] position;
	public int runner1B;		// 1 이면 1루 주자가 있을 때 1루수는 positionFB 에서 견제 대비
	public UnityEngine.Vector3 positionFB;
	public int runner3B;		// 1 이면 3루 주자가 있을 때 3루수는 positionTB 에
	public UnityEngine.Vector3 positionTB;
}
