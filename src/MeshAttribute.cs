/// <summary>
/// 경기장 면의 종류 : 공이 닿은 면에 따라 튀는 정도가 다르다
/// </summary>
public enum MeshAttribute
{
    NN_Normal = 0,  // 잔디, 흙
    MD_Mound,       // 마운드
    HD_Cement,      // 시멘트
    HD_Stand,       // 관중석
    FS_Fence,       // 펜스
    IR_WireMesh,    // 철망
    WB_Web,         // 그물
    OT_Stadium,     // 경기장 구조물
    HR_HomerunChecker,
    TG_Target,
    Max,
}
