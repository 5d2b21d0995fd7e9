using UnityEngine;

/// <summary>
/// Sends the mobs in waves (on __GameMaster): when none is left the next wave comes, as many mobs
/// as its number.
/// </summary>
public class SpawnController : MonoBehaviour {
	public GameObject mob;
	public Transform[] spawnPoints;
	public int CurWave;
	
	void Update() {
		if (GameObject.FindGameObjectsWithTag("Mob").Length>0) return;
		CurWave++;
		for (int i=0; i<CurWave; i++) {
			Transform point=spawnPoints[i%spawnPoints.Length];
			Instantiate(mob,point.position,point.rotation);
		}
	}
	
	public void ResetLevel() {
		foreach (GameObject oldMob in GameObject.FindGameObjectsWithTag("Mob")) {
			Destroy(oldMob);
		}
		CurWave=0;
	}
}
