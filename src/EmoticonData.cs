/// <summary>
/// 이모티콘 하나 : 번호, 텍스처 (Texture/Emoticon 아래 이름)
/// </summary>
public class EmoticonData
{
	public int ID;
	public string spriteName;
}
