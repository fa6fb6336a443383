/*
 * Drives an enemy through a NavMeshAgent. Each frame it turns toward the player, sends the agent
 * to the Transform held in target, then picks a new target and records a state name: Idle stands
 * still, Patrol walks the waypoints, Seek heads to a marker, Chase follows the player and Mark
 * heads to a Mark-tagged object. Noise from the player's MakePing Loudness drops a marker at the
 * player within 8, 5 or 3 units for Loud, Medium or Quiet. The canIdle flag switches between idle
 * and patrol phases, each lasting a random 3 to 19 seconds counted in timer.
 */
using UnityEngine;
using UnityEngine.AI;


public class MoveTo : MonoBehaviour {

    /// <summary>
    /// The Transform the agent is sent to. Idle, Patrol, Chase, Seek and the Mark logic each
    /// replace it.
    /// </summary>
    public Transform target;
    public Transform playerPos;
    public Vector3 faceTarget;

    /// <summary>
    /// Used here as the turning rate toward the player, in radians per second.
    /// </summary>
    public float speed;

    public Transform[] waypoints;
    public int curWaypoint;
    public float distancePlayer;
    public float distancePlayerToWaypoint;
    public bool sm;
    public bool med;
    public bool larg;
    public string size;
    /// <summary>
    /// A single counter shared by the idle and patrol phases. It is reset whenever a phase ends or
    /// a marker is reached.
    /// </summary>
    public float timer;

    public Vector3 myVec;
    public GameObject prefab;

    public GameObject Target = null;

    public string StateName;

    /// <summary>
    /// Length of the current phase in seconds. Random.Range with ints excludes its upper bound, so
    /// each redraw gives 3 to 19.
    /// </summary>
    public int idleTime;
    /// <summary>
    /// True during the idle phase and false during the patrol phase.
    /// </summary>
    public bool canIdle;
    public bool canSound = true;

    public float hearing;
    public GameObject markerPrefab;
    /// <summary>
    /// The marker spawned where the player was heard. While it exists, the enemy seeks it.
    /// </summary>
    public GameObject myMarker;

    void Start()
    {
        // Needs a scene object named "Player" and at least one waypoint.
        playerPos = GameObject.Find("Player").GetComponent<Transform>();
        target = waypoints[0];
        Target = null;
        idleTime = Random.Range(3, 20);
        Idle();
        canIdle = true;
        StateName = "Idle";
    }
    void Update () {
        var agent = this.GetComponent<NavMeshAgent>();
        faceTarget = new Vector3(playerPos.position.x, 0, playerPos.position.z);

        Vector3 targetDirection = faceTarget - transform.position;

        // The maximum turn for this frame: at speed 2 and 60 frames per second, this is about
        // 0.033 radians. A magnitude delta of 0 keeps the direction's length unchanged.
        float singleStep = speed * Time.deltaTime;

        Vector3 newDirection = Vector3.RotateTowards(transform.forward, targetDirection, singleStep, 0.0f);

        // Draw a ray pointing at our target
        Debug.DrawRay(transform.position, newDirection, Color.red);

        // Calculate a rotation a step closer to the target and applies rotation to this object
        transform.rotation = Quaternion.LookRotation(newDirection);

        // target becomes null when the marker Seek pointed it at is destroyed. Idle points it back
        // at the enemy itself, so target.position can be read below.
        if(target == null)
        {
            agent.stoppingDistance = 0;
            timer = 0;
            Idle();
            StateName = "Idle";
        }

        // The destination is set before the state logic below, so a target chosen later in this
        // frame reaches the agent on the next frame.
        agent.destination = target.position;
        distancePlayer = Vector3.Distance(playerPos.position, this.transform.position);
        distancePlayerToWaypoint = Vector3.Distance(playerPos.position, target.transform.position);

        // Idle phase clock: with idleTime 7, the enemy idles for about 7 seconds. Then canIdle
        // turns false and the hearing block below takes its patrol branch.
        if(StateName == "Idle")
        {
            timer += Time.deltaTime;

            if(timer >= idleTime)
            {
                timer = 0;
                canIdle = false;
                idleTime = Random.Range(3, 20);
            }
        }

        // A Mark-tagged object within 15 units draws the enemy to it. This overrides the hearing
        // logic unless the player is within 2 units. A farther Mark leaves the hearing logic on.
        if(GameObject.FindGameObjectWithTag("Mark") != null && distancePlayer > 2
            && Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Mark").transform.position) <= 15)
        {
                float markPlayer = Vector3.Distance(
                transform.position,
                GameObject.FindGameObjectWithTag("Mark").transform.position);
                
                if(markPlayer <= 15)
                {
                    StateName = "Mark";
                    target = GameObject.FindGameObjectWithTag("Mark").transform;
                }

                if(target == null)
                {
                    agent.stoppingDistance = 0;
                    timer = 0;
                    Idle();
                    StateName = "Idle";
                }
        }

        else
        {
            

        if(target == null)
        {
            agent.stoppingDistance = 0;
            timer = 0;
            Idle();
            StateName = "Idle";
        }

        if(canIdle == false)
        {
            // A heard noise destroys any old marker and spawns a new one at the player's current
            // position, so the seek point follows the latest sound.
            if(playerPos.gameObject.GetComponentInChildren<MakePing>().Loudness == "Loud")
            {
                if(distancePlayer <= 8)
                {
                    if(myMarker == null)
                    {
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }

                    else
                    {
                        Destroy(myMarker);
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }
                }
            }

            else if(playerPos.gameObject.GetComponentInChildren<MakePing>().Loudness == "Medium")
            {
                if(distancePlayer <= 5)
                {
                    if(myMarker == null)
                    {
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }

                    else
                    {
                        Destroy(myMarker);
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }
                }
            }

            else if(playerPos.gameObject.GetComponentInChildren<MakePing>().Loudness == "Quiet")
            {
                if(distancePlayer <= 3)
                {
                    if(myMarker == null)
                    {
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }

                    else
                    {
                        Destroy(myMarker);
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }
                }
            }

            else
            {
                // For any other Loudness value, the marker is destroyed only when the player is
                // within 2 units.
                if(distancePlayer <= 2)
                {
                    Destroy(myMarker);
                }
            }

            if(myMarker == null)
            {
                if (distancePlayer <= 2)
                {
                    // A stopping distance of 1 halts the agent one unit short of the player.
                    agent.stoppingDistance = 1;
                    Debug.DrawLine(playerPos.position, this.transform.position);
                    Chase();
                    StateName = "Chase";
                }

                else
                {
                    agent.stoppingDistance = 0;
                    Patrol();
                    StateName = "Patrol";
                    // Patrol time also counts toward idleTime. Once that is reached, canIdle flips
                    // to true and a new length is drawn.
                    timer += Time.deltaTime;

                    if(timer >= idleTime)
                    {
                        timer = 0;
                        canIdle = true;
                        idleTime = Random.Range(3, 20);
                    }
                }
            }

            // This check runs after the block above, so an existing marker overrides the patrol or
            // chase choice made there.
            if(myMarker != null)
            {
                agent.stoppingDistance = 0;
                Seek();
                StateName = "Seek";
            }
        }

        // This runs after the patrol block, so if the patrol phase ended earlier in this frame,
        // the idle logic also runs in the same frame.
        if(canIdle == true)
        {
            if(playerPos.gameObject.GetComponentInChildren<MakePing>().Loudness == "Loud")
            {
                if(distancePlayer <= 8)
                {
                    if(myMarker == null)
                    {
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }

                    else
                    {
                        Destroy(myMarker);
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }
                }
            }

            else if(playerPos.gameObject.GetComponentInChildren<MakePing>().Loudness == "Medium")
            {
                if(distancePlayer <= 5)
                {
                    if(myMarker == null)
                    {
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }

                    else
                    {
                        Destroy(myMarker);
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }
                }
            }

            else if(playerPos.gameObject.GetComponentInChildren<MakePing>().Loudness == "Quiet")
            {
                if(distancePlayer <= 3)
                {
                    if(myMarker == null)
                    {
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }

                    else
                    {
                        Destroy(myMarker);
                        myMarker = Instantiate(markerPrefab, playerPos.position, Quaternion.identity);
                    }
                }
            }

            else
            {
                if(distancePlayer <= 2)
                {
                    Destroy(myMarker);
                }
            }

            // A distance of exactly 2 falls into this branch, so chasing starts only below 2. At
            // 2.0 the enemy idles or seeks, and at 1.9 it chases.
            if(distancePlayer >= 2)
            {
                if(myMarker == null)
                {
                    agent.stoppingDistance = 0;
                    Idle();
                    StateName = "Idle";
                }

                if(myMarker != null)
                {
                    agent.stoppingDistance = 0;
                    Seek();
                    StateName = "Seek";
                }
            }

            else if(distancePlayer <= 2)
            {
                agent.stoppingDistance = 1;
                Debug.DrawLine(playerPos.position, this.transform.position);
                Chase();
                StateName = "Chase";
            }
        }
        }
    }

    /// <summary>
    /// Waypoints advance once x and z are both within 0.1 of the waypoint. The index wraps to 0 after the last one.
    /// </summary>
    void Patrol()
    {
        target = waypoints[curWaypoint];
        target.position = waypoints[curWaypoint].transform.position;

        if(Mathf.Abs(this.transform.position.x - waypoints[curWaypoint].transform.position.x) < 0.1f)
            if(Mathf.Abs(this.transform.position.z - waypoints[curWaypoint].transform.position.z) < 0.1f)
        {
            curWaypoint = curWaypoint + 1;
        }

        // With three waypoints, arriving at index 2 moves the index to 3, which wraps to 0 here
        // before the next call reads the array.
        if(curWaypoint >= waypoints.Length)
        {
            curWaypoint = 0;
        }
    }

    void Chase()
    {
        target = playerPos;
        target.position = playerPos.position;
    }

    void Idle()
    {
        // Targeting its own transform makes the agent's destination its current spot, so the enemy
        // stands still.
        target = this.gameObject.transform;
    }

    void Seek()
    {
        // It is called only while myMarker exists, since it reads the marker's transform.
        target = myMarker.transform;

        // Arrival is within 0.1 of the marker in x and z. On arrival the enemy spawns a trigger, drops
        // the marker and returns to idle with the timer reset.
        if(Mathf.Abs(this.transform.position.x - myMarker.transform.position.x) < 0.1f)
            if(Mathf.Abs(this.transform.position.z - myMarker.transform.position.z) < 0.1f)
            {
                Instantiate(Resources.Load("Prefab/Small/Trigger_Small_Enemy"), this.transform.position, Quaternion.identity);
                Destroy(myMarker);
                timer = 0;
                Idle();
                StateName = "Idle";
            }
    }

    void Dead()
    {
        // Removes the whole enemy object, and this component with it.
        Destroy(this.gameObject);
    }
}
