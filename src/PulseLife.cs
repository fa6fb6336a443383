///This script goes on the Prefab called Pulse. This is the object that the arrows, small, medium, and large uses.

using UnityEngine;

/// <summary>
/// Fades the pulse's child material every frame and destroys the pulse shortly before the fade
/// would finish.
/// </summary>
public class PulseLife : MonoBehaviour {
	
	public Material mat; //Set a new material
	public Color color; //The starting color of the material
	public Color newColor; //Set a new color
	public float smZ; //Getting the smallsize
	public float mZ; //Getting the mediumsize
	public float lZ; //Getting the largesize
	public float duration; //The amount of fading it will have
	public bool small; //Checking if small
	public bool medium; //Checking if medium
	public bool large; //Checking if large
	
	void Start () {
		
		smZ = 0.65f; //setting amount of fade from angles
		mZ = 0.95f; //Setting amount of fade from angles
		lZ = 1.05f; //Setting amount of fade from angles
		
		// duration is both the fade per second and the base of the lifetime. If no size flag is
		// set it stays 0.
		if(small){ //Setting the fade
			duration = smZ;
		}
		
		if(medium){
			duration = mZ;
		}
		
		if(large){
			duration = lZ;
		}
		
		// Reading .material gives this renderer its own copy of the material, so fading one pulse
		// leaves the others unchanged.
		mat = GetComponentInChildren<Renderer>().material; //Gets the renderer one of the children of the sphere which is the torus (This actually stretch out): Material is changed variable in the inspector. I made mine look like leaves.
		color = GetComponentInChildren<Renderer>().material.color; //Gets the color. This is for later.
		
		// For example, large lives 0.8 s, and at 1.05 per second its alpha drops from 1 to about
		// 0.16 by then.
		Invoke("Delete",duration-0.25f); //Starts destroy early so the player doesn't notice when it deletes
	}
	
	void Update () {
		
		newColor = mat.color; //Material.color
		
		// All four channels drop at the same rate, so the pulse darkens as it turns transparent.
		newColor.a -= Time.deltaTime * duration; //alpha = alpha - 1f per second. Default is 1 which creats the fade out. Alphoa is transparency amount. Highest is 1. Lowest is 0.
		newColor.r -= Time.deltaTime * duration; //This also wors with RGB In case you update your pulse. I setup the yellow and the Red will fade out the same way. Red has it's max at 1. But so does Yellow.
		newColor.b -= Time.deltaTime * duration; //Blue needs a bit higher so it doesn't get through first when the others are getting hiddened
		newColor.g -= Time.deltaTime * duration; //And actually red bellow 100 (255 is 100. 0 is 0) is orange. Under 50 is dark orange. Above is red. Below 100 blue is purle: above is blue. Below 80 Green = dark mint. Above is bright mint. Lowest is 0(Not seeble)
		
		GetComponentInChildren<Renderer>().material.SetColor("_Color",newColor); //When you have a color you have que what direction to go in and change the color by factorest correlation. This reset it each updat eto
		
	}
	
	void Delete(){
		Destroy(gameObject); //Shortly before the fade ends the object deletes it self. It doesn't delete it self after reaching 0 because then the ping won't refresh.
	}
}
