/// <summary>
/// Texts by ID in every language (TBL/StringPlayerTBL, read through StringList).
/// </summary>
public class StringPlayerTBL : StringListTBL<StringPlayerTBL>
{
}
