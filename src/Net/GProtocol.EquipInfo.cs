using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// 장비 초월(강화) 재료로 쓰는 아이템 : 인벤 고유번호.
        /// </summary>
        public class TranscendItemInfo
        {
            public int uID;
        }

        /// <summary>
        /// 장비 경험치 올리기 응답 : 재료로 사라진 장비의 아이템 ID, 얻은 경험치, 결과 장비.
        /// </summary>
        public class EquipExpUpResultInfo
        {
            public List<int> delItemIDs = new List<int>();
            public int rewardExp;
            public EquipBase eqBase { get; private set; }

            public bool isValid { get { return eqBase != null; } }

            public void AddDelItemID(int itemID)
            {
                delItemIDs.Add(itemID);
            }

            public void SetEquipBase(EquipBase eqBase)
            {
                this.eqBase = eqBase;
            }
        }

        /// <summary>
        /// 장비 초월(강화) 응답 : 성공 여부(enchantResult 1), 강화 전/후 아이템 ID, 사용한 재료.
        /// </summary>
        public class EquipTranscendResultInfo
        {
            public byte enchantResult;
            public int orgItemID;
            public Dictionary<int, int> delItems = new Dictionary<int, int>();
            public EquipBase eqBase { get; private set; }

            public bool isSuccess { get { return enchantResult == 1; } }
            public int resultItemID { get { return eqBase != null ? eqBase.itemID : orgItemID; } }

            public void AddDelItemID(int itemUID, int count)
            {
                delItems[itemUID] = count;
            }

            public void SetEquipBase(EquipBase eqBase)
            {
                this.eqBase = eqBase;
            }
        }
    }
}
