/// <summary>
/// One of the player's stats: its value, the price of the next level-up and what a level-up adds.
/// </summary>
public class BaseStat {
	public int BaseValue=1;
	public int CostLevelUp=100;
	public int AdjusterBaseValue=1;
	
	/// <summary>
	/// Adds one level-up to the value; each one costs half as much again as the last.
	/// </summary>
	public void StatLevelUp() {
		BaseValue+=AdjusterBaseValue;
		CostLevelUp+=CostLevelUp/2;
	}
}
