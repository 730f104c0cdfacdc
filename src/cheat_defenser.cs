/*
 * Holds debug switches for fielding errors, fence catches and a defense play test. It has no
 * methods of its own.
 */
using UnityEngine;
using Match;

public class cheat_defenser : cheatBase
{
	public bool FumbleError;
	public bool MufError;
	public bool ThrowError;
	public bool TunnelError;
	public bool JuggleError;

	public bool DefensePlayTest;
	public DEFENSE_PLAY_TEST_TYPE DefenseTestType;

	public bool FenceCatchTry;
	public bool FeneCatchcFail;
	public bool FenceCatchGiveup;
}
