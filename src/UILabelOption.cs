using UnityEngine;

public class UILabelOption : MonoBehaviour
{
    //별도 객체로 연결하지 않았다면 현재 오브젝트에 이하 오브젝트에서 검색
    public UILabel uiLabel { get; private set; }
    [SerializeField] private bool isUsed;//옵션 사용여부
    [SerializeField] private int labelOptionID;
    public int optionID
    { get { return labelOptionID; } private set { labelOptionID = value; } }
    public bool isValid { get { return isUsed; } }

    void Awake()
    {
        if (null == uiLabel)
        {
            // Uses the UILabel found on this transform's children.
            uiLabel = GameObjectUtil.FindChildInComponent<UILabel>(this.transform);
        }

        this.Refresh();
    }

    //설정 옵션 대로 UI에 값을 세팅 한다.
    public void Refresh()
    {
        // When the option is unused or the ID has no table entry, the label keeps its current
        // styling.
        if (isValid == true)
        {
            LabelOptionData data = UILabelOptionTBL.GetData(this.optionID);
            if (data != null)
            {
                UIUtil.SetLabel(uiLabel, data);
            }
        }
    }

    //멤버 변수 변경 후 Refresh() 하지 않았다면 바로 바뀌지 않음. 
    public void SetIsUsed(bool bUsed)
    {
        // Both setters refresh at once, re-reading the table entry for the current ID.
        isUsed = bUsed;
        this.Refresh();
    }

    public void SetOptionID(int uID)
    {
        optionID = uID;
        this.Refresh();
    }
}
