/*
 * Declares a UIBase subclass with no members of its own.
 */
using UnityEngine;

public class MatchChangePlayerViewUI : UIBase
{
}
