/*
 * Equips and unequips items on team cards and requests an equipment mix. Each request locks its
 * PROTOCOL_TYPE entry and shows the waiting UI. Each reply releases both first, then on result 0
 * resolves the card through Manage.Utility.FindPlayerCard and the items through equipMgr. It
 * records the change in a PlayerEquipResultInfo for the caller and updates equipMgr. A failed
 * lookup returns a local error code at once, so the later steps of that reply are skipped.
 */
namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>아이템 장착 </summary>
		public static Result OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID) 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM);
			writer.Serialize(pBaseUID);
			writer.Serialize(eqBaseUID);
			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>아이템 장착 </summary>
		public static Result OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM);
			WaitingUI.Active(false);
			
			int result = reader.ReadByte();
			
			if (result == 0)
			{
				int pBaseUID 	= reader.ReadInt32();
				int eqUID 		= reader.ReadInt32();
				byte slot 		= reader.ReadByte();

				var pBase = Manage.Utility.FindPlayerCard(pBaseUID);
				if (pBase == null) 
					return new Result(0, 1001);
				
				// If either lookup fails, resultInfo stays as the caller passed it and
				// equipMgr.OnEquip is never called.
				var eqItem 		= equipMgr.FindEquip(eqUID);
				if (eqItem == null) 
					return new Result(0, 1002);
				
				resultInfo = new PlayerEquipResultInfo(pBase);
				resultInfo.OnEquip(slot, eqItem);

				equipMgr.OnEquip(eqUID, pBaseUID);
			}
			return new Result(result);
		}

		
		/// <summary>포메이션 카드 장착해제 </summary>
		public static Result OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] eqUIDs) 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM);
			writer.Serialize(pBaseUID);
			writer.Serialize((byte)eqUIDs.Length);
			
			for (int i = 0; i < eqUIDs.Length; i++)
				writer.Serialize(eqUIDs[i] );

			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>포메이션 카드 장착해제</summary>
		public static Result OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM);
			WaitingUI.Active(false);
			
			int result = reader.ReadByte();
			
			if (result == 0)
			{
				// Point and cash come first in this reply and are applied before the card lookup,
				// so they stay applied even when a later lookup fails.
				long uPoint = reader.ReadInt64();
				long uCash = reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(uPoint);
				userBase.Cash_Change(uCash);

				int pBaseUID = reader.ReadInt32();
				
				var pBase = Manage.Utility.FindPlayerCard(pBaseUID);
				if (pBase == null) 
					return new Result(0, 1001);

				resultInfo = new PlayerEquipResultInfo(pBase);
				
				// i holds the item count, read once from the packet, and j counts up to it. An
				// item missing from equipMgr ends the loop with 1003 and leaves the earlier items
				// already unequipped.
				for (byte i = reader.ReadByte(), j=0; j<i; j++)
				{
					
					int eqUID = reader.ReadInt32();
					var eqItem = equipMgr.FindEquip(eqUID);
					if (eqItem == null) 
						return new Result(0, 1003);
					
					resultInfo.UnEquip(eqItem.equipType, eqItem.itemID);

					equipMgr.UnEquip(eqItem);
				}
			}
			return new Result(result);
		}

		/// <summary>장비 중복 조합</summary>
		public static Result OnSend_R_EQUIP_ITEM_MIX(int[] eqUID) 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX);

			// The count is a single byte, so at most 255 UIDs are expected.
			writer.Serialize((byte)eqUID.Length);

			for (int i = 0; i < eqUID.Length; i++)
				writer.Serialize(eqUID[i] );

			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}
	
	}
}//end of namespace Net
