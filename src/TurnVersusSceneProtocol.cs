using UnityEngine;

/// <summary>
/// While the turn-versus scene is alive it owns the network receive callback and passes unhandled
/// packets to GlobalProtocol.
/// </summary>
public class TurnVersusSceneProtocol : IProtocol
{
    private TurnVersusScene scene { get; set; }

    #region Network
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    #endregion

    public bool Initialize(IScene obj)
    {
        scene = obj as TurnVersusScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] turn versus scene object failed!");
            return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }

    public void Destroy()
    {
        scene = null;

        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    public void OnSend_R_TURNVERSUS_USER_INFO()
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_USER_INFO();
    }

    public void OnSend_R_TURNVERSUS_MATCH_PLAY(bool isMatching, uint matchIDx)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY((byte)(isMatching ? 1 : 0), (byte)Singleton<TurnVersusManager>.Inst.playRoster, matchIDx);
    }
}
