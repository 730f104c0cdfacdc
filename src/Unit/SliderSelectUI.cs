using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A slider over a range of values: Setting places the thumb at value between min and max.
	/// </summary>
	public class SliderSelectUI : UIBase
	{
		[SerializeField] public UISlider slider;
		[SerializeField] public UILabel label_Value;

		public int minValue { get; private set; }
		public int maxValue { get; private set; }
		public int currValue { get; private set; }

		public void Setting(int max, int min, int value)
		{
			maxValue = max;
			minValue = min;
			currValue = Mathf.Clamp(value, Mathf.Min(min, max), Mathf.Max(min, max));

			if (null != slider)
				slider.value = (max != min) ? (float)(currValue - min) / (max - min) : 0f;
			UIUtil.SetLabel(label_Value, currValue.ToString());
		}
	}
}
