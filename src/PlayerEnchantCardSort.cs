/*
 * Sorts a player list in place so that copies sharing a playerID stay together, ranked by the
 * highest overall in their group. SetupList wraps each player in a Card and records the first Card
 * for each playerID. CompareList lifts that Card's order to the group maximum and copies it to
 * every Card of the group. Card.Compare then sorts everything in descending order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerEnchantCardSort {
	/// <summary>
	/// 정렬
	/// </summary>
	/// <param name="lst">List.</param>
	public static List<PlayerBase> Sort( ref List<PlayerBase> lst ) {
		// A null list returns null; an empty list comes back empty.
		if( null == lst ) {
			return null;
		}
		
		var cardLst		= new List<Card>();
		var sortLst		= new Dictionary<int, Card>();
		
		SetupList( ref cardLst, ref sortLst, lst );
		CompareList( ref cardLst, ref sortLst );
		cardLst.Sort		( Card.Compare );
		// The caller's list instance is refilled rather than replaced, so the ref argument and the
		// return value are the same object.
		lst.Clear			();
		foreach( var item in cardLst ) {
			lst.Add			( item.pb );
		}
		return lst;
	}
	
	private static void SetupList( ref List<Card> cardlst, ref Dictionary<int, Card> sortlst, List<PlayerBase> lst ) {
		foreach( var item in lst ) {
			Card card		= new Card();
			card.order		= 0;
			card.pb			= item;
			cardlst.Add		( card );
			// Duplicate IDs are skipped, so the dictionary holds only the first Card seen for each
			// playerID.
			if( true == sortlst.ContainsKey( card.pb.playerID ) ) {
				continue;
			}
			sortlst.Add	( card.pb.playerID, card );
		}
	}
	
	private static void CompareList( ref List<Card> cardlst, ref Dictionary<int, Card> sortlst ) {
		foreach( var item in sortlst ) {
			foreach( var card in cardlst ) {
				if( item.Key == card.pb.playerID ) {
					// Worked example: A(ID 7, overall 80), B(ID 3, overall 90), C(ID 7, overall
					// 85). The ID 7 entry ends at 85 and ID 3 at 90. The order starts at 0, so a
					// group whose overalls are all negative keeps 0.
					item.Value.order	= ( item.Value.order < card.pb.overall ) ? card.pb.overall : item.Value.order;
				}
			}
		}
		foreach( var item in sortlst ) {
			foreach( var card in cardlst ) {
				if( item.Key == card.pb.playerID ) {
					// Each Card takes its group's maximum. Continuing the example, the orders
					// become A 85, B 90, C 85, and the sort gives B, C, A.
					card.order			= item.Value.order;
				}
			}
		}
	}
	
	public class Card {
		public int order;
		public PlayerBase pb;
		
		/// <summary>
		/// Sorts descending by order, then playerID, overall, playerEnchant and playerEnchantPoint.
		/// It returns 0 only when all five are equal.
		/// </summary>
		public static int Compare( Card left, Card right ) {
			if( left.order == right.order ) {
				if( left.pb.playerID == right.pb.playerID ) {
					if( left.pb.overall == right.pb.overall ) {
						if( left.pb.playerEnchant == right.pb.playerEnchant ) {
							if( left.pb.playerEnchantPoint == right.pb.playerEnchantPoint ) {
								return	0;
							} else if( left.pb.playerEnchantPoint > right.pb.playerEnchantPoint ) {
								return -1;
							} else {
								return	1;
							}
						} else if( left.pb.playerEnchant > right.pb.playerEnchant ) {
							return -1;
						} else {
							return	1;
						}
					} else if( left.pb.overall > right.pb.overall ) {
						return -1;
					} else {
						return	1;
					}
				} else if( left.pb.playerID > right.pb.playerID ) {
					return -1;
				} else {
					return	1;
				}
			}	else if( left.order > right.order ) {
				return -1;
			} else {
				return 1;
			}
		}
	}
}
