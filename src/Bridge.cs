///This script needs to be attached to your BridgeWall
///This prefab will start as inactive in the hierarchy

using UnityEngine;

/// <summary>
/// Turns a wall into a bridge. Once bridge is true it shows the parts, turns off the wall colliders
/// and disables itself, so the swap runs in one frame only.
/// </summary>
public class Bridge : MonoBehaviour {
	
	public bool bridge; //Can be turned on by the Timber object
	public float distancePlayer; //Distance bar with the player
	public GameObject[] bridgeParts; //The amount of bridge prefabs that will start inactive in Full scale. (They can also be children. But their renderer need to be turn off by code as inactives
	public GameObject[] wall; //THis is the BridgeWall. It is the solid objects that will be open. (You can have multiple wals)
	public Transform playerPos; //Player's object transform

	void Start () {
		playerPos = GameObject.Find ("Player").GetComponent<Transform> ();
	}
	
	void Update () {
		distancePlayer = Vector3.Distance (playerPos.position, transform.position); //Is as simple as a math. We know the player transform, and by having 
		//the script atached to this object transform in the scene. We can do a simple vector distance from Beam and player.
		
		if(!bridge){ //bridge will be false until the Timber object activate it. This will make the distanece variable can be set when it is close to the player.
			// Within 2 units this bridge claims Inventory.targetBridge every frame. If two bridges
			// are both that close, the one updated last holds the claim.
			if(distancePlayer <= 2){ //This checks if the player, I set as true in the inventory, can activate the bridge by arround 2m
				playerPos.gameObject.GetComponent<Inventory>().targetBridge = gameObject; //If the player is close and it picks the Timber object it will mark the bridgebeam as true
			}//To inform the Timber script that has been activated. 
			else{
				// Clears the target only while it still points at this bridge, so walking away
				// from one bridge never removes another bridge's claim.
				if(playerPos.gameObject.GetComponent<Inventory>().targetBridge == this.gameObject){ //This will make sure that bridgeBeam can only be activated from sitance.
					playerPos.gameObject.GetComponent<Inventory>().targetBridge = null;
				}
			}
		}
		
		if(bridge){ //This will be true after activating the beam with the Timber object
			for(int i = 0; i < bridgeParts.Length; i++){
				bridgeParts[i].GetComponent<Renderer>().enabled = true;
			}
			for(int j = 0; j < wall.Length; j++){
				wall[j].GetComponent<Collider>().enabled = false;
			}
			// Disabling this component stops Update, so the loops above run a single time.
			GetComponent<Bridge>().enabled = false;
		}
	}
}
