/// <summary>
/// 클럽 글의 금칙어 (TBL/CommonClubSlangTBL).
/// </summary>
public class CommonClubSlangTBL : DicTBL<CommonClubSlangTBL, int, CommonClubSlangData>
{
	protected override void ReadRow(string[] cols)
	{
		int col = 0;
		CommonClubSlangData data = new CommonClubSlangData();
		data.uID = int.Parse(cols[col++]);
		data.slang = cols[col++];
		// A repeated uID overwrites the earlier row.
		dicData[data.uID] = data;
	}

	/// <summary>
	/// 금칙어를 같은 길이의 * 로 가린다 (대소문자 무시).
	/// </summary>
	static public string ReplaceSlang(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		foreach (CommonClubSlangData data in Inst.dicData.Values)
		{
			if (string.IsNullOrEmpty(data.slang))
				continue;
			// Matching is ordinal and ignores case, and each hit becomes as many asterisks as the
			// word has characters, so the text length never changes.
			int index = text.IndexOf(data.slang, System.StringComparison.OrdinalIgnoreCase);
			while (0 <= index)
			{
				text = text.Substring(0, index) + new string('*', data.slang.Length) + text.Substring(index + data.slang.Length);
				// The search resumes after the masked span, so the asterisks just written are not
				// searched again; e.g. "abab" with the word "ab" becomes "****" in two steps.
				index = text.IndexOf(data.slang, index + data.slang.Length, System.StringComparison.OrdinalIgnoreCase);
			}
		}
		return text;
	}
}
