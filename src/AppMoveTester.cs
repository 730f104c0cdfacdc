/*
 * Draws an immediate-mode grid of debug buttons, each of which sends a fixed pair of codes to
 * AppMove.Action. Build attaches the component to a given GameObject, and Unity then calls OnGUI
 * for every GUI event. Each call rebuilds the style and redraws all the buttons, and the clicked
 * one fires its action in that event. Buttons that share a first code have titles with the same
 * leading word, and the second code tells them apart.
 */
using UnityEngine;

// AppMoveAction 테스트를 위한 GUI
public class AppMoveTester : MonoBehaviour
{
    public AppMoveTester()
    {
    }

    public static AppMoveTester Build(GameObject goParent)
    {
        // AddComponent adds a new tester on every call, so building twice draws two identical sets
        // of buttons over each other.
        return goParent.AddComponent<AppMoveTester>();
    }

    void OnGUI()
    {
        // These are the column and row steps: x = w*column + 10 and y = h*row + 20. For example,
        // column 2, row 3 lands at (210, 140). Buttons are 98x38, which leaves a 2-pixel gap
        // between them.
        const int w = 100;
        const int h = 40;

        // A fresh style is copied from the current skin's button style on every OnGUI call, with
        // the font size lowered to 10.
        GUIStyle gsDefault = new GUIStyle(GUI.skin.button);
        gsDefault.fontSize = 10;

        Act((w * 0 + 10), ((h * 0) + 20), gsDefault, 100, 0, "메인 메뉴");
        Act((w * 0 + 10), ((h * 1) + 20), gsDefault, 110, 0, "게임 설정(옵션)");
        Act((w * 0 + 10), ((h * 2) + 20), gsDefault, 120, 0, "인벤 메일목록");
        Act((w * 0 + 10), ((h * 3) + 20), gsDefault, 120, 1, "인벤 보관함");
        Act((w * 0 + 10), ((h * 4) + 20), gsDefault, 120, 2, "인벤 교환");
        Act((w * 0 + 10), ((h * 5) + 20), gsDefault, 200, 0, "구단관리 로비");
        Act((w * 0 + 10), ((h * 6) + 20), gsDefault, 200, 1, "구단관리 로스터 A");
        // Columns mostly hold rows 0 to 6, but not always. Column 1 has no row 5, column 4 has no
        // row 2, and column 3 extends to row 7.
        Act((w * 1 + 10), ((h * 0) + 20), gsDefault, 200, 2, "구단관리 로스터 B");
        Act((w * 1 + 10), ((h * 1) + 20), gsDefault, 200, 3, "구단관리 선수보관함");
        Act((w * 1 + 10), ((h * 2) + 20), gsDefault, 200, 4, "구단관리 트레이드");
        Act((w * 1 + 10), ((h * 3) + 20), gsDefault, 200, 5, "구단관리 선수육성 (강화)");
        Act((w * 1 + 10), ((h * 4) + 20), gsDefault, 200, 6, "구단관리 선수육성 (트레이닝)");
        Act((w * 1 + 10), ((h * 6) + 20), gsDefault, 210, 0, "선수영입 로비");
        Act((w * 2 + 10), ((h * 0) + 20), gsDefault, 210, 1, "선수영입 이적시장");
        Act((w * 2 + 10), ((h * 1) + 20), gsDefault, 210, 2, "선수영입 스카우트");
        Act((w * 2 + 10), ((h * 2) + 20), gsDefault, 210, 3, "선수영입 선수조각");
        Act((w * 2 + 10), ((h * 3) + 20), gsDefault, 300, 0, "미션 로비");
        Act((w * 2 + 10), ((h * 4) + 20), gsDefault, 300, 1, "미션 일일미션");
        Act((w * 2 + 10), ((h * 5) + 20), gsDefault, 300, 2, "미션 업적");
        Act((w * 2 + 10), ((h * 6) + 20), gsDefault, 300, 3, "미션 선수수집");
        Act((w * 3 + 10), ((h * 0) + 20), gsDefault, 300, 4, "미션 명예의전당");
        Act((w * 3 + 10), ((h * 1) + 20), gsDefault, 400, 0, "친구 목록");
        Act((w * 3 + 10), ((h * 2) + 20), gsDefault, 400, 1, "친구 초대");
        Act((w * 3 + 10), ((h * 3) + 20), gsDefault, 400, 2, "친구 맺기");
        Act((w * 3 + 10), ((h * 4) + 20), gsDefault, 500, 0, "게임모드 로비");
        Act((w * 3 + 10), ((h * 5) + 20), gsDefault, 510, 0, "게임모드 시즌");
        Act((w * 3 + 10), ((h * 6) + 20), gsDefault, 520, 2, "게임모드 대전(시뮬)");
        Act((w * 3 + 10), ((h * 7) + 20), gsDefault, 520, 1, "게임모드 대전(액션)");
        Act((w * 4 + 10), ((h * 0) + 20), gsDefault, 530, 0, "게임모드 홈런");
        Act((w * 4 + 10), ((h * 1) + 20), gsDefault, 540, 0, "게임모드 턴대전");
        Act((w * 4 + 10), ((h * 3) + 20), gsDefault, 200, 7, "구단관리 장비장착");
        Act((w * 4 + 10), ((h * 4) + 20), gsDefault, 200, 8, "구단관리 장비조합");
        Act((w * 4 + 10), ((h * 5) + 20), gsDefault, 200, 9, "구단관리 유니폼");
			
        Act((w * 5 + 10), ((h * 0) + 20), gsDefault, 800, 0, "상점 핫");
        // Shop buttons that share a title differ only in the second code, for example 100 and 101.
        Act((w * 5 + 10), ((h * 1) + 20), gsDefault, 800, 100, "상점 패키지");
        Act((w * 5 + 10), ((h * 2) + 20), gsDefault, 800, 101, "상점 패키지");
        Act((w * 5 + 10), ((h * 3) + 20), gsDefault, 800, 200, "상점 선수팩");
        Act((w * 5 + 10), ((h * 4) + 20), gsDefault, 800, 201, "상점 선수팩");
        Act((w * 5 + 10), ((h * 5) + 20), gsDefault, 800, 300, "상점 아이템");
        Act((w * 5 + 10), ((h * 6) + 20), gsDefault, 800, 301, "상점 아이템");
        Act((w * 6 + 10), ((h * 0) + 20), gsDefault, 800, 400, "상점 유니폼");
        Act((w * 6 + 10), ((h * 1) + 20), gsDefault, 800, 500, "상점 마일리지");
        Act((w * 6 + 10), ((h * 2) + 20), gsDefault, 800, 501, "상점 마일리지");
        Act((w * 6 + 10), ((h * 3) + 20), gsDefault, 800, 600, "상점 캐시충전");
        Act((w * 6 + 10), ((h * 4) + 20), gsDefault, 800, 601, "상점 골드충전");
        Act((w * 6 + 10), ((h * 5) + 20), gsDefault, 800, 700, "상점 기타");
        Act((w * 6 + 10), ((h * 6) + 20), gsDefault, 800, 800, "상점 월정액");
        Act((w * 7 + 10), ((h * 0) + 20), gsDefault, 800, 810, "상점 연쇄상품");
        Act((w * 7 + 10), ((h * 1) + 20), gsDefault, 800, 820, "상점 월간미션상품");

        Act((w * 7 + 10), ((h * 2) + 20), gsDefault, 900, 0, "룰렛");
        Act((w * 7 + 10), ((h * 3) + 20), gsDefault, 900, 1, "룰렛 (골드)");
        Act((w * 7 + 10), ((h * 4) + 20), gsDefault, 900, 2, "룰렛 (캐시)");
    }

    /// <summary>
    /// GUI.Button returns true only in the event where a click on it completes, so AppMove.Action
    /// runs once per click.
    /// </summary>
    void Act(int x, int y, GUIStyle style, int val1, int val2, string Title)
    {
        if (GUI.Button(new Rect(x, y, 98, 38), Title, style))
        {
            AppMove.Action(val1, val2);
        }
    }
}
