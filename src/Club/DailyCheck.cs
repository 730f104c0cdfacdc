/*
 * Holds one daily check-in entry for a club. SetReward, also reached through Apply, fills the
 * experience and reward item IDs and counts from the daily gift table for the stored month and
 * day. The data properties resolve those IDs through the item table only when the ID is above 0.
 */
using UnityEngine;

namespace Club
{
	public class DailyCheck
	{
		public byte		month;
		public byte		day;
		public int		expUID;
		public int		expCount;
		public int		rewardUID;
		public int		rewardCount;
		public int  	clearMemCount;										// 보상 지급을 처리할 대상 클럽원
		public bool		isCheck;
		
		public ItemTBLData	rewardData
		{
			// A UID of 0 or below yields null without a table lookup, which makes isVaildReward
			// false.
			get { return ( 0 < rewardUID ) ? ItemTBL.GetData( rewardUID ) : null;	}
		}
		
		public ItemTBLData	expData
		{
			get { return ( 0 < expUID ) ? ItemTBL.GetData( expUID ) : null;			}
		}

		public bool			isVaildReward
		{
			get { return ( null == rewardData ) ? false : true;						}
		}

		public bool			isVaildExp
		{
			get { return ( null == expData ) ? false : true;						}
		} 
		
		public bool Apply()
		{
			return SetReward();
		}
		
		public void Clear()
		{
			month			= (byte)0;
			day				= (byte)0;
			expCount		= 0;
			rewardUID		= 0;
			rewardCount		= 0;
			isCheck			= false;
		}
		
		public bool SetReward()
		{
			// The entry is refused only when both month and day are below 1; a month or day on its
			// own is passed to the table.
			if( month < 1 && day < 1 )
			{
				return false;
			}

			ClubDailyGiftData data = ClubDailyGiftTBL.GetReward( month, day );
			
            // Without a table row, the previous reward values are left untouched and false is
            // returned.
            if (data == null)
            {
                return false;
            }
            
			this.expUID			= data.expUID;
			this.expCount		= data.expCount;
			
			this.rewardUID		= data.rewardItem;
			this.rewardCount	= data.rewardItemCount;
			
			return true;
		}
	}
}
