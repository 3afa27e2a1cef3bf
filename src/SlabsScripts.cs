/*
 * Makes a platform fall. Once a Player-tagged collider enters its trigger, it waits waitTime
 * seconds and then clears isKinematic so that physics drives the Rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlabsScripts : MonoBehaviour {
	public float waitTime;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("Player"))
		{
			StartCoroutine(StartFalling());
		}
	}
	IEnumerator  StartFalling()
	{
		yield return new WaitForSeconds(waitTime);
		GetComponent<Rigidbody>().isKinematic=false;

	}
}
