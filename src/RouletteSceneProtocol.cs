/*
 * Routes server replies while the roulette scene is active: board info and spin results are read
 * by GProtocol, and the scene is told only when the read succeeds, while every other protocol goes
 * to GlobalProtocol. Requests pass straight through to GProtocol.
 */
using UnityEngine;
using Net;

/// <summary>
/// Handles server replies while the roulette is active (its board and the spins); anything it does
/// not know is passed to GlobalProtocol.
/// </summary>
public class RouletteSceneProtocol : SceneProtocol<RouletteScene>
{
	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_ROULETTE_INFO:		OnRecv_A_ROULETTE_INFO(reader); break;
			case PROTOCOL_TYPE.A_ROULETTE_RECV:		OnRecv_A_ROULETTE_RECV(reader); break;
			default:								GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	public void OnSend_R_ROULETTE_INFO()
	{
		GProtocol.OnSend_R_ROULETTE_INFO();
	}

	public void OnSend_R_ROULETTE_RECV(int rouletteIndex, byte type, bool isFree, int ticketUID)
	{
		GProtocol.OnSend_R_ROULETTE_RECV(rouletteIndex, type, isFree, ticketUID);
	}

	void OnRecv_A_ROULETTE_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_ROULETTE_INFO(reader);
		// The scene is null once Destroy has run, so a late reply skips the UI update.
		if (result.isOK && null != scene)
			scene.Adjust_RouletteInfo();
	}

	void OnRecv_A_ROULETTE_RECV(PacketRead reader)
	{
		RouletteResultInfo info = null;
		Result result = GProtocol.OnRecv_A_ROULETTE_RECV(reader, ref info);
		// A failed reply or a missing result only shows message 940311, and the scene is not told.
		if (!result.isOK || info == null)
		{
			MessageUI.Active(940311, 2);
			return;
		}
		if (null != scene)
			scene.Adjust_RouletteResult(info);
	}
}
