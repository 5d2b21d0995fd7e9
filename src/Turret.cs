using UnityEngine;

/// <summary>
/// A turret, the generator's or one the player placed: while a Mob is within range, it turns to the
/// nearest one and fires its bullet (a turretbullet) at its rate of fire. Its shots are the player's.
/// </summary>
public class Turret : Shooter {
	protected override GameObject[] Targets() {
		return GameObject.FindGameObjectsWithTag("Mob");
	}
	
	protected override bool IsPlayer { get { return true; } }
}
