using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A table whose rows fill a data class by column name: each column of TBL/&lt;file&gt; (header line)
/// sets the public field of the same name. Values: numbers, 0/1 or true/false for bool, enum names
/// or numbers, lists split by ',' (int[], float[]), vectors as x,y,z and vector lists split by ';'.
/// </summary>
public abstract class RowTBL<TBL, DATA> : Singleton<TBL>, ITable
	where TBL : RowTBL<TBL, DATA>, new()
	where DATA : class, new()
{
	protected List<DATA> listData = new List<DATA>();

	protected abstract string fileName { get; }

	public int length { get { return listData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", fileName, listData.Count);
	}

	public bool Initialize()
	{
		listData.Clear();
		TableReader tr = new TableReader();
		if (!tr.Open("TBL", fileName)) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			DATA data = new DATA();
			for (int i = 0; i < cols.Length && i < tr.header.Length; ++i)
			{
				FieldInfo field = typeof(DATA).GetField(tr.header[i], BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					field.SetValue(data, Parse(field.FieldType, cols[i]));
			}
			listData.Add(data);
		}
		tr.Close();
		return true;
	}

	public void Destroy()
	{
		listData.Clear();
	}

	static public List<DATA> GetDataList()
	{
		return Singleton<TBL>.Inst.listData;
	}

	static object Parse(Type type, string text)
	{
		CultureInfo inv = CultureInfo.InvariantCulture;
		if (type == typeof(string)) return text;
		if (type == typeof(int)) return int.Parse(text, inv);
		if (type == typeof(byte)) return byte.Parse(text, inv);
		if (type == typeof(float)) return float.Parse(text, inv);
		if (type == typeof(bool)) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
		if (type.IsEnum)
		{
			int n;
			return int.TryParse(text, out n) ? Enum.ToObject(type, n) : Enum.Parse(type, text);
		}
		if (type == typeof(Vector3))
		{
			string[] v = text.Split(',');
			return new Vector3(float.Parse(v[0], inv), float.Parse(v[1], inv), float.Parse(v[2], inv));
		}
		if (type.IsArray)
		{
			Type elem = type.GetElementType();
			string[] parts = text.Length == 0 ? new string[0] : text.Split(elem == typeof(Vector3) ? ';' : ',');
			Array arr = Array.CreateInstance(elem, parts.Length);
			for (int i = 0; i < parts.Length; ++i)
				arr.SetValue(Parse(elem, parts[i].Trim()), i);
			return arr;
		}
		return Convert.ChangeType(text, type, inv);
	}
}
