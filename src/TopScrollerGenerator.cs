using UnityEngine;

/// <summary>
/// The ship's energy, recharging over time up to its maximum.
/// </summary>
public class TopScrollerGenerator : MonoBehaviour {
	public float maximumEnergy = 100;
	public float rechargeRate = 20;

	float currentEnergy;

	void Update() {
		currentEnergy = Mathf.Min(currentEnergy + rechargeRate * Time.deltaTime, maximumEnergy);
	}

	public float GetEnergyFactor() {
		return currentEnergy / maximumEnergy;
	}
}
