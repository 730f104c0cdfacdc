using UnityEngine;

/// <summary>
/// 메뉴 항목 위의 새 소식 표시 (빨간 점). 프리팹에 붙어 있고 항목이 켜고 끈다.
/// </summary>
public class NoticeMarkUI : MonoBehaviour
{
}
