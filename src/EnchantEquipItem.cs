/*
 * Colours an equipment icon by grade. One overload swaps the icon sprite and tints a single frame.
 * The other tints two frames and writes a grade letter in place of a sprite. Both reach through
 * the same gradeDisplay object, so it needs a UISprite for the first overload and a UILabel for
 * the second.
 */
using UnityEngine;

public class EnchantEquipItem : MonoBehaviour
{
	[SerializeField]
	private GameObject	gradeDisplay;
	[SerializeField]
	private UISprite	gradeColor;
	[SerializeField]
	private UISprite	gradeColor2;



	/// <summary>
	/// Grades 1 to 5 each pick a fixed colour. Byte channels are divided by 255 into Unity's 0–1
	/// range, so 134 becomes about 0.525. Any other grade, including 0, negatives or 6, falls to
	/// black. Only gradeColor is set here.
	/// </summary>
	public void SettingEquipIcon( string spName , int grade )
	{
		UIUtil.SetSprite(gradeDisplay.GetComponent<UISprite>() , spName );

		switch(grade)
		{
		case 1:gradeColor.color = new Color(134 / 255.0f,  81 / 255.0f , 69 / 255.0f);break;
		case 2:gradeColor.color = new Color(194 / 255.0f, 194 / 255.0f , 194 / 255.0f);break;
		case 3:gradeColor.color = new Color(217 / 255.0f, 194 / 255.0f , 63 / 255.0f);break;
		case 4:gradeColor.color = new Color(16 / 255.0f, 161 / 255.0f , 224 / 255.0f);break;
		case 5:gradeColor.color = new Color(1,140/255.0f,131/255.0f);break;
		default : gradeColor.color = Color.black;break;
		}


	}
	
	public void SettingEquipIcon(int grade )
	{
		switch(grade)
		{
		case 1:
			gradeColor.color = new Color(134 / 255.0f,  81 / 255.0f , 69 / 255.0f);
			gradeColor2.color = new Color(103 / 255.0f , 53 / 255.0f , 42 / 255.0f);
			break;
		case 2:
			gradeColor.color = new Color(194 / 255.0f, 194 / 255.0f , 194 / 255.0f);
			gradeColor2.color = new Color(125 / 255.0f, 125 / 255.0f , 125 / 255.0f);
			break;
		case 3:
			gradeColor.color = new Color(217 / 255.0f, 194 / 255.0f , 63 / 255.0f);
			gradeColor2.color = new Color(176 / 255.0f, 129 / 255.0f , 0 / 255.0f);
			break;
		case 4:
			gradeColor.color = new Color(16 / 255.0f, 161 / 255.0f , 224 / 255.0f);
			gradeColor2.color = new Color(11 / 255.0f, 108 / 255.0f , 194 / 255.0f);
			break;
		case 5:
			gradeColor.color = new Color(1,140/255.0f,131/255.0f);
			gradeColor2.color = new Color(154 / 255.0f, 0 / 255.0f , 0 / 255.0f);
			break;
		default:
			gradeColor.color = Color.black;
			gradeColor2.color = Color.black;
			break;
		}

		// Letters climb with grade: 1 gives C and 5 gives SS. Every value outside 1 to 5 shows
		// SSS, while its colours above are black.
		switch(grade)
		{
		case 1:UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>() , "C");break;
		case 2:UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>() , "B");break;
		case 3:UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>() , "A");break;
		case 4:UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>() , "S");break;
		case 5:UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>() , "SS");break;
		default:UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>() , "SSS");break;
		}


	}
}
