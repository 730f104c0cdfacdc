using UnityEngine;

/// <summary>
/// 스카우터가 데려올 수 있는 카드 엠블렘 하나
/// </summary>
public class ScouterCardEmblemItemUI : UIBase
{
    [SerializeField]
    UISprite    sprite_Emblem   = null;

    public void Apply(string emblemName)
    {
        UIUtil.SetSprite(sprite_Emblem, emblemName);
    }
}
