using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The round's statistics (on __LevelStatistic): EarnedMoney, KilledEnemy, BeginTime, ShotsAccurate
/// and ShotsPerformed.
/// </summary>
public class LevelStatistic : MonoBehaviour {
	private Dictionary<string,LevelStats> stats=new Dictionary<string,LevelStats>();
	
	void Awake() {
		GetLevelStat("BeginTime").BaseValue=(int)Time.time;
	}
	
	public LevelStats GetLevelStat(string name) {
		if (!stats.ContainsKey(name)) {
			stats[name]=new LevelStats();
		}
		return stats[name];
	}
	
	public void ResetLevelStats() {
		foreach (LevelStats stat in stats.Values) {
			stat.BaseValue=0;
		}
	}
}
