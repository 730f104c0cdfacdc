/*
 * Loads tutorial step rows and groups the active ones by tutorial kind. Each row gives a kind,
 * step number, active flag, string ID, a target area with position, two finger images with
 * positions, a shared image size, an action, an anchor and a sprite name. Rows whose Active value
 * is not 1 are parsed but dropped. GetData returns a kind's active steps in file order, or null.
 */
using System.Collections.Generic;
using UnityEngine;
public class TutorialStepData
{
	public TutorialInfoTBL.TYPE kind							;       // 튜토리얼 종류
	public int Number											;		// 튜토리얼 단계    
	public int Active											;		// 사용여부
	public int nString											;		// 튜토리얼 문자열
	public int type												;		// 튜토리얼 유형  (event poing area full screen)
	public int typePosX											;		// 튜토리얼 영역 X
	public int typePosY											;		// 튜토리얼 영역 Y
	/// <summary>
	/// Index 0 and 1 are the two finger images. LoadData fills both, and the shared width and
	/// height columns lie between the two groups in the file.
	/// </summary>
	public int[] imageType										= new int[2];		// 손가락 이미지
	public int[] imagePosX										= new int[2];		// 손가락 이미지 X
	public int[] imagePosY										= new int[2];		// 손가락 이미지 Y
	public int imagewidth										;		// 손가락 이미지   width					
	public int imageHeight										;		// 손가락 이미지   height
	public int action											;		// 연출 이벤트
	public int anchor											;		// 이미지 anchor
	public string spriteName									;		// 이미지 파일명
}

public class TutorialStepTBL : Singleton<TutorialStepTBL>, ITable
{
	Dictionary<TutorialInfoTBL.TYPE, List<TutorialStepData>> dicData = new Dictionary<TutorialInfoTBL.TYPE, List<TutorialStepData>>();

	public string ToString()
	{
		return string.Format("TutorialStepTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialStepTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false) return false;

		string[] row;
		while (reader.ReadLine(out row))
		{
			TutorialStepData data = new TutorialStepData();
			int col = 0;

			data.kind = (TutorialInfoTBL.TYPE)int.Parse(row[col++]);
			data.Number						= int.Parse(row[col++]);
			data.Active						= int.Parse(row[col++]); 
			data.nString					= int.Parse(row[col++]); 
			data.type						= int.Parse(row[col++]); 
			data.typePosX					= int.Parse(row[col++]); 
			data.typePosY					= int.Parse(row[col++]); 
			data.imageType[0]               = int.Parse(row[col++]);
			data.imagePosX[0]				= int.Parse(row[col++]); 
			data.imagePosY[0]				= int.Parse(row[col++]);
			data.imagewidth					= int.Parse(row[col++]); 
			data.imageHeight				= int.Parse(row[col++]); 
			data.imageType[1]               = int.Parse(row[col++]);
			data.imagePosX[1]				= int.Parse(row[col++]); 
			data.imagePosY[1]				= int.Parse(row[col++]);
			data.action						= int.Parse(row[col++]); 
			data.anchor						= int.Parse(row[col++]); 
			// Taken as raw text, so this column cannot cause a parse error.
			data.spriteName					= row[col++];
			col++;

			// The skip comes after parsing, so an inactive row with a malformed cell still throws.
			// Active values of 0 and 2 both drop the row.
			if (data.Active != 1) continue;
			
			List<TutorialStepData> list = GetData(data.kind);
			if (list == null)
			{
				list = new List<TutorialStepData>();
				dicData.Add(data.kind, list);
			}
			list.Add(data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Each list is in file order; Number is not used to sort steps here.
	/// </summary>
	public static List<TutorialStepData> GetData(TutorialInfoTBL.TYPE kind)
	{
		List<TutorialStepData> list = null;
		Inst.dicData.TryGetValue(kind, out list);
		return list;
	}
}
