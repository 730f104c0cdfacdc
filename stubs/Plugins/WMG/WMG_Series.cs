// Stand-in for the graph widget kit (WMG): one series of a graph, its point values and drawing settings,
// with one point object per value and one line object between each two points.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
	public List<Vector2> pointValues = new List<Vector2>();
	public bool UseXDistBetweenToSpace;
	public bool AutoUpdateXDistBetween;
	public bool dataLabelsEnabled;
	public float lineScale = 1f;
	public float pointWidthHeight = 5f;
	public float dataLabelsFontSize = 1f;
	public Vector2 dataLabelsOffset;
	public GameObject dataLabelsParent;
	public Color pointColor = Color.white;
	public Color lineColor = Color.white;

	readonly List<GameObject> m_Points = new List<GameObject>();
	readonly List<GameObject> m_Lines = new List<GameObject>();

	public List<GameObject> getPoints()
	{
		Sync(m_Points, pointValues.Count, "Point");
		return m_Points;
	}

	public List<GameObject> getLines()
	{
		Sync(m_Lines, pointValues.Count > 0 ? pointValues.Count - 1 : 0, "Line");
		return m_Lines;
	}

	void Sync(List<GameObject> list, int count, string prefix)
	{
		while (list.Count < count)
		{
			var go = new GameObject(prefix + list.Count);
			go.transform.SetParent(transform, false);
			list.Add(go);
		}
		while (list.Count > count)
		{
			list[list.Count - 1].transform.SetParent(null);
			list[list.Count - 1].SetActive(false);
			list.RemoveAt(list.Count - 1);
		}
	}
}
