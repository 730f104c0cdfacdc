/*
 * Loads label style presets keyed by ID, each with a font style, a UILabel effect with color and
 * spacing, and an optional top-to-bottom gradient. LoadData parses 18 columns per row into a
 * LabelOptionData with its effect and gradation parts, storing colors as 0 to 255 integers. The
 * Color properties convert those integers to 0 to 1 floats on each read. GetData returns a preset
 * by ID, or null, with an error log when the ID is unknown.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UILabelEffectData
{
    public int styleID;                 // 이펙트 타입
    public int colorR;                  // 이펙트 색 - Red
    public int colorG;                  // 이펙트 색 - Green
    public int colorB;                  // 이펙트 색 - Blue
    public int colorA;                  // 이펙트 색 - Alpha
    public Vector2 spacing = Vector2.one;  // 간격

    /// <summary>
    /// Casts the stored number to UILabel.Effect without a range check.
    /// </summary>
    public UILabel.Effect style { get { return (UILabel.Effect)styleID; } }
    /// <summary>
    /// Each channel is divided by 255, so 255 gives 1.0 and 128 gives about 0.502. A new Color is
    /// built on every read.
    /// </summary>
    public Color color { get { return new Color(colorR / 255f, colorG / 255f, colorB / 255f, colorA / 255f); } }
}

public class UILabelGradationData
{
    public bool isGradation;            // 그라데이션 여부
    public int topColorR;               // Top 색상 - Red
    public int topColorG;               // Top 색상 - Green
    public int topColorB;               // Top 색상 - Blue
    public int topColorA;               // Top 색상 - Alpha
    public int botColorR;               // Bottom 색상 - Red
    public int botColorG;               // Bottom 색상 - Green
    public int botColorB;               // Bottom 색상 - Blue
    public int botColorA;               // Bottom 색상 - Alpha

    /// <summary>
    /// Built fresh on each read from the 0 to 255 channel values, the same way as the effect color.
    /// </summary>
    public Color topColor { get { return new Color(topColorR / 255f, topColorG / 255f, topColorB / 255f, topColorA / 255f); } }
    public Color botColor { get { return new Color(botColorR / 255f, botColorG / 255f, botColorB / 255f, botColorA / 255f); } }
}

public class LabelOptionData
{
    public int uID;                     // 레이블 종류
    public int fontStyleID;             // 폰트 유형
    public UILabelEffectData effect;    
    public UILabelGradationData gradation;

    public Vector2 spacing;             // 간격

    public LabelOptionData()
    {
        effect = new UILabelEffectData();
        gradation = new UILabelGradationData();
    }
    /// <summary>
    /// Casts to Unity's FontStyle, so the column holds that enum's numeric values.
    /// </summary>
    public FontStyle fontStyle { get { return (FontStyle)fontStyleID; } }
}

public class UILabelOptionTBL : Singleton<UILabelOptionTBL>, ITable
{
    Dictionary<int, LabelOptionData> dicData;

    public UILabelOptionTBL()
    {
        dicData = new Dictionary<int, LabelOptionData>();
    }

    public string ToString()
    {
        return string.Format("UILabelOptionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        // Reads the file named LabelOptionTBL, which differs from this class's name.
        return LoadData("TBL", "LabelOptionTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false) return false;

        string[] row;
        while (reader.ReadLine(out row))
        {
            LabelOptionData data = new LabelOptionData();
            int col = 0;

            data.uID = int.Parse(row[col++]);

            data.fontStyleID = int.Parse(row[col++]);

            // Replaces the effect object built by the LabelOptionData constructor with a fresh one
            // filled from this row. The gradation object is replaced the same way below.
            data.effect = new UILabelEffectData();
            data.effect.styleID = int.Parse(row[col++]);

            data.effect.colorR = int.Parse(row[col++]);
            data.effect.colorG = int.Parse(row[col++]);
            data.effect.colorB = int.Parse(row[col++]);
            data.effect.colorA = int.Parse(row[col++]);

            // Spacing uses the invariant culture, so a cell like 1.5 reads the same on devices
            // whose locale uses a decimal comma.
            float spacingX = float.Parse(row[col++], CultureInfo.InvariantCulture);
            float spacingY = float.Parse(row[col++], CultureInfo.InvariantCulture);
            data.effect.spacing = new Vector2(spacingX, spacingY);

            data.gradation = new UILabelGradationData();
            // Any value above 0 turns the gradient on; 0 or a negative value leaves it off.
            data.gradation.isGradation = (0 < int.Parse(row[col++])) ? true : false;

            data.gradation.topColorR = int.Parse(row[col++]);
            data.gradation.topColorG = int.Parse(row[col++]);
            data.gradation.topColorB = int.Parse(row[col++]);
            data.gradation.topColorA = int.Parse(row[col++]);
            data.gradation.botColorR = int.Parse(row[col++]);
            data.gradation.botColorG = int.Parse(row[col++]);
            data.gradation.botColorB = int.Parse(row[col++]);
            data.gradation.botColorA = int.Parse(row[col++]);
   
            // A repeated uID makes Dictionary.Add throw ArgumentException, which ends the load.
            dicData.Add(data.uID, data);
        }
        reader.Close();

        return true;
    }

    public static LabelOptionData GetData(int nID)
    {
        // An empty table returns null without logging, while a missing ID in a filled table logs
        // an error first.
        if (null == Inst.dicData || 0 >= Inst.dicData.Count)
            return null;

        LabelOptionData data = null;
        if (Inst.dicData.TryGetValue(nID, out data) == false)
            Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Inst.ToString(), nID);

        return data;
    }
}
