/*
 * On entering, shows an OK/Cancel message box with string 910304. OK calls the game interface's
 * OnChangePlayerMeToo and moves the parent popup to the Changing state; any other answer moves it
 * to Waiting. Leaving the state closes the box.
 */
using UnityEngine;
using System;

namespace MatchPlayerChange
{
	[Serializable]
	public class Notifying : ISubUI, IState
	{
		public Notifying(MatchPlayerChangeUI _parents)
		{
			if (_parents != null)
			{
				parents = _parents;
			}
		}

		private MatchPlayerChangeUI parents
		{
			get;
			set;
		}

		private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

		public void Refresh()
		{
			MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(910304), (id) => {
				if (id == MsgID.Ok)
				{
					gameMgr.gameInterface.OnChangePlayerMeToo();
					parents.ChangeState(MatchPlayerChangeUI.PopupState.Changing);
				}
				else
				{
					if (parents != null)
					{
						parents.ChangeState(MatchPlayerChangeUI.PopupState.Waiting);
					}
				}
			});
		}

		//=====================================================================
		// IState
		//=====================================================================

		public void Enter()
		{
			Refresh();
		}

		public void Execute()
		{
		}

		public void Exit()
		{
			MessageBoxUI.Close();
		}
	}
}
