/// <summary>
/// A step of the login sequence (LoginSceneSeq), run by the login scene's TStateManager.
/// </summary>
public interface ILoginState : IState
{
}
