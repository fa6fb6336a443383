///This script goes on the prefab of the Fadelight
///This prefab is what the pings. Yellow, Green and Blue instaniate when they are done pinging

using UnityEngine;

/// <summary>
/// A spot light that opens at an angle set by its size flag and narrows by fade degrees per second.
/// It destroys itself once the angle reaches 1 or less.
/// </summary>
public class FadeLight : MonoBehaviour {
	
	public Light light; //The arrow objects are actually a light. Which means that the light spawns. And Slowly fades away from the angle.
	public bool small; //This boolean checks for small. The boolean is used so that you don't have to set a variable in the instantiate script.
	public bool medium; //Same but for medium
	public bool large; //Same but for large
	public float lightSize; //This is where it will be informed about the lights size
	public float smaLight; //The amount of unity angle the small light will have
	public float medLight; //The amount of unity angle the medium light will have
	public float larLight; //The amount of unity angle the large light will have
	public float fade; //The amount the light will be changed by
	
	/// <summary>
	/// This runs in Awake, so the size flag must already be set on the prefab before it is
	/// instantiated. With no flag set, lightSize stays 0 and the object is destroyed on its first
	/// Update.
	/// </summary>
	void Awake () {
		smaLight = 15; //Angle.
		medLight = 35; //The amounts can be changed if you like
		larLight = 55;
		
		transform.Rotate(new Vector3(90f,0f,0f)); //This rotates the arrow to be aimed towards the nav grid on the floor
		light = GetComponent<Light>(); //Gets the light component from the object that is spawning
		
		if(small){ //This is how it knows which size it is going to be. Since you can change the light size
			lightSize = smaLight; //I recommend that you don't change things in here. But rather call the prefab and change the sizes to your wanted light strength for the sizes
			fade = 8f; //Same goes for the fade. But you can mess around with fade if you like
		}
		
		if(medium){ //Same as the one above but for medium
			lightSize = medLight;
			fade = 19f;
		}
		
		if(large){ //Samee as large but large
			lightSize = larLight;
			fade = 30f;
		}
		
		light.spotAngle = lightSize; //Now that the lights have its size it is set as the angle of the light.
	}
	
	/// <summary>
	/// Large starts at 55 and loses 30 per second, so it is gone after about 1.8 s. Small goes from
	/// 15 at 8 per second, about 1.75 s.
	/// </summary>
	void Update(){
		if(light.spotAngle > 1){
			light.spotAngle -= Time.deltaTime * fade; //This fades the arrow away slowly based on a time.deltatime * fade variable.
		}
		
		if(light.spotAngle <= 1){
			Destroy(gameObject); //Once the light is small enough it destroys the object all together
		}
	}
}
