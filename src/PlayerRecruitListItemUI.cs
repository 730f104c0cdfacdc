using UnityEngine;

/// <summary>
/// 선수영입 화면들의 목록 한 줄 (매물, 등록 기록, 스카우트해 온 선수): 제목, 설명, 가격과 고르기 버튼.
/// 버튼을 누르면 줄 번호를 알린다.
/// </summary>
public class PlayerRecruitListItemUI : UIBase
{
    [SerializeField]
    UILabel     label_Title     = null;
    [SerializeField]
    UILabel     label_Desc      = null;
    [SerializeField]
    UILabel     label_Price     = null;
    [SerializeField]
    UIButton    button_Select   = null;

    public int index { get; private set; }
    public dgOnUIEventArg1 onClickItem { get; set; }

    bool isWired = false;

    public override void Init()
    {
        base.Init();
        if (!isWired && button_Select != null)
        {
            EventDelegate.Add(button_Select.onClick, OnClickSelect);
            isWired = true;
        }
    }

    public void Apply(int index, string title, string desc, string price, bool selectable)
    {
        this.index = index;
        UIUtil.SetLabel(label_Title, title);
        UIUtil.SetLabel(label_Desc, desc);
        UIUtil.SetLabel(label_Price, price);
        UIUtil.SetButton(button_Select, selectable);
    }

    public void OnClickSelect()
    {
        if (onClickItem != null)
            onClickItem(index);
    }
}
