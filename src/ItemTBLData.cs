using System;

/// <summary>
/// 아이템 테이블(ItemTBL)의 한 줄. 이름/설명은 문자열 테이블의 ID 이다.
/// </summary>
public class ItemTBLData
{
    /// <summary>
    /// 아이콘 위에 표시하는 옵션 뱃지 (배경 이미지, 종류, 값)
    /// </summary>
    public class Option
    {
        public string image = string.Empty;
        public string type = string.Empty;
        public string value = string.Empty;
    }

    public int uID;
    public int itemName;
    public int itemDesc;
    public int itemIcon;
    public int itemFilter;
    public int itemEffectCategory;
    public int itemEffectValue;
    public int itemProperty;
    public int grade;

    public Option optionTop = new Option();
    public Option optionBottom = new Option();

    public ITEM_FILTER filter { get { return (ITEM_FILTER)itemFilter; } }
    public ITEM_EFFECT_CATEGORY effectCategory { get { return (ITEM_EFFECT_CATEGORY)itemEffectCategory; } }

    public string GetItemName()
    {
        return Manage.Utility.GetString(itemName);
    }
}
