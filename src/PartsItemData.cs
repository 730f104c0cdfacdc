using System;

/// <summary>
/// 선수 외형 파츠 테이블(PlayerDefinePartsItemTBL)의 한 줄: 부위, 메쉬 이름, 품질별 재질 옵션
/// </summary>
public class PartsItemData
{
    /// <summary>
    /// 품질(그래픽 단계)/커스텀 번호 하나의 재질, 텍스처, 색
    /// </summary>
    public class Option
    {
        public int nMaterialCount;
        public string szMaterial1 = "0";
        public string szMaterial2 = "0";
        public string szTexture1 = "0";
        public string szTexture2 = "0";
        public string szTexture1Path = "0";
        public string szTexture2Path = "0";
        public string szNormal1 = "0";
        public string szNormal2 = "0";
        public string szCube1 = "0";
        public string szCube2 = "0";
        public int nColor1;
        public int nColor2;
    }

    public int nPartsID;
    public string szName = string.Empty;
    public PlayerEquipParts eType;
    public string szMesh = "0";
    public Option[] option = new Option[0];
}
