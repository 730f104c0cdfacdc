using System.Collections.Generic;

namespace Manage
{
	public static partial class Utility
	{
		#region Card
		/// <summary>
		/// 유저가 가진 선수 카드 (고유번호로). 없으면 null.
		/// </summary>
		public static PlayerBase FindPlayerCard(int uniqueID)
		{
			return Singleton<CardManager>.Inst.FindCard(uniqueID);
		}

		/// <summary>
		/// 카드를 인벤토리에서 뺀다 (판매, 강화 재료, 경매 등록).
		/// </summary>
		public static void RemovePlayerCard(PlayerBase card)
		{
			if (card == null)
				return;
			Singleton<CardManager>.Inst.RemoveCard(card.uniqueID);
		}

		/// <summary>
		/// 같은 선수, 같은 강화의 카드들의 시세를 새 가격으로 바꾼다.
		/// </summary>
		public static void RefreshPlayerPrice(int playerID, int enchant, long price)
		{
			foreach (PlayerBase card in Singleton<CardManager>.Inst.GetPlayers())
			{
				if (card.playerID == playerID && card.playerEnchant == enchant)
					card.price = price;
			}
		}
		#endregion

		#region Team / Stadium / Uniform
		/// <summary>
		/// 팀 번호(TeamGroup 열번호)의 팀ID (같은 번호면 더 큰 팀ID). 없으면 0.
		/// </summary>
		public static int GetTeamIDFromTeamNO(int teamNO)
		{
			TeamListData data = TeamListTBL.GetDataFromTeamNO(teamNO);
			return (data != null) ? data.teamID : 0;
		}

		/// <summary>
		/// 팀의 홈 구장번호. 팀이 없으면 0.
		/// </summary>
		public static int GetStadiumIDFromTeamID(int teamID)
		{
			TeamListData data = TeamListTBL.GetData(teamID);
			return (data != null) ? data.teamGround : 0;
		}

		/// <summary>
		/// 팀 그룹이 지명타자를 쓰는지.
		/// </summary>
		public static bool IsWithDHFromTeamID(int teamID)
		{
			TeamListData data = TeamListTBL.GetData(teamID);
			TeamGroupData group = (data != null) ? TeamGroupTBL.GetData(data.teamNo) : null;
			return group != null && group.teamIsWithDH;
		}

		/// <summary>
		/// 유니폼 아이템의 유니폼 스펙ID (아이템 효과값). 유니폼 아이템이 아니면 0 (팀 기본 유니폼).
		/// </summary>
		public static int GetUniformSpecID(int uniformItemID)
		{
			ItemTBLData itemData = (0 < uniformItemID) ? ItemTBL.GetData(uniformItemID) : null;
			if (itemData == null || itemData.effectCategory != ITEM_EFFECT_CATEGORY.Uniform)
				return 0;
			return itemData.itemEffectValue;
		}

		/// <summary>
		/// 경기에서 입을 유니폼: 유니폼 스펙이 있으면 그것, 없으면 팀의 홈/원정 유니폼.
		/// </summary>
		public static int GetGameUniformID(FieldType field, int uniformSpecID, int teamID = 0)
		{
			if (0 < uniformSpecID)
				return uniformSpecID;
			TeamListData data = (0 < teamID) ? TeamListTBL.GetData(teamID) : null;
			return (data != null) ? data.teamUniform[(int)field] : 0;
		}
		#endregion
	}
}
