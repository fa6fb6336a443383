///This Script goes on the object that you want to have a light or a marker around.
///You should place the light by 0 since Y height can be weird when it is ontop of the player.

///This is mainly used for the prefab called MakePing

using UnityEngine;

/// <summary>
/// Sets this object to the player's position plus the offsets on every frame.
/// </summary>
public class Follow : MonoBehaviour {
	
	public GameObject player;
	
	public float offX;
	public float offY;
	public float offZ;
	
	// Use this for initialization
	void Start(){
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 playerPos = player.transform.position;
		Vector3 playerOffSet = new Vector3(playerPos.x+offX, playerPos.y+offY, playerPos.z+offZ);
		
		transform.position = playerOffSet;
	}
}
