/*
 * Tracks whether a boat-tagged collider overlaps this trigger; tags are lowercased first, so
 * "EnemyBoat" and "enemyboat" both count.
 */
using UnityEngine;

public class BoatRadiusScript : MonoBehaviour {
    public bool collided = false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider other) {
        if (other.transform.tag.ToLower() == "enemyboat" ||
            other.transform.tag.ToLower() == "friendlyboat") {
            collided = true;
        }
    }

    /// <summary>
    /// Any matching exit clears the flag, and a boat still inside sets it again on its next
    /// OnTriggerStay.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if (other.transform.tag.ToLower() == "enemyboat" ||
            other.transform.tag.ToLower() == "friendlyboat") {
            collided = false;
        }
    }
}
