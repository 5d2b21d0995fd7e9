/*
 * A touch button that, when ControlsManager calls Press, raises the matching input flags in the
 * shared ControlsData state. Direction buttons also record the pressing finger and themselves as
 * LastKey, so the manager can keep pressing them. The bonus button spends one stocked bonus by
 * spawning a turret or mine in front of the player, then updates the bonus HUD.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
	public enum Button {KeyUp, KeyDown, KeyLeft, KeyRight, KeyLeftUp, KeyLeftDown, KeyRightUp, KeyRightDown, Reload, Recharge, SwitchWeapon, UseBonus}
	public Button button;
	
	private GameObject player;
	private GUITexture bonusPic;
	private GUIText bonusText;
	
	/// <summary>
	/// Only the bonus button caches the bonus icon and its "Text" child, which Press needs in order
	/// to hide or relabel them.
	/// </summary>
	void Start() {
		if (button==Button.UseBonus) {
			GameObject bonusObject=GameObject.FindGameObjectWithTag("BonusButton");
			bonusPic=bonusObject.GetComponent<GUITexture>();
			bonusText=bonusObject.transform.Find("Text").GetComponent<GUIText>();
		}
	}
	
	void Update() {
		if (button==Button.UseBonus) {
			// The player is looked up every frame until one exists, because Press needs its
			// position to spawn the bonus.
			if (!player) {
				player=GameObject.FindGameObjectWithTag("Player");
			}
		}
	}
	
	public void Press (int id) {
		switch (button) {
			case Button.KeyUp:
				ControlsData.MoveUp=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyDown:
				ControlsData.MoveDown=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyRight:
				ControlsData.MoveRight=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyLeft:
				ControlsData.MoveLeft=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyLeftUp:
				ControlsData.MoveUp=true;
				ControlsData.MoveLeft=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyLeftDown:
				ControlsData.MoveDown=true;
				ControlsData.MoveLeft=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyRightUp:
				ControlsData.MoveRight=true;
				ControlsData.MoveUp=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.KeyRightDown:
				ControlsData.MoveRight=true;
				ControlsData.MoveDown=true;
				ControlsData.LastTap=id;
				ControlsData.LastKey=this;
				break;
			case Button.Reload:
			case Button.Recharge:
				ControlsData.Reload=true;
				break;
			case Button.SwitchWeapon:
				ControlsData.SwitchWeapon=true;
				break;
			case Button.UseBonus:
				ControlsData.BonusCount--;
				if (ControlsData.CurBonus==ControlsData.TurretBonus) {
					// The item spawns one unit ahead of the player along its facing. CurBonus
					// holds 1 for a turret, 2 for a mine and 0 for none.
					Instantiate(Resources.Load("Items/MobileTurret"),player.transform.position+player.transform.forward,Quaternion.identity);
				}
				if (ControlsData.CurBonus==ControlsData.MineBonus) {
					Instantiate(Resources.Load("Items/Mine"),player.transform.position+player.transform.forward,Quaternion.identity);
				}
				// When the count falls below 1, the bonus is cleared and its HUD hidden. For
				// example, a count of 1 becomes 0 and hides the icon, while a count of 3 becomes 2
				// and shows "X2".
				if (ControlsData.BonusCount<1) {
					ControlsData.CurBonus=0;
					ControlsData.BonusCount=0;
					bonusPic.enabled=false;
					bonusText.enabled=false;
				} else {
					bonusText.text="X"+ControlsData.BonusCount;
				}
				break;
		}
	}
}
