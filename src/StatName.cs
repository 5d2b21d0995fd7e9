/// <summary>
/// The player's stats, in the order the Stats page lists them.
/// </summary>
public enum StatName {BonusSpeed, ReloadSpeedBonus, ShootAccuracy}
