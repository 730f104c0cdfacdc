/*
 * Claims a collection's reward. The send looks up the player's collection and its card list, then
 * writes the collection UID, a one-byte card count and each card's inventory UID under a protocol
 * lock. The reply releases that lock and, on result 0, marks the returned collection as rewarded
 * and refreshes the collection notice mark.
 */
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>형상 보상 수령</summary>
		public static Result OnSend_R_COLLECTION_REWARD(int collectionUID) 
		{
			CollectionData info = collectionMgr.GetMyCollectionInfo(collectionUID);
			// Both lookups fail before Packet.Lock, so an early return here leaves no lock held
			// and no waiting UI shown.
			if (info == null)
				return new Result(0, 1001);
			
			List<CollectionListItemData> cardInfo = info.GetCardInfo();
			if (cardInfo == null ||cardInfo.Count == 0)
				return new Result(0, 1002);
			
			if (Packet.Lock(PROTOCOL_TYPE.R_COLLECTION_REWARD) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_COLLECTION_REWARD);
			writer.Serialize(collectionUID);
			writer.Serialize((byte)(cardInfo.Count));
			for( var i = 0; i < cardInfo.Count; i++)
				writer.Serialize(cardInfo[i].InvenCardUID);

			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>형상 보상 수령</summary>
		public static Result OnRecv_A_COLLECTION_REWARD(PacketRead reader, ref int collectionUID) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COLLECTION_REWARD);
			WaitingUI.Active(false);

			int result = reader.ReadByte();

			if (result == 0)
			{

				collectionUID = reader.ReadInt32();

				collectionMgr.SettingRewardCollection(collectionUID);
			
				Manage.Utility.CheckNoticeMark_Collection();
			}
			return new Result(result);
		}
	}
}//end of namespace Net
