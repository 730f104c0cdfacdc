/// <summary>
/// 셰이더 하나의 속성 이름들 (ShaderTBL 한 줄)
/// </summary>
public class ShaderData
{
	public string	name;
	public bool		useBlendColor;
	public string	textureColorName;
	public string[]	textureName;
	public string[]	valueName;

	public int textureCount	{ get { return (textureName != null) ? textureName.Length : 0; } }
	public int valueCount	{ get { return (valueName != null) ? valueName.Length : 0; } }
}
