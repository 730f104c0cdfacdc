/*
 * Provides a team picker UI. SetDefaultTeam is virtual and here only logs the team number, and
 * HideBottom hides Bottom when one is assigned.
 */
using Manage;
using System;

using UnityEngine;

public class TeamSelectUI : UIBase
{
    //----- Field -----
    public Action<int>      TeamSelectAction;

    [SerializeField]
    GameObject              Bottom;
    //----- Property ----

    //----- Method ------
    public virtual void SetDefaultTeam(int teamNo)
    {
        Debug.LogFormat("[UI] Team Select UI. default team : {0}", teamNo);
    }

    public void HideBottom()
	{
        if (null != Bottom)
        {
            Bottom.SetActive(false);
        }
	}
}
