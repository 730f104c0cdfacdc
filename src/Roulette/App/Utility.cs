/*
 * Maps a roulette ticket type to the number of matching items the user owns and to its icon name.
 * Any type other than GOLD or CASH gets 0 or an empty string.
 */
namespace Roulette.App
{
    using Net;
    using UnityEngine;

    public static class Utility
    {
        public static int GetTicketCount(eType type)
        {
            switch (type)
            {
                case eType.GOLD: return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteGoldItem);
                case eType.CASH: return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteCashItem);
            }
            return 0;
        }

        public static string GetTicketIcon(eType type)
        {
            switch (type)
            {
                case eType.GOLD: return "ROULETTE_ICON_001";
                case eType.CASH: return "ROULETTE_ICON_002";
            }
            return string.Empty;
        }
    }
}
