using System.Globalization;
using UnityEngine;

/// <summary>
/// 구장 조명 설정 (TBL/StadiumConfigTBL, 선택) : 첫 줄 blendSpeed, 이어서 day / night 줄 :
/// 이름, sky RGB, equator RGB, ground RGB, light RGB, lightIntensity, shadowStrength, 회전 xyz.
/// 파일이 없으면 configData 가 없고 조명은 바뀌지 않는다.
/// </summary>
public class StadiumConfigTBL : Singleton<StadiumConfigTBL>, ITable
{
	public StadiumConfigData configData { get; private set; }

	public bool Initialize()
	{
		configData = null;
		TableReader reader = new TableReader();
		if (!reader.Open("TBL", "StadiumConfigTBL", false)) return true;

		StadiumConfigData config = new StadiumConfigData();
		string[] data;
		while (reader.ReadLine(out data))
		{
			int iter = 0;
			string szName = data[iter++];
			if (szName == "blendSpeed")
			{
				config.blendSpeed = float.Parse(data[iter++], CultureInfo.InvariantCulture);
				continue;
			}
			StadiumLightData light = szName == "night" ? config.nightData : config.dayData;
			light.skyColor			= ReadColor(data, ref iter);
			light.equatorColor		= ReadColor(data, ref iter);
			light.groundColor		= ReadColor(data, ref iter);
			light.lightColor		= ReadColor(data, ref iter);
			light.lightIntensity	= float.Parse(data[iter++], CultureInfo.InvariantCulture);
			light.shadowStrength	= float.Parse(data[iter++], CultureInfo.InvariantCulture);
			light.vecLightRotation	= new Vector3(float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture));
		}
		reader.Close();
		configData = config;
		return true;
	}

	static Color ReadColor(string[] data, ref int iter)
	{
		return new Color(float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture));
	}

	public void Destroy()
	{
		configData = null;
	}
}
