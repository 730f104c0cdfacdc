/// <summary>
/// 셰이더별 속성 이름 (TBL/ShaderTBL, 선택) : name, useBlendColor, textureColorName,
/// 텍스쳐 이름들 (| 로 구분), 값 이름들 (| 로 구분)
/// </summary>
public class ShaderTBL : DicTBL<ShaderTBL, string, ShaderData>
{
	protected override bool isOptional { get { return true; } }

	protected override void ReadRow(string[] data)
	{
		int iter = 0;
		ShaderData info = new ShaderData();
		info.name				= data[iter++];
		info.useBlendColor		= int.Parse(data[iter++]) == 1;
		info.textureColorName	= data[iter++];
		info.textureName		= Split(data[iter++]);
		info.valueName			= Split(data[iter++]);
		dicData[info.name] = info;
	}

	static string[] Split(string s)
	{
		return string.IsNullOrEmpty(s) ? new string[0] : s.Split('|');
	}

	static public ShaderData GetData(string szShader)
	{
		ShaderData ret = null;
		if (szShader != null) Inst.dicData.TryGetValue(szShader, out ret);
		return ret;
	}
}
