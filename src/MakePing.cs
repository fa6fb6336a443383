///This script goes on the prefab for light around the player; therefore no.
///Make sure that you have the Destroy_Timer script on this as well

using UnityEngine;

/// <summary>
/// One script for several pings. MP is the player marker, M the enemy marker, W a wall, and E and P
/// pick the red and green prefabs. small, medium and large pick the prefab folder, the angle and
/// the pulse rate.
/// </summary>
public class MakePing : MonoBehaviour {
	
	public AudioClip clip; //Used to make an audio clip. Mainly used here for the if(W)
	public float clipLegnth; //Used to set how long the sound has. The Player's ping is set to make sure that it is the same time as the sound. This is because the yellow object pings 2 times.
	
	
	public GameObject prefabPulse; //This is the prefab that is instantiated all the time. With different sizes. This sphere colliders are the things that mark the enemy and make it run away.
	public GameObject fadeLight; //This is the code you would have to use without setting the sizes. Instead I used if conditions to spawn
	
	public float timer; //The timer that is used throughout the script
	public Vector3 myVec; //Used for where the object is setting the height where the ping is supossed to spawn at. I just used X and Z but you can change this to match out. Make it so it spawns by y based on the world and how gravity is set.
	
	
	public Light light; //Same as fadelight
    public bool MP; //MakePing
    public bool M; //Message
	public bool P; //Ping
	public bool W; //Wall
	public bool E; //Enemy
	public bool small; //Same as fadelight. Different sizes. Just booleans there for the checks
	public bool medium;
	public bool large;
	
	public float lightSize; //Same as fadelight
	public float smaLight; //This is for check to later set the light size of the light pref
	public float medLight;
	public float larLight;
	public GameObject PlayerLight;
	public Vector3 lightPos;
	private string size; //Name of the folder in out
	public float pulseSpeed;
	public string Loudness;


	public bool lightfading = false;

	// How long it takes the player light to catch up
	public float smoothTime = 0.5f;
	
	// Used by SmoothDamp to keep track of velocity
	private Vector3 velocity = Vector3.zero;
	
	/// <summary>
	/// Awake only picks prefabs. Update repeats the same choice every frame and also sets
	/// pulseSpeed there.
	/// </summary>
	void Awake () {
		smaLight = 15; //Angles of light max. This is low so that it doesn't mark on top of the cursor thingy
		medLight = 35; //Bigger but not very big
		larLight = 55; //This is the biggest. And the deafult set in the instatiate script
		
		if(MP){ //This is where we check for the cursor thingy on the player. The lower it is the small is the angle and the faster it goes
			
			lightPos = new Vector3 (0, 8, 0);
			// The player light starts off. It is turned on only while there is movement input.
			PlayerLight.GetComponent<Light>().enabled = false;
		}
		
		if(small){ //This is what sets the light size prefab by the boolean booleans.
			size = "Small";
			lightSize = smaLight;
			
			if(E){
				fadeLight = Resources.Load("Prefab/Small/Red") as GameObject;
			}
			if(M || MP){
				fadeLight = Resources.Load("Prefab/Small/Yellow") as GameObject;
			}
			if(W){
				fadeLight = Resources.Load("Prefab/Small/Blue") as GameObject;
			}
			if(P){
				fadeLight = Resources.Load("Prefab/Small/Green") as GameObject;
			}
		}
		
		if(medium){ //Same here.
			size = "Medium";
			lightSize = medLight;
			
			if(E){ //Follows the same as the FadeLight
				fadeLight = Resources.Load("Prefab/Medium/Red") as GameObject;
			}
			if(M || MP){
				fadeLight = Resources.Load("Prefab/Medium/Yellow") as GameObject;
			}
			if(W){
				fadeLight = Resources.Load("Prefab/Medium/Blue") as GameObject;
			}
			if(P){
				fadeLight = Resources.Load("Prefab/Medium/Green") as GameObject;
			}
		}
		
		if(large){
			size = "Large";
			lightSize = larLight;
			
			if(E){
				fadeLight = Resources.Load("Prefab/Large/Red") as GameObject;
			}
			if(M || MP){
				fadeLight = Resources.Load("Prefab/Large/Yellow") as GameObject;
			}
			if(W){
				fadeLight = Resources.Load("Prefab/Large/Blue") as GameObject;
			}
			if(P){
				fadeLight = Resources.Load("Prefab/Large/Green") as GameObject;
			}
		}
	}


		
	/// <summary>
	/// size is filled in by Awake, so this path depends on a size flag being ticked. If none is
	/// ticked, the path has no folder name and Load finds nothing.
	/// </summary>
	void Start () {
		prefabPulse = Resources.Load("Prefab/" + size + "/Pulse") as GameObject; //Loads the pulse prefab from the sizes folder
		light = GetComponentInChildren<Light>(); //Sets which light is the light in the children
		// Starting at 0 lets the light grow in from nothing toward lightSize.
		light.spotAngle = 0f; //Here it is done as a bonus savety
		clip = GetComponent<AudioSource>().clip; //This gets the sound you have played from the ausiosource attached to this object
		// For a one-shot ping the clip length is its lifetime. Pulses keep spawning until this
		// counts down to 0.
		clipLegnth = clip.length; //This gets the length of the sound
	}
	//Same as fadelight. It has the same things checks as the awake
	void Update () {
		if(small){
			size = "Small";
			lightSize = smaLight;
			
			if(E){
				fadeLight = Resources.Load("Prefab/Small/Red") as GameObject;
			}
			if(M || MP){
				fadeLight = Resources.Load("Prefab/Small/Yellow") as GameObject;
				// pulseSpeed is the number of seconds between pulses in the looping modes: 0.45
				// small, 0.37 medium and 0.25 large for the marker, and 0.29 for the small wall.
				pulseSpeed = 0.45f;
			}
			if(W){
				fadeLight = Resources.Load("Prefab/Small/Blue") as GameObject;
				pulseSpeed = 0.29f;
			}
			if(P){
				fadeLight = Resources.Load("Prefab/Small/Green") as GameObject;
			}
		}
		
		if(medium){
			size = "Medium";
			lightSize = medLight;
			
			if(E){
				fadeLight = Resources.Load("Prefab/Medium/Red") as GameObject;
			}
			if(M || MP){
				fadeLight = Resources.Load("Prefab/Medium/Yellow") as GameObject;
				pulseSpeed = 0.37f;
			}
			if(W){
				fadeLight = Resources.Load("Prefab/Medium/Blue") as GameObject;
			}
			if(P){
				fadeLight = Resources.Load("Prefab/Medium/Green") as GameObject;
			}
		}
		
		if(large){
			size = "Large";
			lightSize = larLight;
			
			if(E){
				fadeLight = Resources.Load("Prefab/Large/Red") as GameObject;
			}
			if(M || MP){
				fadeLight = Resources.Load("Prefab/Large/Yellow") as GameObject;
				pulseSpeed = 0.25f;
			}
			if(W){
				fadeLight = Resources.Load("Prefab/Large/Blue") as GameObject;
			}
			if(P){
				fadeLight = Resources.Load("Prefab/Large/Green") as GameObject;
			}
		}
		
		prefabPulse = Resources.Load("Prefab/" + size + "/Pulse") as GameObject; //Gets the Pulse based on the if size
		// A height of 0.1 keeps pulses just above the floor.
		myVec = new Vector3(transform.position.x,0.1f,transform.position.z); //This spawns the pulse as a vector at the 0.1 height instead of 0 since that is below what you can see.
		
		// This is the one-shot branch. It covers everything except the two markers and the small
		// wall.
		if(!MP && !M){ //If it is a ping. (Wall or Player) or Message And also if Wall and it is Large and Medium
			if(!W || !small){ //It has to be wall medium and large
				if(light.spotAngle < lightSize){
					// 0.9 * deltaTime * 60 is 54 degrees per second, so a 55 degree light opens in
					// about one second.
					light.spotAngle += 0.9f * Time.deltaTime * 60; //Makes the light appear
				}
				
				if(light.spotAngle > lightSize){
					light.spotAngle = lightSize; //Just double checking
				}
				
				// For example, a 2 s clip with a pulse every 0.25 s spawns about 8 pulses before
				// the fade light takes over.
				if(clipLegnth > 0){
					clipLegnth -= Time.deltaTime; //Also runs the timer of the sound length using Time.deltatime
					timer += Time.deltaTime; //With a new timer
					if(timer >= 0.25){ //Based on waiting 0.25 secs
						timer = 0f; //Resets the timer
						GameObject pulse = Instantiate(prefabPulse, myVec, Quaternion.identity); //Based on the vector the ping is spawned. 
						pulse.transform.parent = transform; //This makes sure it is attached to the instantiater
					}
				}
				
				else{ //Now this is done when the sound get's below 0. This is only useful for the yellow since it needs to remain on the marked object
					// A height of 8 places the fade light above the object instead of at floor
					// height.
					myVec = new Vector3(transform.position.x,8f,transform.position.z); //This changes the height of the arrow thingy. (Fadelight) Later to make it on top right away before the next update
					GameObject myLight = Instantiate(fadeLight, myVec, Quaternion.identity); //Instnatitates it on top of the thingy.
					myLight.transform.parent = transform.parent; //Sets the light beside the instantiator, so it outlives it
					Destroy(gameObject); //Deletes the instatiator and ends the script.
				}
				// The return skips the looping branches below, so a one-shot object never runs
				// them.
				return; //Ends the update since wall is medium and large. 
			}
		}
			
		// A small wall loops its sound and its pulses for as long as the object exists.
		if(W && small){ //If small wall it just makes it blink endlessly
			// loop also serves as a started flag, so Play is called only once until loop is
			// cleared.
			if(GetComponent<AudioSource>().loop == false){ //Checks for sound. I reused the sound from wall. Which is a higher tweeting sound.
                GetComponent<AudioSource>().Play(); //Tarts playing it
                GetComponent<AudioSource>().loop = true; //Then it will loop indefinitly. 
			}
			
			if(light.spotAngle < lightSize){ //Just it makes it so that it will blend out and into view.
				light.spotAngle += 0.9f * Time.deltaTime * 60; //Grows the light up to its size
			}
			
			// The grow and shrink steps together keep the angle within one step of lightSize
			// instead of clamping it.
			if(light.spotAngle > lightSize){ //Shrinks it back if it goes over its size
				light.spotAngle -= 0.9f * Time.deltaTime * 60;
			}
			
			timer += Time.deltaTime; //Pulse timer
			if(timer >= pulseSpeed){
				timer = 0f; //Resetting timer
				GameObject pulse = Instantiate(prefabPulse, myVec, Quaternion.identity); //Looping the pulse everytime
				pulse.transform.parent = transform; //Sets the pulse as a child of the instantiator
			}
		}
		
		else if(MP){ //This is a message
			// These are looked up by name every frame, so the scene needs objects named exactly
			// "Player" and "World".
			GameObject Player = GameObject.Find("Player");
			GameObject World = GameObject.Find("World");
			
			Vector3 playerVec = new Vector3(Player.transform.position.x,8f,Player.transform.position.z); //The attached explaination from MakePing can help. But damping is just catching up to
			//the player. Because the message is attached to the player it doesn't move how it is supposed to. Therefore it catches up via the damping. It catches up, while waiting.
			//The arrow is locked to 8f in the y to make it look better. That is
			//Mainly done this way to get on the player right away and be close to the player. Looks good.
			//Instead the pulse is attached to the transform which it checks to see if horizonal or vertical is pressed. I used Move script as menu to setup the player and game.
			
			if(Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0){ //If the player is moving it makes the light appear, starts the sound, sets the timer which destroys the damping. Makes the pulse only occour when moving.
				
				// Loudness holds the current size while the player moves and is set to empty when
				// the player stops.
				if(large && Loudness != "Loud"){ //Saves the loudness. In case you want to change the pulse. based on the sizes
					Loudness = "Loud";
				}
				if(medium && Loudness != "Medium"){
					Loudness = "Medium";
				}
				if(small && Loudness != "Quiet"){
					Loudness = "Quiet";
				}
				
				
				
				PlayerLight.GetComponent<Light>().enabled = true; //Just turns it on
				
				if(GetComponent<AudioSource>().loop == false){ //This stops sounds from playing by 2000 
                    GetComponent<AudioSource>().Play();
                    GetComponent<AudioSource>().loop = true;
				}

				lightfading = true; //This is so it can tell when it can have the light go away since the "move" is false

				//Same as it makes the light and destroys and pulse over its given time.
				
				if(light.spotAngle < lightSize){
					light.spotAngle += 0.9f * Time.deltaTime * 60;
				}
				
				if(light.spotAngle > lightSize){
					light.spotAngle -= 0.9f * Time.deltaTime * 60;
				}
				
				timer += Time.deltaTime;
				if(timer >= pulseSpeed){
					timer = 0f;
					Instantiate(prefabPulse, myVec, Quaternion.identity);
					
					// On a pulse the light is moved under World so it stops inheriting the
					// player's motion. SmoothDamp then trails it toward playerVec.
					PlayerLight.transform.parent = World.transform; //Unparents the light away since it has to get placed where the player is in the world. 
				}
				
				// velocity is kept between frames so the trailing stays smooth. smoothTime of 0.5
				// sets roughly how far it lags behind.
				PlayerLight.transform.position = Vector3.SmoothDamp(PlayerLight.transform.position, playerVec, ref velocity, smoothTime); //You need a damp. Because otherwise it won't keep up with the player. The "Damp"
			}						     //Holds the value even if the connections is cut. Therefore it is like a catchup system. This makes it so you can stop. It takes a little while to cath up.
			
			else if(Input.GetAxis("Horizontal") == 0 && Input.GetAxis("Vertical") == 0){
                Loudness = "";
				//This is where the actual player stop.
				PlayerLight.transform.position = Vector3.SmoothDamp(PlayerLight.transform.position, playerVec, ref velocity, smoothTime); //before you stop the damp makes it so it can catch up before you
				//even have a chance to make it appear. You wanna make this on top of the player instead of bugging out behind him. This makes it so you can view the NavGrid and take paths.
				GetComponent<AudioSource>().loop = false; //Sound off
				GetComponent<AudioSource>().Stop();
				
				if(lightfading){
					
					// The fade runs at 35 degrees per second, and only after there has been
					// movement (lightfading).
					if(PlayerLight.GetComponent<Light>().spotAngle > 1){
						int sightSpeed = 35; //Amount of fade pulse
						PlayerLight.GetComponent<Light>().spotAngle -= Time.deltaTime * sightSpeed; //Fades
					}
					
					else{ //When it can't get any smaller it will destroy.
						// Once the angle is at 1 or less, the light goes back under this object on
						// the player and is turned off, ready for the next movement.
						PlayerLight.transform.parent = transform; //Parents the light away so it can be easy to find again. And attach it to gameObject again. Takes about 1 second. Or hold and release to kill it right away. 
						PlayerLight.transform.position = Player.transform.position; //Moves the light back on the player
						PlayerLight.GetComponent<Light>().enabled = false; //Lights off
						lightfading = false; //Stopping the fading since it reached the end.
					}
				}
				
			}
		}
		
		else if(M){ //This is the Enemy Message. Same as the player but it is truelly weird since he doesn't have a damp since he has to move.
			// This needs a MoveTo on a parent, and the state names must match these strings
			// exactly.
			if(GetComponentInParent<MoveTo>().StateName == "Patrol" || GetComponentInParent<MoveTo>().StateName == "Mark" || GetComponentInParent<MoveTo>().StateName == "Seek"
			   || GetComponentInParent<MoveTo>().StateName == "Chase"){ //The states on the enemey is patrol, mark, seek, chase. It means when the enemy is in one of these state it will show the message. It will check it!
				
				light.enabled = true; //True light
                if (GetComponent<AudioSource>().loop == false) //If sound == false it will make it true and play the sound
                {
                    GetComponent<AudioSource>().Play();
                    GetComponent<AudioSource>().loop = true;
				}

				lightfading = true; //For the else if(M)
				
				if(light.spotAngle < lightSize){ //Light
					light.spotAngle += 0.9f * Time.deltaTime * 60; //Same as before. But the light bar is the parent since it is attach to the script. Therefore this script is considered in his parent.
				}
				
				if(light.spotAngle > lightSize){
					light.spotAngle -= 0.9f * Time.deltaTime * 60;
				}
				
				timer += Time.deltaTime; //Same as before. But it does the pulse based on the state
				if(timer >= pulseSpeed){
					timer = 0f;
					GameObject pulse = Instantiate(prefabPulse, myVec, Quaternion.identity);
					pulse.transform.parent = transform;
				}
			}
			
			else if(GetComponentInParent<MoveTo>().StateName != "Patrol" && GetComponentInParent<MoveTo>().StateName != "Mark" && GetComponentInParent<MoveTo>().StateName != "Seek"
			        && GetComponentInParent<MoveTo>().StateName != "Chase"){ //This means the enemy is not coloured with the correct state.
				GetComponent<AudioSource>().loop = false; //No soun
				
				if(lightfading){ //Checks
					
					// Same 35 degrees per second fade as the player marker. The light turns off
					// once the angle is no more than 1.
					if(light.spotAngle > 1){ //If the angle is not 1. Then fade the lights
						int sightSpeed = 35;
						light.spotAngle -= Time.deltaTime * sightSpeed;
					}
					
					else{
						
						light.enabled = false;
						lightfading = false;
					}
				}
			}
		}
	}
}
