using System;
using UnityEngine;

/// <summary>
/// 바로 구매 배너 하나: 어느 화면에서 열리고(openScene), 누르면 어디로 가는지(moveScene), 남은 기간
/// </summary>
public class BannerData
{
    /// <summary>
    /// 지금 화면에서 이 배너를 여는지 묻는다.
    /// </summary>
    public interface IOpenCheck
    {
        bool IsEqualScene(BannerData data);
    }

    public int uIDx;
    public string bannername = string.Empty;
    public int openSceneCode;
    public int openSceneSubCode;
    public int moveSceneCode;
    public int moveSceneSubCode;
    public ExpireTimer expireTimer;

    /// <summary>
    /// 오늘 하루 보지 않기를 눌렀는지
    /// </summary>
    public bool isTodayDisable;

    /// <summary>
    /// 배너 이미지 (Texture/Banner/이름)
    /// </summary>
    public Texture GetTexture()
    {
        return UtilityUI.GetTextureByType(ASSET_TYPE.Texture_Banner, bannername);
    }
}
