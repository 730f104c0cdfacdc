/// <summary>
/// 선수 파츠 리소스 종류 (메시 / 텍스쳐)
/// </summary>
public enum PlayerResourceType
{
    Mesh = 0,
    Texture,
}
