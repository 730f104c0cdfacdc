/*
 * Holds the equipment viewer's current choice of body part, item ID and home or away field. It
 * starts at face and Home with item ID 0, and each setter only assigns its value, with no checks.
 */
namespace PlayerEquipViewer
{
    /// <summary>
    /// 장비 뷰어에서 고른 것: 파츠 부위, 그 부위의 파츠, 홈/원정 유니폼.
    /// </summary>
    public class SetInfo
    {
        public SetInfo()
        {
            partsType = PlayerEquipParts.face;
            fieldType = FieldType.Home;
        }

        public PlayerEquipParts partsType { get; private set; }
        public int partsItemID { get; private set; }
        public FieldType fieldType { get; private set; }

        public void SetPartsType(PlayerEquipParts type)
        {
            partsType = type;
        }

        public void SetPartsItemID(int itemID)
        {
            partsItemID = itemID;
        }

        public void SetFieldType(FieldType type)
        {
            fieldType = type;
        }
    }
}
