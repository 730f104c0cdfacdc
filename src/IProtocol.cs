/// <summary>
/// A scene's network handler: Initialize binds it to its scene and takes the receive callback,
/// Destroy hands the callback back to the global handler.
/// </summary>
public interface IProtocol
{
	bool Initialize(IScene obj);
	void Destroy();
}
