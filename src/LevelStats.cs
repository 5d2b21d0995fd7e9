/// <summary>
/// One statistic of the round in progress.
/// </summary>
public class LevelStats {
	public int BaseValue;
}
