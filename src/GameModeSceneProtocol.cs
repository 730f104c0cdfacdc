/*
 * Routes network messages for the game mode scene. While active it replaces the receive callback,
 * handles only the lobby info answer and forwards every other type to GlobalProtocol.
 */
using UnityEngine;

public class GameModeSceneProtocol : IProtocol
{
    private GameModeScene scene { get; set; }

    #region Network
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    #endregion

    /// <summary>
    /// Fails and registers nothing if the object is not a GameModeScene.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as GameModeScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] game mode scene object failed!");
            return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }

    public void Destroy()
    {
        scene = null;

        // Hands receiving back to the global handler.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_GAMEMODE_LOBBY_INFO: OnRecv_A_GAMEMODE_LOBBY_INFO(reader); break;
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    public void OnSend_R_GAMEMODE_LOBBY_INFO(byte isExistSeasonData)
    {
        Net.GProtocol.OnSend_R_GAMEMODE_LOBBY_INFO(isExistSeasonData);
    }

    void OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader)
    {
        Net.GameModeLobbyInfo info = new Net.GameModeLobbyInfo();
        Net.Result error = Net.GProtocol.OnRecv_A_GAMEMODE_LOBBY_INFO(reader, ref info);

        // A failed result is dropped, so the scene keeps its cards as they were.
        if (error.isOK)
            scene.ApplyLobby(info);
    }
}
