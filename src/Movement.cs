using UnityEngine;

/// <summary>
/// Movement sets the noise level by gait: Shift runs loud, Ctrl creeps quiet, and anything else
/// walks at medium. Shift wins if both are held.
/// </summary>
public class Movement : MonoBehaviour {

    private CharacterController charControl;                            //cache the players Character Controller Value
    public Vector3 moveDirec = Vector3.zero;								//players move direction

    public float moveSpeed = 3f;
    public float creep = 1f;
    public float walk = 3f;
    public float run = 6f;
    public float gravity = 60f;

    public MakePing myPing;
    public Animator anima;

	// Use this for initialization
	void Start () 
	{
        charControl = GetComponent<CharacterController>();                  //cache the characterControlle compinet values into chaacterContrllerVariable
        myPing = GetComponentInChildren<MakePing>();
        anima = gameObject.GetComponentInChildren<Animator>();
    }
	
	// Update is called once per frame
	void Update () {

        //set movement speed based on inputs
        if(Input.GetKey(KeyCode.LeftShift))
        {
            moveSpeed = run;
            myPing.large = true;
            myPing.medium = false;
            myPing.small = false;
        }

        else if(Input.GetKey(KeyCode.LeftControl))
        {
            moveSpeed = creep;
            myPing.large = false;
            myPing.medium = false;
            myPing.small = true;
        }

        else
        {
            moveSpeed = walk;
            myPing.large = false;
            myPing.medium = true;
            myPing.small = false;
        }

        //change charactermodel direction
        if(Input.GetKey(KeyCode.W))
        {
            // The "Monk" model is rotated separately, so the controller's own facing stays fixed
            // and movement stays in world-aligned axes. If several keys are held, the last one
            // checked (D) wins.
            GameObject.Find("Monk").transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if(Input.GetKey(KeyCode.S))
        {
            GameObject.Find("Monk").transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        if(Input.GetKey(KeyCode.A))
        {
            GameObject.Find("Monk").transform.rotation = Quaternion.Euler(0, -90, 0);
        }

        if(Input.GetKey(KeyCode.D))
        {
            GameObject.Find("Monk").transform.rotation = Quaternion.Euler(0, 90, 0);
        }

        //set idle animation
        if(!Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.W))
        {
            anima.SetBool("Move", false);
        }

        else
        {
            anima.SetBool("Move", true);
        }
        
        moveDirec = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));                 //translate movement into direction based on move inputs
        moveDirec = transform.TransformDirection(moveDirec);                                                //movement is based on which direction the GameObject is facing   

        moveDirec *= moveSpeed;                                                                             //update MoveSpeed

        // Gravity is subtracted from a freshly built vector each frame, so it does not add up over
        // time. The fall speed is a constant 60*dt per second, for example about 1 unit/s at 60
        // fps.
        moveDirec.y -= gravity * Time.deltaTime;                                                            //movedirection.y is reduces by gravity overtime

        charControl.Move(moveDirec * Time.deltaTime);                                                       //apply movement & gravity to character
    }
}
