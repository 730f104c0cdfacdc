/// <summary>
/// The sub scenes of a scene (SceneRoot.sceneMgr): Update runs the current one, OnBack passes it
/// the back key, Destroy exits it when the scene goes.
/// </summary>
public interface ISubSceneManager
{
	void Update();
	bool OnBack();
	void Destroy();
}
