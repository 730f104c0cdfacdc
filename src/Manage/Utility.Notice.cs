namespace Manage
{
	/// <summary>
	/// The notice marks that the menus show for a mode with something waiting (a collection reward,
	/// a roulette spin); NoticeMarkManager keeps the counts.
	/// </summary>
	public static partial class Utility
	{
		/// <summary>
		/// Collection notice: the number of collections whose reward waits to be taken.
		/// </summary>
		public static void CheckNoticeMark_Collection()
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.Collection, Singleton<CollectionManager>.Inst.GetNeedRewardCount());
		}

		/// <summary>
		/// Roulette notice: the free spins left plus the roulette tickets held.
		/// </summary>
		public static void CheckNoticeMark_Roulette()
		{
			int count = Singleton<RouletteManager>.Inst.freeRouletteCount
				+ GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteGoldItem)
				+ GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteCashItem);
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.Roulette, count);
		}
	}
}
