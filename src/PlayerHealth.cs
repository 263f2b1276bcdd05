/*
 * Holds player health, starting at 100. TakeDamage subtracts with no lower limit.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public int currentHealth = 100;

	public void TakeDamage (int amount) {
		currentHealth -= amount;
	}
}
