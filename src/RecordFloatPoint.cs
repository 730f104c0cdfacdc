/*
 * Maps a stat value to a point score through bands with min and max bounds: the Int32 band
 * includes both ends, while the float band includes min and excludes max. Each list scans its
 * bands in insertion order and returns the point of the first band that contains the value, or 0
 * when none does, so overlapping bands resolve to whichever was added first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Int32RecordPoint
{
	#region [ Constructor ]

	public Int32RecordPoint() { }

	#endregion

	#region [ Field ]

	public int minValue;

	public int maxValue;

	public int point;
        
	#endregion

	#region [ Interface ]

	public bool IsRange(int value)
	{
		if ((this.minValue <= value) && (value <= this.maxValue))
		{
			return true;
		}
		return false;
	}

	#endregion
}

public class Int32RecordPointList
{
	private List<Int32RecordPoint> lstPoint = new List<Int32RecordPoint>();

	public int Count { get { return this.lstPoint.Count; } }

	public void Add(Int32RecordPoint point)
	{
		this.lstPoint.Add(point);
	}

	public void Clear()
	{
		this.lstPoint.Clear();
	}

	public int GetPoint(int value)
	{
		foreach(Int32RecordPoint band in this.lstPoint)
		{
			if(band.IsRange(value))
			{
				return band.point;
			}
		}
		return 0;
	}
}

public class FloatRecordPoint
{
	#region [ Constructor ]

	public FloatRecordPoint() { }

	#endregion

	#region [ Field ]

	public float minValue;

	public float maxValue;

	public int point;
    
	#endregion

	#region [ Interface ]

	public bool IsRange(float value)
	{
        // Half-open: with float bands [0,10) and [10,20), a value of 10 falls only in the second.
        if ((this.minValue <= value) && (value < this.maxValue))
        {
            return true;
        }
		return false;
	}

	#endregion
}

public class FloatRecordPointList
{
    private List<FloatRecordPoint> lstPoint = new List<FloatRecordPoint>();

    public int Count { get { return this.lstPoint.Count; } }

    public void Add(FloatRecordPoint point)
    {
        this.lstPoint.Add(point);
    }

    public void Clear()
    {
        this.lstPoint.Clear();
    }

    public int GetPoint(float value)
    {
        foreach (FloatRecordPoint band in this.lstPoint)
        {
            if (band.IsRange(value))
            {
                return band.point;
            }
        }
        return 0;
    }
}
