/*
 * Declares a class whose only member is an empty constructor.
 */
using UnityEngine;

public class PlayerObject {
	public PlayerObject() {
		
	}
}
