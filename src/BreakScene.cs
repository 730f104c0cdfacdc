/*
 * On Start, registers itself with AppScene, hides the waiting indicator and opens the break UI.
 * Back plays a cancel sound and asks to exit the game, and sub-scene moves are accepted without
 * doing anything.
 */
using UnityEngine;

public class BreakScene : MonoBehaviour, IScene
{
	// Start
	void Start()
	{
		// Push
		AppScene.Push(this);

		// WaitingUI OnOff
		WaitingUI.Active(false);

		// BreakSceneUI
		MainUI.ActiveUI<UIBase>(UI.BreakScene, new UIResc("Break/BreakSceneUI"), true, false);			
	}

    // Back
    public bool OnBack()
	{
		// [Sound]
		AppSound.PlayUISound(UIEffectSound.Cancel);

		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}
}
