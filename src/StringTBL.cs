/// <summary>
/// Texts by ID in every language (TBL/StringTBL, read through StringList).
/// </summary>
public class StringTBL : StringListTBL<StringTBL>
{
}
