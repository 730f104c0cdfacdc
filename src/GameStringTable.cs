/// <summary>
/// 이름으로 부르는 문자열 ID (StringTBL 의 ID). 선수영입 로비/선수조각 화면의 글과 공용 시간/결과 문구.
/// </summary>
public class GameStringTable
{
    public enum DataIndex
    {
        // 공용
        Text_00211 = 900211,                            // {0}:{1} (분:초)
        Text_00411 = 900411,                            // {0}일 {1}시간 {2}분
        Text_00412 = 900412,                            // {0}시간 {1}분
        Result_00005 = 900505,                          // 캐시가 부족합니다. 상점으로 이동할까요?
        Shop_CardBonus = 910021,                        // 남은 기간

        // 선수영입 로비
        MainPR_Title = 928001,                          // 선수영입
        MainPR_Menu_Auction = 928002,                   // 거래소
        MainPR_Menu_Auction_ExpireTitle = 928003,       // 오늘의 매물 수
        MainPR_Menu_Auction_OldPlayerTitle = 928004,    // 신규 은퇴 선수
        MainPR_Menu_Span = 928005,                      // 스카우트
        MainPR_Menu_Span_DescScout01 = 928006,          // 디럭스 스카우터
        MainPR_Menu_Span_DescScout02 = 928007,          // 마이크 스카우터
        MainPR_Menu_Span_DescScout03 = 928008,          // 라이브 스카우터
        MainPR_Menu_Span_DescScout04 = 928009,          // 라이트 스카우터
        MainPR_Menu_Span_DescScout05 = 928010,          // 파견한 스카우터가 없습니다.

        // 선수조각
        MainPR_Menu_Piece = 928020,                     // 선수조각
        MainPR_Menu_Piece_Desc01 = 928021,              // 오늘 교환한 조각
        MainPR_Menu_Piece_Desc02 = 928022,
        MainPR_Menu_Piece_Desc03 = 928023,
        MainPR_Menu_Piece_DescCard = 928024,
        MainPR_Menu_Piece_DescCard2 = 928025,
        MainPR_Menu_Piece_DescInit = 928026,
        MainPR_Menu_Piece_DescWarning = 928027,
        MainPR_PlayerPiece_Title = 928030,              // 선수조각
        MainPR_PlayerPiece_Count_Expand = 928031,       // 조각 수 늘리기
        MainPR_PlayerPiece_Count_Expand_Desc = 928032,  // {0} -> {1}
        MainPR_PlayerPiece_Count_Expand_Desc2 = 928033,
        MainPR_PlayerPiece_Count_Expand_Desc3 = 928034,
        MainPR_PlayerPiece_Count_Expand_Desc4 = 928035, // 오늘은 더 늘릴 수 없습니다.

        // 거래소
        Auction_Recharter_1 = 933150,                   // (재계약 불가)
    }
}
