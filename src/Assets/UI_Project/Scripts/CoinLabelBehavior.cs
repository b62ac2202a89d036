using UnityEngine;
using MobUI.Manager;

public class CoinLabelBehavior : MonoBehaviour {

	// What star does this behaviour apply to?
	public int star;
	
	void Awake() {
		// Star 2 shows "x" followed by the constant "starReward.2".
		gameObject.GetComponent<UILabel>().text = string.Format ("x{0}", MobUIConstantsManager.Singleton.GetElement<int>("constants", string.Format("starReward.{0}", star)));
	}
}
