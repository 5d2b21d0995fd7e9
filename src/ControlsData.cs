/*
 * Static input state that ControlsManager and the Controls buttons write from touch, key and mouse
 * input, along with the stocked bonus type and count.
 */
using UnityEngine;

public static class ControlsData {
	public const bool isDemo=false;
	public const byte TurretBonus=1;
	public const byte MineBonus=2;
	
	public static Touch hit;
	public static Controls LastKey;
	public static bool MoveUp=false;
	public static bool MoveDown=false;
	public static bool MoveLeft=false;
	public static bool MoveRight=false;
	public static bool SwitchWeapon=false;
	public static bool Reload=false;
	public  static bool touched=false;
	public static bool ShootOverrided=false;
	public static Vector3 ShootVector=Vector3.zero;
	public static int AutoAimAccuracy=15;
	public static bool Locked=false;
	public static bool PauseLocked=false;
	
	/// <summary>
	/// 0 means no bonus; otherwise this holds TurretBonus or MineBonus.
	/// </summary>
	public static byte CurBonus=0;
	public static int BonusCount=0;
	/// <summary>
	/// The finger holding LastKey; with LastKey null no finger holds a direction key.
	/// </summary>
	public static int LastTap=0;
}
