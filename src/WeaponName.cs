/// <summary>
/// The weapons, in the order of MenuMain's _weaponInfo rows; the names are also their resource names.
/// </summary>
public enum WeaponName {MP5, HRifle, UMP, SawedOff, M4A1, HS, AUG, Pompa, AK47, G3, AutoShotgun, VSS, RPK, M79, SVD, SPAS12, M60, GrenadeLauncher, M249, BrowningM2}
