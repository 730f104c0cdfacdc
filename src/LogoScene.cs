using UnityEngine;

/// <summary>
/// The logo shown before the login; GPListener moves on from it once the platform's logo popup
/// has closed.
/// </summary>
public class LogoScene : MonoBehaviour
{
	public void goNextScene()
	{
		AppScene.Load(SceneType.LoginScene);
	}
}
