using UnityEngine;

//
// 토글 확장
// - UIButtonEx 처럼 UIToggle 을 확장해서 쓰기 위한 클래스
//
[AddComponentMenu("NGUI/Interaction/ToggleEx")]
public class UIToggleEx : UIToggle
{
}
