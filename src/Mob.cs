using UnityEngine;

/// <summary>
/// A mob: while the Player or the Generator (the nearer) is within range, it turns to it and fires
/// its bullet at its rate of fire.
/// </summary>
public class Mob : Shooter {
	protected override GameObject[] Targets() {
		return new GameObject[] {GameObject.FindGameObjectWithTag("Player"), GameObject.FindGameObjectWithTag("Generator")};
	}
	
	protected override bool IsPlayer { get { return false; } }
}
