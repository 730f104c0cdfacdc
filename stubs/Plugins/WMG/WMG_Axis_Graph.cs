// Stand-in for the graph widget kit (WMG): an axis graph that holds its axis range, groups and series.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
	public enum labelTypes { groups }

	public WMG_Legend legend;
	public bool useGroups;
	public labelTypes xLabelType;
	public bool groupsCentered;
	public float yAxisMaxValue;
	public float yAxisMinValue;
	public List<string> groups = new List<string>();

	readonly List<WMG_Series> m_Series = new List<WMG_Series>();

	public WMG_Series addSeries()
	{
		var go = new GameObject("Series" + (m_Series.Count + 1));
		go.transform.SetParent(transform, false);
		var series = go.AddComponent<WMG_Series>();
		series.dataLabelsParent = new GameObject("DataLabels");
		series.dataLabelsParent.transform.SetParent(go.transform, false);
		m_Series.Add(series);
		return series;
	}
}
