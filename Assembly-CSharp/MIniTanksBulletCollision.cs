/*
 * Takes 7 from the linked player's health each time a collision with a Player-tagged object
 * begins.
 */
using UnityEngine;
using System;

[Serializable]
public class MIniTanksBulletCollision : MonoBehaviour
{
	public PlayerProperties playerObject;

	public void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			this.playerObject.playerHealth = this.playerObject.playerHealth - 7;
		}
	}
}
