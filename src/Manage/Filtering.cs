using System.Collections.Generic;

namespace Manage
{
	/// <summary>
	/// A test that picks the entries of a list to keep (Utility.Filter).
	/// </summary>
	public delegate bool Filtering<T>(T item);

	public static partial class Utility
	{
		/// <summary>
		/// The entries of list that filtering keeps, in their order; a null filter keeps all.
		/// </summary>
		public static List<T> Filter<T>(List<T> list, Filtering<T> filtering)
		{
			List<T> result = new List<T>();
			if (list == null)
				return result;

			foreach (T item in list)
			{
				if (filtering == null || filtering(item))
					result.Add(item);
			}
			return result;
		}
	}
}
