using UnityEngine;

/// <summary>
/// Hit points. A Mob killed by the player pays its reward; the Player or the Generator dying ends
/// the round.
/// </summary>
public class Health : MonoBehaviour {
	public int maxHealth=100;
	public int CurrentHealth;
	public int reward=10;
	
	void Awake() {
		CurrentHealth=maxHealth;
	}
	
	public void ApplyDamage(int damage, bool isPlayer) {
		// What is already dead takes no more hits, so a kill is paid once.
		if (CurrentHealth<=0) return;
		CurrentHealth-=damage;
		if (CurrentHealth>0) return;
		if (tag=="Mob") {
			GameObject lvlStat=GameObject.Find("__LevelStatistic");
			if (isPlayer && lvlStat) {
				LevelStatistic lvlStats=lvlStat.GetComponent<LevelStatistic>();
				lvlStats.GetLevelStat("KilledEnemy").BaseValue++;
				lvlStats.GetLevelStat("EarnedMoney").BaseValue+=reward;
				GameObject.FindGameObjectWithTag("MoneyText").GetComponent<GUIText>().text="$"+lvlStats.GetLevelStat("EarnedMoney").BaseValue;
			}
		} else if (tag=="Player" || tag=="Generator") {
			Camera.main.GetComponent<MenuAfterGame>().enabled=true;
			if (tag=="Player") return;
		}
		Destroy(gameObject);
	}
}
