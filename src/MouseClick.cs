///This script goes on the MouseCursor. Make sure it is inside the player. Because he the one who holds the cursor. Please only have one of in the scene, you won't need more.
///"Please make sure that you have the prefab. This is the thing you ping when you use it. Default is the LargePlayerPing"

using UnityEngine;

/// <summary>
/// A mouse click places a large player ping. It costs one from slot 2, and only when slots 7 and 2
/// are both above zero.
/// </summary>
public class MouseClick : MonoBehaviour {
	
	public LayerMask layer; //This is the layer you can mark. (And the layer specific. In case you want to add a layer for things to not ping off of like water)
	private Ray ray; //Ray needed
	private RaycastHit hit; //Ray needed (Hit)
	public Vector3 target; //The place it gets put
	public GameObject prefab; //Prefab needed
	private bool aimed; //If the last press hit the layer you can mark
	public Inventory inv; //Here the script check how much light he has left to know when the player can use his ability.
	
	void Start () {
		prefab = Resources.Load("Prefab/Large/Trigger_Large_PlayerPing") as GameObject; //Loads the object the player is going to use
		inv = GameObject.Find("Player").GetComponent<Inventory>(); //Make it so the script gets the player gameobject and sets it as the inv variable while also looking for the inventory script
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){ //Easy button check goes on first
			ray = Camera.main.ScreenPointToRay(Input.mousePosition); //This makes a ray appear when the mouse position in on the screen
			
			aimed = Physics.Raycast(ray, out hit, Mathf.Infinity, layer);
			if (aimed){ //Layer checks for only stuff you can presh the mouse on
				// The ping goes where the click hit, not to the hit object's pivot.
				target = hit.point; //Sets the target the vector of the clicks
			}
		}
		
		// The ping is placed on release, only when the last press hit something you can mark.
		if(Input.GetMouseButtonUp(0) && aimed && inv.inv[7].Amount > 0 && inv.inv[2].Amount > 0){ //If mouse is released it checks if the player light is over 0 and the player has enough light in his pocket
			Instantiate(prefab,target, Quaternion.identity); //If he does the player script that makes you lose one light everytime you instantiate something called by the inv. variable you player use will go down.
			inv.inv[2].Amount -= 1; //Goes down. 
		}
	}
}
