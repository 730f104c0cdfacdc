using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 경기 카메라 테이블 : 번호, 이름, 동작(CameraActionType), 카메라 종류(CameraType 이름), 단계(CameraLevel),
/// 위치 xyz, 회전 xyz, 시야각, near, far, 이름표 보임, 포수 팔 보임, 애니메이션 클립, 오프셋 xyz, 댐핑.
/// 한 종류에 여러 줄이면 경기가 그중 하나를 고른다 (CameraDataEx).
/// </summary>
public class CameraDataTBL : ListTBL<CameraDataTBL, CameraData>
{
	protected override void ReadRow(string[] cols)
	{
		CameraData data = new CameraData();

		int index = 0;
		data.no					= int.Parse(cols[index++]);
		data.name				= cols[index++];
		data.action				= (CameraActionType)int.Parse(cols[index++]);
		data.type				= (CameraType)Enum.Parse(typeof(CameraType), cols[index++]);
		data.level				= (CameraLevel)int.Parse(cols[index++]);
		data.position			= ReadVector(cols, ref index);
		data.rotation			= ReadVector(cols, ref index);
		data.fov				= float.Parse(cols[index++], CultureInfo.InvariantCulture);
		data.near				= float.Parse(cols[index++], CultureInfo.InvariantCulture);
		data.far				= float.Parse(cols[index++], CultureInfo.InvariantCulture);
		data.activeName			= int.Parse(cols[index++]) != 0;
		data.activeCatcherArm	= int.Parse(cols[index++]) != 0;
		data.animationClip		= cols[index++];
		data.offset				= ReadVector(cols, ref index);
		data.damping			= float.Parse(cols[index++], CultureInfo.InvariantCulture);

		lstData.Add(data);
	}

	static Vector3 ReadVector(string[] cols, ref int index)
	{
		float x = float.Parse(cols[index++], CultureInfo.InvariantCulture);
		float y = float.Parse(cols[index++], CultureInfo.InvariantCulture);
		float z = float.Parse(cols[index++], CultureInfo.InvariantCulture);
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// The rows of one camera type at one level, in table order, into list (cleared first).
	/// False when there are none.
	/// </summary>
	static public bool GatherFromTBL(CameraType type, CameraLevel level, List<CameraData> list)
	{
		list.Clear();
		foreach (CameraData data in Singleton<CameraDataTBL>.Inst.lstData)
		{
			if (data.type == type && data.level == level)
				list.Add(data);
		}
		return 0 < list.Count;
	}
}
