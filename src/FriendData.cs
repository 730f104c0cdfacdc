/// <summary>
/// 친구 한 명 (친구 목록, 요청/응답 대기, 추천 목록 공통)
/// </summary>
public class FriendData
{
    /// <summary>
    /// 친구로 등록된 순번
    /// </summary>
    public int regIndex;
    public int friendIndex;
    public int friendTeamNo;
    public int friendDivision;
    public string friendName = string.Empty;
    public int nation;
    public int elapsedLoginTime;
    public int clubKey;

    public byte btOnline;
    public byte btSendOK;
    public byte btRecvOK;

    public bool isOnline { get { return btOnline != 0; } }

    /// <summary>
    /// 오늘 이 친구에게 마일리지를 보낼 수 있는지
    /// </summary>
    public bool isSendOK { get { return btSendOK != 0; } set { btSendOK = (byte)(value ? 1 : 0); } }

    /// <summary>
    /// 이 친구가 보낸 마일리지를 받을 수 있는지
    /// </summary>
    public bool isRecvOK { get { return btRecvOK != 0; } set { btRecvOK = (byte)(value ? 1 : 0); } }
}
