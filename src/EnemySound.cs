///Please make sure that this script is only attached to the enemy you want.
///If you want for an onscreen timer and restart button. Please make sure to have the fade in and fade out.

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger on an enemy. It spawns a sized trigger when the player enters, at most once per 1.7 s.
/// It counts how long the player stays inside, and after 3 s it stops time and shows the end
/// screen.
/// </summary>
public class EnemySound : MonoBehaviour {
	
	public bool canSound = true; //This boolean will be used to make sure that every func can be start when the object gets in and out of it's sphere collider.
	public bool sm; //This bool is for the enemy. If the enemy is small from the inspector.
	public bool med; //This bool is for the enemy. If the enemy is medium from the inspetor.
	public bool larg; //This bool is for the enemy. If the enemy is large from the inspector.
	public string size; //THis is used to set which folder it will search for in the recource.
	public float timer; //This is the time that will be used to count.
	public Vector3 myVec; //Used later
	public GameObject prefab; //Used later
	public GameObject me; //Used later
	public float dTimer; //Used later
	public bool over; //Used later
	public Texture2D Red; //Used later
	public AudioSource audi; //Used later
	public int i; //Used later
	
	void Start () {
		audi = GetComponent<AudioSource>();
		
		// With no size ticked it falls back to Large. If several are ticked the later check wins,
		// so larg overrides med and med overrides sm.
		if(sm == false && med == false && larg == false){ //This is if the script is found missing. It set this to large which made it a default
			larg = true;
		}
		if(sm == true){
			size = "Small";
		}
		if(med == true){
			size = "Medium";
		}
		if(larg == true){
			size = "Large";
		}
		
		// The path becomes, for example, "Prefab/Large/Trigger_Large_Enemy". Resources.Load gives
		// null if no asset is at that path.
		prefab = Resources.Load ("Prefab/" + size + "/Trigger_" + size + "_Enemy") as GameObject; //This is where the size is used to head into the resource of the folder.
	}
	
	void Update () {
		if(canSound == false){
			timer += Time.deltaTime;
			
			// The cooldown counts only while canSound is false. It resets to 0 so the next
			// cooldown starts fresh.
			if(timer >= 1.7){ //This iis to set the sound when it can still play after the timer of 1.7 secs have been completed.
				canSound = true;
				timer = 0f;
			}
		}
		
		if(over){ //This is for the endscreen that is done through onGUI below
			// i makes the sound play and the time stop happen once, even though over stays true on
			// every later frame.
			if(i < 1){
				audi.Play(); //Plays sound in Audiosource
				Time.timeScale = 0f; //Stops objects and physic from moving.
				i++; //By making it so it only runs once it stops from playing the sound out of loop.
			}
		}
	}
	
	void OnTriggerEnter(Collider other){ //When somethign enters the collider it gets set here by the tag of the Player.
		if(other.gameObject.tag == "Player"){ //Make sure to have the tag named Player on the Player.
			if(canSound == true){ //Makes sure when the object gets in and out of the sphere that it doesnt spawn more than once every 1.7 secs.
				myVec = new Vector3(transform.position.x,0,transform.position.z); //The x and z axes are set to the objects axes. The height 0 is set manually to make sure that the
				//object gets to the floor when it instantiates. You can change Y pos instead of using Z pos.
				GameObject loud = Instantiate(prefab,myVec, Quaternion.identity); //The object "loud" is set to prefab. It is instantiated which means it spawns. Based on the vector and the rotation. Quaternion.identity makes it 0 for x, y and z.
				// Parenting makes the spawned trigger move and be removed together with this
				// enemy.
				loud.transform.parent = transform; //This has to be done to make sure that more then one of the sphere colliders don't get 
				//instatiated when it is inside another one. So it instantiates inside itself which make it impossible to interact with others.
				canSound = false; //This happends after it has spawned.
			}
			if(me.layer == 12){ //Making sure that the object didn't configer that when it is in the soundlayer it instantiates another object. (This is an extra check. Since it now not happends anymore)
				me.layer = 11; //Set it to the tracklayer
			}
		}
	}
	
	void OnTriggerStay(Collider other){ //When something is staying in the sphere it checks by tag
		if(other.gameObject.tag == "Player"){
			dTimer += Time.deltaTime; //Sets a timer
			
			// dTimer is held at 3 so the red bar in OnGUI stops at its full width of w*4. For
			// example, dTimer 1.5 gives a width of w*2.
			if(dTimer >= 3){ //When it the player stays in the trigger for 3 secs it says that it is over
				over = true;
				dTimer = 3f; //And sets the timer to stop for the ongui timer
			}
		}
	}
	
	void OnTriggerExit(Collider other){ //When the player exits it resets the timer. If the player was to exit before the 3 seconds are over.
		if(other.gameObject.tag == "Player"){
			if(me.layer == 11){
				me.layer = 12; //This resets the object back to it's starting point
				}
			// Leaving before 3 s drops all progress, so a re-entry counts from zero again.
			dTimer = 0f; //This actually resets the timer if he leaves trigger
		}
	}
	
	void OnGUI(){ //Scene management to screen the red bar and endscreen
		// This is integer division. On a 1920x1080 screen both w and h are 120, and any remainder
		// is dropped.
		float w = (Screen.width / 16); //Screen width
		float h = (Screen.height / 9); //Screen height
		
		GUI.DrawTexture(new Rect(w*6,h*8.25f,(dTimer * (w*4)/3), h*0.5f), Red); //Timer and size und screen pos
		
		if(over){ //It shows endscreen with restart and end buttons
			GUI.Box(new Rect(w*6,h*1.75f,w*4,h*2), "You Dead");
			if (GUI.Button (new Rect (w * 6, h * 3.75f, w * 2, h * 1), "Restart")) {
				// Scenes are loaded by build index, 1 here and 0 below, so these numbers must
				// match the scene order in the build settings.
				Time.timeScale = 1f;
				SceneManager.LoadScene (1); //When you press restart. By set in the build settings your scenes. You can call them by the pos it placed in the build settings. I recommend you to start it with empty.
			}
			
			if (GUI.Button (new Rect (w * 8, h * 3.75f, w * 2, h * 1), "End")) {
				SceneManager.LoadScene (0); //When you press end you get send back to 0. Which is your menu or whatever. You can set this where ever you want and to where ever you want.
			}
		}
	}
}
