using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class AbilityPickupSystem : MonoBehaviour
{
	//System for all the pickup interactables in the game.
	public float textScreenTime = 1.5f;
	public Collider pickupRange;
	public GameObject abilitySphere;
	public Dash dashAbility;		//get a reference to the select ability script.

	public Animator pickupText;		//reference the pickup UI
	public Animator cantPickup;		//reference the already picked up UI
	public Animator fadeOut;

	public bool canPickup;		//a boolean if the current ability has been picked up or not

	void Start()
	{
		canPickup = true;		//start the ability in a state where it hasnt been picked up.
	}

	private void OnTriggerEnter(Collider other) 
	{
		// Only a collider carrying RBMovement can grant the dash, and canPickup stops a second
		// grant while the pickup waits out its destroy delay.
		if(other.GetComponent<RBMovement>() && dashAbility.enabled == false & canPickup)		//if the player has entered the pickup zone
			{
				dashAbility.enabled = true;						//enable the ability script
				canPickup = false;
				pickupText.SetBool("Pickup", true);
				fadeOut.SetBool("Destroy", true);
				StartCoroutine(DestroyTimer());
			}

			// Entering again after the dash is enabled shows the already-picked-up prompt for
			// textScreenTime seconds.
			else if(dashAbility.enabled == true && canPickup == false)
			{
				StartCoroutine(WaitTime());
			}
	}

	//when exitting the pickup zone.
	void OnTriggerExit(Collider other)
	{
		if (dashAbility.enabled == true)
		{
			cantPickup.SetBool("EnterExit", false);
		}
	}

	IEnumerator WaitTime()
	{
			cantPickup.SetBool("EnterExit", true);				//turn on the already picked up UI

			// Real-time waits keep counting even when Time.timeScale is zero.
			yield return new WaitForSecondsRealtime (textScreenTime);

			cantPickup.SetBool("EnterExit", false);				//turn off the already picked up UI
	}	

	IEnumerator DestroyTimer()
	{
		// The delay lets the fade animation play before the pickup object is removed.
		yield return new WaitForSecondsRealtime (textScreenTime);	//give a delay	

		pickupText.SetBool("Pickup", false);
		Destroy(gameObject);			//after the delay destroy the pickup.
	}
}
