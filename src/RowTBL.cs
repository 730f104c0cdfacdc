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
public abstract class RowTBL<TBL, DATA> : ListTBL<TBL, DATA>
	where TBL : RowTBL<TBL, DATA>, new()
	where DATA : class, new()
{
	protected override void ReadRow(string[] cols)
	{
		DATA data = new DATA();
		for (int i = 0; i < cols.Length && i < header.Length; ++i)
		{
			FieldInfo field = typeof(DATA).GetField(header[i], BindingFlags.Public | BindingFlags.Instance);
			if (field != null)
				field.SetValue(data, Parse(field.FieldType, cols[i]));
		}
		lstData.Add(data);
	}

	static public List<DATA> GetDataList()
	{
		return Singleton<TBL>.Inst.lstData;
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
