/// <summary>
/// Names for the string IDs that the recruit screens ask for by name; each value is the ID of the
/// text in StringTBL (read through Manage.Utility.GetString).
/// </summary>
public class GameStringTable
{
	public enum DataIndex
	{
		MainPR_Title = 940001,
		MainPR_Menu_Auction = 940002,
		MainPR_Menu_Auction_ExpireTitle = 940003,
		MainPR_Menu_Auction_OldPlayerTitle = 940004,
		MainPR_Menu_Span = 940005,
		MainPR_Menu_Span_DescScout01 = 940006,
		MainPR_Menu_Span_DescScout02 = 940007,
		MainPR_Menu_Span_DescScout03 = 940008,
		MainPR_Menu_Span_DescScout04 = 940009,
		MainPR_Menu_Span_DescScout05 = 940010,
		MainPR_Menu_Piece = 940011,
		MainPR_Menu_Piece_Desc01 = 940012,
		MainPR_Menu_Piece_Desc02 = 940013,
		MainPR_Menu_Piece_Desc03 = 940014,
		MainPR_Menu_Piece_DescCard = 940015,
		MainPR_Menu_Piece_DescCard2 = 940016,
		MainPR_Menu_Piece_DescInit = 940017,
		MainPR_Menu_Piece_DescWarning = 940018,
		MainPR_PlayerPiece_Title = 940019,
		MainPR_PlayerPiece_Count_Expand = 940020,
		MainPR_PlayerPiece_Count_Expand_Desc = 940021,
		MainPR_PlayerPiece_Count_Expand_Desc2 = 940022,
		MainPR_PlayerPiece_Count_Expand_Desc3 = 940023,
		MainPR_PlayerPiece_Count_Expand_Desc4 = 940024,
		Auction_Recharter_1 = 940025,
		Shop_CardBonus = 940026,
		Result_00005 = 940027,
		Text_00211 = 940028,
		Text_00411 = 940029,
		Text_00412 = 940030,
	}
}
