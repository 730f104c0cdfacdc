/// <summary>
/// 대전 중 보내는 이모티콘 (번호와 텍스처 이름)
/// </summary>
public class VersusEmoticonTBL : RowTBL<VersusEmoticonTBL, EmoticonData>
{
	static public EmoticonData GetData(int ID)
	{
		return GetDataList().Find(d => d.ID == ID);
	}
}
