using UnityEngine;

public class MultiplierManager : MonoBehaviour {
	
	public static MultiplierManager instance;
	
	/// <summary>
	/// One indicator per multiplier; index 0 is x1.
	/// </summary>
	public GameObject[] multipliers;
	
	void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// Shows the indicator at index and hides the others.
	/// </summary>
	public void Show(int index) {
		for (int i = 0; i < multipliers.Length; i++) {
			multipliers[i].SetActive(i == index);
		}
	}
}
