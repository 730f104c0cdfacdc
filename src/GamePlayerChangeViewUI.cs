/// <summary>
/// 직접 조작 경기의 선수 교체 보기 : AI 경기의 교체 보기(GameSimulChangeViewUI)와 같이, 교체되는 팀의
/// 나가는 선수와 들어오는 선수를 ChangePlayer 상태 동안 보여 준다.
/// </summary>
public class GamePlayerChangeViewUI : GameSimulChangeViewUI
{
}
