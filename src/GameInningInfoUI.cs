/*
 * Lights the ball, strike and out indicator toggles from three counts, one toggle array for each
 * count.
 */
using UnityEngine;

public class GameInningInfoUI : UIBase {
	[SerializeField] UIToggle[] toggle_Balls;
	[SerializeField] UIToggle[] toggle_Strikes;
	[SerializeField] UIToggle[] toggle_Outs;
	
	public void Apply(int bCount, int sCount, int oCount) {
		ApplyCount(ref toggle_Balls, bCount);
		ApplyCount(ref toggle_Strikes, sCount);
		ApplyCount(ref toggle_Outs, oCount);
	}
	
	/// <summary>
	/// Toggle i is on when i &lt; count, so a count of 2 on three toggles lights the first two; a
	/// null array or entry is skipped.
	/// </summary>
	private void ApplyCount(ref UIToggle[] toggles, int count) {
		if(toggles != null) {
			for(int i = 0; i < toggles.Length; i++) {
				if(toggles[i] != null) {
					toggles[i].Set(i < count, true);
				}
			}
		}
	}
}
