/*
 * Shows named statistics from a record object, one value label and one name label per statistic
 * kind. RecordUI ties a PlayerRecord kind to its two labels and on Apply picks a formatter by
 * recordType. Real records go to ApplyReal; batter, pitcher, total, other types and null go to
 * ApplyGame. PlayerRecordUI owns the RecordUI array, which is built either by finding child
 * objects named after PlayerRecord values or through AddUI with labels supplied by the caller. Its
 * Apply pushes one record to every entry. Counts print as plain integers, AVG, OBP, SLG, OPS and
 * OBA with three decimals, and ERA and WHIP with two.
 */
using UnityEngine;
using System;

using UnitEnum;

namespace Unit
{
	/// <summary>
	/// One statistic slot. enum_Type decides both which value is read and which name text is shown.
	/// </summary>
	[Serializable]
	public class RecordUI
	{
		public PlayerRecord enum_Type;
		
		public UILabel label_Value;
		public UILabel label_Name;
		
		/// <summary>
		/// Looks for descendants of root with these exact names. Any result, including a failed
		/// lookup, replaces the label previously assigned.
		/// </summary>
		public void FindUIs(Transform root)
		{
			label_Value    = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_RecordValue");
			label_Name     = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_RecordName");
		}
		
		/// <summary>
		/// A null record fails the Real test and goes to ApplyGame, which writes zero placeholders.
		/// The name label is set after either branch, so it shows even when the value is a
		/// placeholder.
		/// </summary>
		public void Apply(IRecord record)
		{
			if (record != null && record.recordType == RecordType.Real)
			{
				ApplyReal(record);
			}
			else
				ApplyGame(record);
			
			UIUtil.SetLabel(label_Name, Manage.Utility.GetRecordName(enum_Type));
		}
		
		/// <summary>
		/// Each cast happens only when recordType matches, so at most one of the three locals is
		/// non-null. If the object is not of the matching class, as yields null and the case falls
		/// through to its placeholder. Every case prefers the specific record, then the total
		/// record, then a zero text. For example, with a BatterRecord and enum_Type P_ERA,
		/// pitcherRecord and totalRecord are both null, so the label shows "0.00".
		/// </summary>
		void ApplyGame(IRecord record)
		{
			BatterRecord batterRecord = (record != null && record.recordType == RecordType.Batter) ? (record as BatterRecord) : null;
			PitcherRecord pitcherRecord = (record != null && record.recordType == RecordType.Pitcher) ? (record as PitcherRecord) : null;
			TotalRecord totalRecord = (record != null && record.recordType == RecordType.Total) ? (record as TotalRecord) : null;
			
			switch (enum_Type)
			{
				// Batter kinds read the batter record, or a total record through the same
				// BatterRecord.Type keys; a pitcher record never supplies these values.
				case PlayerRecord.B_Game				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Game).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Game).ToString():"0");		
				break;
				case PlayerRecord.B_Bat					:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Bat).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Bat).ToString():"0");		
				break;
				case PlayerRecord.B_SacrificeHit		:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.SacrificeHit).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.SacrificeHit).ToString():"0");	
				break;
				case PlayerRecord.B_Hit1				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Hit1).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Hit1).ToString():"0");			
				break;
				case PlayerRecord.B_Hit2				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Hit2).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Hit2).ToString():"0");			
				break;
				case PlayerRecord.B_Hit3				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Hit3).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Hit3).ToString():"0");			
				break;
				case PlayerRecord.B_Homerun				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Homerun).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Homerun).ToString():"0");		
				break;
				case PlayerRecord.B_RBI					:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.RBI).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.RBI).ToString():"0");		
				break;
				case PlayerRecord.B_Runs				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Runs).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Runs).ToString():"0");		
				break;
				case PlayerRecord.B_StrikeOut			:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.StrikeOut).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.StrikeOut).ToString():"0");		
				break;
				case PlayerRecord.B_Balls				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.Balls).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.Balls).ToString():"0");		
				break;
				case PlayerRecord.B_BallD				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.BallD).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.BallD).ToString():"0");		
				break;
				case PlayerRecord.B_StealTry			:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.StealTry).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.StealTry).ToString():"0");	
				break;
				case PlayerRecord.B_StealSuccess		:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.GetRecord(BatterRecord.Type.StealSuccess).ToString():totalRecord!=null?totalRecord.GetRecord(BatterRecord.Type.StealSuccess).ToString():"0");	
				break;
				// AB and HIT come from properties on the record rather than from GetRecord keys.
				case PlayerRecord.B_AB 					:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.AB.ToString():totalRecord!=null?totalRecord.AB.ToString():"0");				
				break;
				case PlayerRecord.B_HIT 				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.HIT.ToString():totalRecord!=null?totalRecord.HIT.ToString():"0");				
				break;
				// The "0.000" format pads and rounds to three decimals: 0.3 becomes "0.300" and
				// 0.33333 becomes "0.333". The placeholder uses the same shape.
				case PlayerRecord.B_AVG 				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.AVG.ToString("0.000"):totalRecord!=null?totalRecord.AVG.ToString("0.000"):"0.000");				
				break;
				case PlayerRecord.B_OBP 				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.OBP.ToString("0.000"):totalRecord!=null?totalRecord.OBP.ToString("0.000"):"0.000");				
				break;
				case PlayerRecord.B_SLG 				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.SLG.ToString("0.000"):totalRecord!=null?totalRecord.SLG.ToString("0.000"):"0.000");				
				break;
				case PlayerRecord.B_OPS 				:
				UIUtil.SetLabel(label_Value, batterRecord!=null?batterRecord.OPS.ToString("0.000"):totalRecord!=null?totalRecord.OPS.ToString("0.000"):"0.000");				
				break;

				// Pitcher kinds mirror the batter block: a pitcher record first, then a total
				// record through PitcherRecord.Type keys.
				case PlayerRecord.P_Game				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Game).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Game).ToString():"0");		
				break;
				case PlayerRecord.P_Outs				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Outs).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Outs).ToString():"0");			
				break;
				case PlayerRecord.P_Win					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Win).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Win).ToString():"0");			
				break;
				case PlayerRecord.P_Lose				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Lose).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Lose).ToString():"0");			
				break;
				case PlayerRecord.P_Hold				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Hold).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Hold).ToString():"0");			
				break;
				case PlayerRecord.P_Save				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Save).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Save).ToString():"0");			
				break;
				case PlayerRecord.P_OpponentBat			:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString():"0");		
				break;
				case PlayerRecord.P_SacrificeHit		:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString():"0");	
				break;
				case PlayerRecord.P_PHit				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.PHit).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.PHit).ToString():"0");			
				break;
				case PlayerRecord.P_PHomerun			:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.PHomerun).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.PHomerun).ToString():"0");		
				break;
				case PlayerRecord.P_PRuns				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.PRuns).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.PRuns).ToString():"0");		
				break;
				case PlayerRecord.P_PStrikeOut			:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString():"0");		
				break;
				case PlayerRecord.P_Balls				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.Balls).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.Balls).ToString():"0");		
				break;
				case PlayerRecord.P_BallD				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.BallD).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.BallD).ToString():"0");		
				break;
				case PlayerRecord.P_QS					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.QS).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.QS).ToString():"0");			
				break;
				case PlayerRecord.P_CG					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.CG).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.CG).ToString():"0");			
				break;
				case PlayerRecord.P_SHO					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.GetRecord(PitcherRecord.Type.SHO).ToString():totalRecord!=null?totalRecord.GetRecord(PitcherRecord.Type.SHO).ToString():"0");			
				break;
				
				// The inning text is already formatted by the record and is shown as is; the
				// placeholder is "0", not a decimal.
				case PlayerRecord.P_Inning				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.InningString:totalRecord!=null?totalRecord.InningString:"0");	
				break;
				// A total record exposes this value under P_BSD, while a pitcher record names it
				// BSD.
				case PlayerRecord.P_BSD					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.BSD.ToString():totalRecord!=null?totalRecord.P_BSD.ToString():"0");				
				break;
				// ERA and WHIP round to two decimals, so an ERA of 3.456 shows as "3.46".
				case PlayerRecord.P_ERA					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.ERA.ToString("0.00"):totalRecord!=null?totalRecord.ERA.ToString("0.00"):"0.00");				
				break;
				case PlayerRecord.P_OBA					:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.OBA.ToString("0.000"):totalRecord!=null?totalRecord.OBA.ToString("0.000"):"0.000");				
				break;
				case PlayerRecord.P_WHIP				:
				UIUtil.SetLabel(label_Value, pitcherRecord!=null?pitcherRecord.WHIP.ToString("0.00"):totalRecord!=null?totalRecord.WHIP.ToString("0.00"):"0.00");
				break;
				// A kind with no case here shows "0", the same text as a real zero count.
				default:
				UIUtil.SetLabel(label_Value, "0");
				break;
			}
		}
		
		/// <summary>
		/// Through Apply this is reached only when recordType is Real, so the record is non-null
		/// here and is cast to RealRecord. Only the kinds listed have a PlayerBaseRecord key. Some
		/// names differ, for example B_StealSuccess maps to SB and P_PStrikeOut maps to SO. Batter
		/// and pitcher walks use separate keys (Balls and P_Balls).
		/// </summary>
		void ApplyReal(IRecord record)
		{
			switch (enum_Type)
			{
				case PlayerRecord.B_Homerun:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.HOMERUN).ToString() : "0");
				break;
				case PlayerRecord.B_RBI:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.RBI).ToString() : "0");
				break;
				case PlayerRecord.B_StealSuccess:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SB).ToString() : "0");
				break;
				case PlayerRecord.B_AB:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.AB).ToString() : "0");
				break;
				case PlayerRecord.B_HIT:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.HIT).ToString() : "0");
				break;
				case PlayerRecord.B_AVG:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.AVG).ToString("0.000") : "0.000");
				break;
				case PlayerRecord.P_ERA:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.ERA).ToString("0.00") : "0.00");
				break;
				case PlayerRecord.P_Inning:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).InningString : "0");
				break;
				case PlayerRecord.P_Win:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.WIN).ToString() : "0");
				break;
				case PlayerRecord.P_Lose:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.LOSE).ToString() : "0");
				break;
				case PlayerRecord.P_Save:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SAVE).ToString() : "0");
				break;
				case PlayerRecord.P_PStrikeOut:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SO).ToString() : "0");
				break;
				case PlayerRecord.P_Hold:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.HOLD).ToString() : "0");
				break;
				case PlayerRecord.B_Balls:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.Balls).ToString() : "0");
				break;
				case PlayerRecord.P_Balls:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.P_Balls).ToString() : "0");
				break;
				case PlayerRecord.P_WHIP:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.WHIP).ToString("0.00") : "0.00");
				break;
				
				case PlayerRecord.B_Runs:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.Runs).ToString() : "0");
				break;
				case PlayerRecord.B_OBP:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.OBP).ToString("0.000") : "0.000");
				break;
				case PlayerRecord.B_SLG:
				UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SLG).ToString("0.000") : "0.000");
				break;
				// Kinds with no real-record key show "-", which keeps them apart from a real zero.
				default:
				UIUtil.SetLabel(label_Value, "-");
				break;
			}
		}
		
		/// <summary>
		/// Changes only which statistic is read; the labels and the displayed text stay until the
		/// next Apply.
		/// </summary>
		public void SetType(PlayerRecord type)
		{
			this.enum_Type = type;
		}
	}
	
	/// <summary>
	/// Container that drives several RecordUI slots from one record.
	/// </summary>
	[Serializable]
	public class PlayerRecordUI : UIBase
	{
		
		/// <summary>
		/// Order follows the order of discovery or addition; each add grows the array by exactly
		/// one.
		/// </summary>
		public RecordUI[] records;
		
		/// <summary>
		/// Clears the array, then tries every integer value from B_Game up to but not including
		/// B_ALL. Kinds with no matching child are skipped, and the array stays null if none is
		/// found.
		/// </summary>
		public void FindUIs()
		{
			records = null;
			for (PlayerRecord recordType = PlayerRecord.B_Game; recordType < PlayerRecord.B_ALL; recordType++)
			{
				AddUIs(recordType);
			}
		}
		
		/// <summary>
		/// The child's name must equal the enum name, so PlayerRecord.P_ERA needs a child named
		/// "P_ERA". Array.Resize allocates a new array and copies into it on every add.
		/// </summary>
		public void AddUIs(PlayerRecord type)
		{
			GameObject go = GameObjectUtil.FindChildByName(this.gameObject, type.ToString());
			if (go != null)
			{
				if (records == null || records.Length == 0)
				{
					records = new RecordUI[1];
					records[0] = new RecordUI();
				}
				else
				{
					Array.Resize(ref records, records.Length + 1);
					records[records.Length - 1] = new RecordUI();
				}
				
				records[records.Length - 1].SetType(type);
				records[records.Length - 1].FindUIs(go.transform);
			}
		}
		
		/// <summary>
		/// Skipped only when both labels are null, so a slot can hold one null label. Adding the
		/// same type twice creates two slots, and both are refreshed.
		/// </summary>
		public void AddUI(PlayerRecord type, UILabel label_Value, UILabel label_Name)
		{
			if (null == label_Value && null == label_Name)
				return;
			
			if (records == null || records.Length == 0)
			{
				records = new RecordUI[1];
				records[0] = new RecordUI();
			}
			else
			{
				Array.Resize(ref records, records.Length + 1);
				records[records.Length - 1] = new RecordUI();
			}
			
			records[records.Length - 1].SetType(type);
			records[records.Length - 1].label_Value = label_Value;
			records[records.Length - 1].label_Name = label_Name;
		}
		
		/// <summary>
		/// Every slot receives the same record object and picks its own branch and statistic from
		/// it, so one record can fill both batter and pitcher slots.
		/// </summary>
		public void Apply(IRecord record)
		{
			if (records == null || records.Length <= 0)
				return;
			
			for (int index = 0; index < records.Length; index++)
			{
				records[index].Apply(record);
			}
		}
		
		/// <summary>
		/// Null or empty arrays and indexes at or past Length are ignored.
		/// </summary>
		public void SetType(int index, PlayerRecord type)
		{
			if (records == null || records.Length <= 0)
				return;
		
			if (index < records.Length)
			{
				this.records[index].SetType(type);
			}
		}
	}
}
