using UnityEngine;

/// <summary>
/// Team create scene protocol: the team name check and the team creation; the loads that follow a
/// creation go to the shared handlers.
/// </summary>
public class TeamCreateSceneProtocol : IProtocol
{
    TeamCreateScene scene;

    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    public bool Initialize(IScene obj)
    {
        scene = obj as TeamCreateScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] TeamCreate scene object failed!");
            return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    public void Destroy()
    {
        scene = null;
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_TEAMNAME_CHECK: OnRecv_A_TEAMNAME_CHECK(reader); break;
            case PROTOCOL_TYPE.A_TEAM_CREATE: OnRecv_A_TEAM_CREATE(reader); break;
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    public void OnSend_R_TEAMNAME_CHECK(string teamName)
    {
        Net.GProtocol.OnSend_R_TEAMNAME_CHECK(teamName);
    }

    void OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
    {
        Net.Result r = Net.GProtocol.OnRecv_A_TEAMNAME_CHECK(reader);
        if (null != scene)
            scene.OnNameChecked(r.server);
    }

    public void OnSend_R_TEAM_CREATE(TeamCreateInfo teamInfo)
    {
        // The loads that follow the creation count up to the login again.
        Net.GServer.OnLogin(false);
        Net.GServer.OnLoadDataCount(0);
        Net.GProtocol.OnSend_R_TEAM_CREATE(teamInfo);
    }

    void OnRecv_A_TEAM_CREATE(PacketRead reader)
    {
        Net.Result r = Net.GProtocol.OnRecv_A_TEAM_CREATE(reader);
        if (null != scene)
            scene.OnCreated(r.server);
    }
}
