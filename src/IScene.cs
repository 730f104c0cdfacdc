/// <summary>
/// A scene's root script. AppScene.Push registers it as the current scene; the back key ends in
/// OnBack, and AppScene.Change/Back move it between its sub scenes through OnMove.
/// </summary>
public interface IScene
{
	bool OnBack();
	bool OnMove(int subScene);
}
