using UnityEngine;
using System;

/// <summary>
/// The persistent player (BaseChar): one stat per StatName, money, level and the two weapon slots.
/// </summary>
public class BaseCharacter : MonoBehaviour {
	public int FreeMoney;
	public int Level=1;
	public string WeaponSlot1="";
	public string WeaponSlot2="";
	
	private BaseStat[] stats;
	
	void Awake() {
		stats=new BaseStat[Enum.GetValues(typeof(StatName)).Length];
		for (int i=0; i<stats.Length; i++) {
			stats[i]=new BaseStat();
		}
	}
	
	public BaseStat GetPlayerStat(int index) {
		return stats[index];
	}
	
	public BaseStat GetPlayerStat(string name) {
		return stats[(int)Enum.Parse(typeof(StatName),name)];
	}
	
	public void RemoveMoney(int amount) {
		FreeMoney-=amount;
	}
	
	/// <summary>
	/// Level is 1 plus every level-up bought, counted back from the stats' values.
	/// </summary>
	public void LevelUpdate() {
		Level=1;
		foreach (BaseStat stat in stats) {
			Level+=(stat.BaseValue-1)/stat.AdjusterBaseValue;
		}
	}
}
