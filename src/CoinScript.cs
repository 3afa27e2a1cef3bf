/*
 * Pays its amount to GameManager at its position when the Player car enters, then switches itself
 * off.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	public int amount;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("Player"))
		{
			GameManager.instance.AddCoins(amount, transform.position);
			gameObject.SetActive(false);
		}
	}
}
