/*
 * Packets that arrive while the turn-versus scene is alive are routed here: user info refreshes
 * the lobby if it is showing, a match play answer starts the match countdown, and a match info
 * answer opens that match's records. Push and reward answers are handed straight to GProtocol. The
 * two send methods wrap GProtocol requests, and the sub-scenes call them through sceneProtocol.
 */
using UnityEngine;

/// <summary>
/// While the turn-versus scene is alive it owns the network receive callback and passes unhandled
/// packets to GlobalProtocol.
/// </summary>
public class TurnVersusSceneProtocol : SceneProtocol<TurnVersusScene>
{
    public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO:  OnRecv_A_TURNVERSUS_USER_INFO(reader); break;
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY: OnRecv_A_TURNVERSUS_MATCH_PLAY(reader); break;
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO: OnRecv_A_TURNVERSUS_MATCH_INFO(reader); break;
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PUSH: Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PUSH(reader); break;
            case PROTOCOL_TYPE.E_TURNVERSUS_REWARD:     Net.GProtocol.OnRecv_E_TURNVERSUS_REWARD(reader); break;
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    void OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_TURNVERSUS_USER_INFO(reader);
        // The `as` cast gives null while another sub-scene is current, so only the lobby is
        // refreshed; the packet is read by the line above in every case.
        TurnVersusMain main = (null != scene && null != scene.sceneMgr) ? scene.sceneMgr.current as TurnVersusMain : null;
        if (null != main)
            main.Refresh();
    }

    /// <summary>
    /// The play data of the match is in the manager's match data: the match start counts down
    /// into the game.
    /// </summary>
    void OnRecv_A_TURNVERSUS_MATCH_PLAY(PacketRead reader)
    {
        uint matchIDx = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAY(reader, ref matchIDx);
        // On failure a message shows and the scene stays on its current sub-scene, so no countdown
        // starts without play data.
        if (!result.isOK)
        {
            MessageUI.Active(915041, 1.5f);
            return;
        }
        if (null != scene)
            scene.StateChange(TurnVersusSubScene.Type.MatchStart);
    }

    /// <summary>
    /// A match's records: the user's team first, whichever side the user played.
    /// </summary>
    void OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader)
    {
        uint matchIDx = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INFO(reader, ref matchIDx);
        // No box opens when the answer failed, the manager has no such match, or the match has no
        // result.
        TurnVersus.MatchInfoEx info = result.isOK ? Singleton<TurnVersusManager>.Inst.GetMatchInfoEx(matchIDx) : null;
        if (null == info || null == info.matchResult)
            return;

        // When the away team's info is missing, the home side is taken as the user's. For example,
        // if the user played away, the away record goes first and the home record second.
        bool isAwayMine = null != info.awayTeamInfo && info.awayTeamInfo.isUserTeam;
        if (isAwayMine)
            TurnVersusHistoryBoxUI.Open(info.matchResult.awayTeamRecord, info.matchResult.homeTeamRecord, info.matchResult, info.awayTeamInfo, info.homeTeamInfo, true);
        else
            TurnVersusHistoryBoxUI.Open(info.matchResult.homeTeamRecord, info.matchResult.awayTeamRecord, info.matchResult, info.awayTeamInfo, info.homeTeamInfo, true);
    }

    public void OnSend_R_TURNVERSUS_USER_INFO()
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_USER_INFO();
    }

    public void OnSend_R_TURNVERSUS_MATCH_PLAY(bool isMatching, uint matchIDx)
    {
        // isMatching true sends 1 with matchIDx 0 to find a new match; false sends 0 with the
        // match to play. Either way the roster comes from the manager's playRoster, cast to a
        // byte.
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY((byte)(isMatching ? 1 : 0), (byte)Singleton<TurnVersusManager>.Inst.playRoster, matchIDx);
    }
}
