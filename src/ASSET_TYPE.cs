/// <summary>
/// Texture asset categories numbered from zero, Texture_Icon first through Texture_Emoticon at
/// seven.
/// </summary>
public enum ASSET_TYPE
{
    Texture_Icon = 0,
    Texture_Banner,
    Texture_Logo,
    Texture_Photo,
    Texture_ItemIcon,
    Texture_Guide,
    Texture_StaffRoll,
    Texture_Emoticon
}
