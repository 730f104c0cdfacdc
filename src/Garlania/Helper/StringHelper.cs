/*
 * Concatenates any number of strings in argument order; a null element adds nothing, and no
 * arguments give an empty string.
 */
using System.Text;

namespace Garlania.Helper
{
	public class StringHelper
	{
		public static string Append(params string[] param)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < param.Length; i++)
			{
				stringBuilder.Append(param[i]);
			}
			return stringBuilder.ToString();
		}
	}
}
