/*
 * Holds the batting debug values. Initialize applies defaults and then overrides each value from
 * PlayerPrefs when its key exists. hashHitpos keeps named presets: ExportHitpos adds the current
 * values, rewrites the whole comma-separated file and reloads it through ImportHitpos, and
 * SetHitPos copies a preset back into the fields. AddHitPosLog appends the values that gameInfo
 * currently holds to hitPosLog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Match;

public class cheat_batter : cheatBase
{
	//Hit values
	public Vector3		hitPos = Vector3.zero;
	public bool			hitPosAccept;
	public float		LHValue;
	public float		LRValue;
	public float		hitForce;
	
	public float		hitDelayTime = 0.5f;

	public bool			hitSliceDefault;
	public bool			hitSlice;
	public float		sliceAngle;
	public float		slicePoint;
	
	public bool			showHitBlendDeadZone;

	public bool			hitMiss;
	public bool			buntSwing;

	public bool			hitByPitch;
	public bool			ForceBaseReachMotionAccept;

	public Dictionary<string, cheatHitPos> hashHitpos;
	public List<cheatHitPos> hitPosLog;

	public override void Initialize(CheatManager mod)
	{
		// Defaults are set first, so each stored key below replaces only its own field.
		vr = mod;

		hitPos = new Vector3 (0, 0.6f, 0);
		LHValue = 30;
		LRValue = 20;
		hitForce = 230;
		hitSliceDefault = false;
		hitSlice = false;
		sliceAngle = 0;
		slicePoint = 0f;

		// A field is read only when its key exists. hitSlice is stored as an int, where 1 means
		// true and any other value means false.
		if (PlayerPrefs.HasKey ("hitPos.x"))
			hitPos.x = PlayerPrefs.GetFloat ("hitPos.x");
		if (PlayerPrefs.HasKey ("hitPos.y"))
			hitPos.y = PlayerPrefs.GetFloat ("hitPos.y");
		if (PlayerPrefs.HasKey ("hitPos.z"))
			hitPos.z = PlayerPrefs.GetFloat ("hitPos.z");
		if (PlayerPrefs.HasKey ("LHValue"))
			LHValue = PlayerPrefs.GetFloat ("LHValue");
		if (PlayerPrefs.HasKey ("LRValue"))
			LRValue = PlayerPrefs.GetFloat ("LRValue");
		if (PlayerPrefs.HasKey ("hitForce"))
			hitForce = PlayerPrefs.GetFloat ("hitForce");
		if (PlayerPrefs.HasKey ("hitSlice"))
			hitSlice = (PlayerPrefs.GetInt ("hitSlice") == 1) ? true : false;
		if (PlayerPrefs.HasKey ("sliceAngle"))
			sliceAngle = PlayerPrefs.GetFloat ("sliceAngle");
		if (PlayerPrefs.HasKey ("slicePoint"))
			slicePoint = PlayerPrefs.GetFloat ("slicePoint");

		// Both collections are reused across repeated Initialize calls: saved presets stay in the
		// dictionary, while the log is emptied.
		if (hashHitpos == null)
			hashHitpos = new Dictionary<string, cheatHitPos> ();
		if (hitPosLog == null)
			hitPosLog = new List<cheatHitPos> ();
		hitPosLog.Clear ();

	}

	/// <summary>
	/// Copies from gameInfo, not from this component's own fields.
	/// </summary>
	public void AddHitPosLog()
	{
		cheatHitPos _data = new cheatHitPos();
		_data.hitPos.x = gameInfo.hitPos.x;
		_data.hitPos.y = gameInfo.hitPos.y;
		_data.hitPos.z = gameInfo.hitPos.z;
		_data.LHValue = gameInfo.LHValue;
		_data.LRValue = gameInfo.LRValue;
		_data.hitForce = gameInfo.hitForce;
		_data.hitSlice = gameInfo.hitSlice;
		_data.sliceAngle = gameInfo.sliceAngle;
		_data.slicePoint = gameInfo.slicePoint;

		hitPosLog.Add (_data);
	}

	public void SetHitPos(cheatHitPos data)
	{
		hitPos.x = data.hitPos.x;
		hitPos.y = data.hitPos.y;
		hitPos.z = data.hitPos.z;
		LHValue = data.LHValue;
		LRValue = data.LRValue;
		hitForce = data.hitForce;
		hitSlice = data.hitSlice;
		sliceAngle = data.sliceAngle;
		slicePoint = data.slicePoint;
	}

	public void SetHitPos(string key)
	{
		cheatHitPos _data;
		// An unknown key leaves every field unchanged.
		if (hashHitpos.TryGetValue (key, out _data)) {
			SetHitPos (_data);
		}
	}

	public void ExportHitpos(string filename)
	{
		// Removing the key first lets Add replace a preset of the same name, since Dictionary.Add
		// throws on a duplicate key.
		hashHitpos.Remove (filename);
		cheatHitPos _data;
		_data.hitPos = hitPos;
		_data.LHValue = LHValue;
		_data.LRValue = LRValue;
		_data.hitForce = hitForce;
		_data.hitSlice = hitSlice;
		_data.sliceAngle = sliceAngle;
		_data.slicePoint = slicePoint;
		hashHitpos.Add (filename, _data);

		// Replace changes every "Assets" in dataPath. For a project at /Proj/Assets this gives
		// /Proj/[ExportFiles]/[Hitpos].
		string _exportPath = Application.dataPath.Replace ("Assets", "[ExportFiles]/[Hitpos]");
		string _exportFile = string.Format ("{0}/Hitpos.txt", _exportPath);

		// Create does nothing when the folder already exists.
		DirectoryInfo info = new DirectoryInfo (_exportPath);
		if (info != null)
			info.Create ();
	
		// Opening with append set to false overwrites the file, so every preset in the dictionary
		// is rewritten each time.
		StreamWriter writer = new StreamWriter (_exportFile, false);

		System.Text.StringBuilder text = new System.Text.StringBuilder ();

		foreach (KeyValuePair<string, cheatHitPos> pair in hashHitpos) {
			// Field order is name, x, y, z, LHValue, LRValue, hitForce, slice flag as 1 or 0,
			// sliceAngle, slicePoint. ImportHitpos reads the same positions.
			string[] tokens = new string[10]{
				pair.Key,				
				pair.Value.hitPos.x.ToString (),
				pair.Value.hitPos.y.ToString (),
				pair.Value.hitPos.z.ToString (),
				pair.Value.LHValue.ToString (),
				pair.Value.LRValue.ToString (),
				pair.Value.hitForce.ToString (),
				(pair.Value.hitSlice ? 1 : 0).ToString(),
				pair.Value.sliceAngle.ToString (),
				pair.Value.slicePoint.ToString ()
			};			
			writer.WriteLine (string.Join (",", tokens));
		}		
		writer.Close ();

		// Rebuilds hashHitpos from the file just written.
		ImportHitpos ();
	}

	public void ImportHitpos()
	{
		// Cleared first so the presets are exactly those in the file. If the file is absent, the
		// dictionary stays empty.
		hashHitpos.Clear ();

		DirectoryInfo info = new DirectoryInfo (Application.dataPath.Replace ("Assets", "[ExportFiles]/[Hitpos]"));
		if (info != null)
			info.Create ();

		string _importFile = string.Format ("{0}/Hitpos.txt", Application.dataPath.Replace ("Assets", "[ExportFiles]/[Hitpos]"));

		FileInfo file = new FileInfo (_importFile);
		if (file.Exists) {

			StreamReader reader = new StreamReader (_importFile);
			if (reader != null) {
				string line;
				while ((line = reader.ReadLine ()) != null) {
					cheatHitPos hitpos = new cheatHitPos ();
					// Each line needs at least ten tokens. A shorter line, an unparsable number or
					// a repeated name makes the read throw.
					string[] tokens = line.Split (new char[]{ ',' });
					hitpos.hitPos = new Vector3 (float.Parse (tokens [1]), float.Parse (tokens [2]), float.Parse (tokens [3]));
					hitpos.LHValue = float.Parse (tokens [4]);
					hitpos.LRValue = float.Parse (tokens [5]);
					hitpos.hitForce = float.Parse (tokens [6]);
					hitpos.hitSlice = (int.Parse (tokens [7]) == 1) ? true : false;
					hitpos.sliceAngle = float.Parse (tokens [8]);
					hitpos.slicePoint = float.Parse (tokens [9]);
					hashHitpos.Add (tokens [0], hitpos);
				}
				reader.Close ();
			}
		}
	}

	public void ClearHitPosList()
	{
		hitPosLog.Clear ();
	}
}
