using UnityEngine;

namespace Club
{
	/// <summary>
	/// 클럽 버프가 걸리는 선수 강화: 버프 확인과 강화 보호 비용.
	/// </summary>
	public static partial class Utility
	{
		static ClubUnit userClub { get { return Singleton<ClubManager>.Inst.userClub; } }

		/// <summary>
		/// 가입한 클럽에 이 종류의 버프가 장착되어 있는지.
		/// </summary>
		public static bool IsUseBuff(ClubBuffType type)
		{
			return (null != userClub) ? userClub.IsUseBuff(type) : false;
		}

		public static ClubBuffData GetBuffSlotByType(ClubBuffType type)
		{
			return (null != userClub) ? userClub.GetBuffSlotByType(type) : null;
		}

		/// <summary>
		/// 버프 효과 글: 값 (퍼센트 효과면 %).
		/// </summary>
		public static string GetStringBuffEff(ClubBuffData data)
		{
			if (null == data)
				return string.Empty;
			return (1 == data.buffEffType) ? string.Format("+{0}", data.buffValue) : string.Format("+{0}%", data.buffValue);
		}

		/// <summary>
		/// 강화 보호 비용 (캐시): 카드 값에 따른 보호 비용에서 강화 안전 버프만큼 깎는다.
		/// </summary>
		public static int Calcurate_EnchantCost(PlayerBase player)
		{
			if (null == player)
				return 0;

			int cost = ManageEnchantProtectTBL.GetCashCost(player.cardKind, player.price);
			if (IsUseBuff(ClubBuffType.Enchant_Satfy))
			{
				ClubBuffData data = GetBuffSlotByType(ClubBuffType.Enchant_Satfy);
				if (null != data)
					cost = Mathf.Max(0, cost - cost * data.buffValue / 100);
			}
			return cost;
		}
	}
}
