/*
 * Two ICameraData implementations. CameraData holds one camera's settings and returns itself.
 * CameraDataEx holds a copied list of them, picks a random entry on each getData read and reports
 * the first entry's type.
 */
using UnityEngine;
using System.Collections.Generic;

// 카메라 공용 데이터
public class CameraData : ICameraData
{
    public int no;
    public string name;
    public CameraActionType action;
    public CameraType type;
    public CameraLevel level;
    public Vector3 position;
    public Vector3 rotation;
    public float fov;
    public float near;
    public float far;
    public bool activeName;
    public bool activeCatcherArm;
    public string animationClip;
    public Vector3 offset;    
    public float damping;

    // helper
    public bool isValid { get { return CameraType.None != type; } }
    public CameraType getType { get { return type; } }
    public CameraData getData { get { return this; } }
}

// 랜덤시스템
public class CameraDataEx : ICameraData
{
    public CameraDataEx(List<CameraData> datList)
    {
        dataList = new List<CameraData>();
        // Copies the elements, so later adds or removes on the caller's list don't change this
        // instance.
        foreach (var e in datList)
        {
            dataList.Add(e);
        }
    }

    public List<CameraData> dataList
    {
        get;
        private set;
    }

    public bool isValid { get { return 0 < dataList.Count ? true : false; } }
    public CameraType getType { get { return 0 < dataList.Count ? dataList[0].type : CameraType.None; } }
    /// <summary>
    /// The int overload of Random.Range excludes the max, so indices run 0 to Count-1. Check
    /// isValid first, because an empty list has no index 0.
    /// </summary>
    public CameraData getData { get { return dataList[Random.Range(0, dataList.Count)];  } }
}
