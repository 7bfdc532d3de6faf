/*
 * Drives a player-controlled creature in a Unity scene. Each frame, Update drains health and food,
 * refreshes the UI bars, moves and turns the body from touch joystick and touchpad axes, and picks
 * a walk, idle or attack animation from the distance moved. OnTriggerEnter decides what the player
 * has touched: the queen, an ant, a larva, an enemy, food or a rock. It records that in shared
 * fields such as target, followerAnt, targetSpider and PheromonPointTo, and it enables the
 * matching UI buttons. The public button handlers act on those fields. The flag field gates input:
 * actions clear it, and delayed Invoke callbacks (stopani, stopani2, reset) set it back and attach
 * carried objects.
 */
using UnityEngine;
using TouchControlsKit;
using UnityEngine.UI;

public class FirstPersonExample : MonoBehaviour
{
    /// <summary>
    /// Multiplies the forward joystick motion in PlayerMovement. Sideways motion uses a fixed
    /// factor of 10 instead.
    /// </summary>
    public float speed = 10;
    private Transform myTransform;
    private Transform cameraTransform;
    /// <summary>
    /// With the value 1, Update passes zero for the joystick horizontal axis and the touchpad
    /// vertical axis.
    /// </summary>
    private int tps = 1;

    private CharacterController controller;
    /// <summary>
    /// Health on a 0 to 100 scale. Update lowers it by hspeed per second, and at 2 or less the
    /// death screen is shown.
    /// </summary>
    public float helath = 100;
    public float food = 100;
    /// <summary>
    /// While true, Update applies player input. While false, an action animation is playing and the
    /// attack clip is forced each frame.
    /// </summary>
    private bool flag = true;
    private GameObject pheromdestbtn;


    /// <summary>
    /// Position from the previous input frame, used to measure how far the body moved.
    /// </summary>
    private Vector3 oldpos;

    private UnityEngine.AI.NavMeshAgent nav;

    /// <summary>
    /// Drain rates per second: 0.03 health and 0.3 food. For example, food falls from 100 to 20 in
    /// about 267 seconds (80 / 0.3), and then Update raises hspeed to 0.8.
    /// </summary>
    private float hspeed = 3f / 100f;
    private float fspeed = 3f / 10f;

    /// <summary>
    /// Rotation w component cached in Awake. It is only written to the log by
    /// doTerrainOrientationUpdate.
    /// </summary>
    private float w;
    private float rotation = 0f;
    /// <summary>
    /// True while something is held at the mandible point. While it is set, OnTriggerEnter ignores
    /// new pickups, rocks, sugar sources and enemy contact.
    /// </summary>
    private bool mandiblebussy = false;
    /// <summary>
    /// Names the action that reset() performs when its 5-second Invoke fires. reset() clears it
    /// afterwards.
    /// </summary>
    private string obj = string.Empty;
    private AudioSource audio;

    private GameObject animalstatus;
    private GameObject enemystatus;
    private GameObject deathscreen;
    /// <summary>
    /// Spawn position that respawn returns to.
    /// </summary>
    private Vector3 startpos;
    /// <summary>
    /// Camera local position before any toggling, restored by setUpadatflag.
    /// </summary>
    private Vector3 primCamerpos;

    /// <summary>
    /// Blocks releaseManidbula during its one-second attack animation until stopani sets it back to
    /// true.
    /// </summary>
    private bool releaseisokay = true;

    private Vector3 destination;

    /// <summary>
    /// Finds UI objects by name and hides them. GameObject.Find returns null for a missing name,
    /// and the following SetActive calls would then throw.
    /// </summary>
    void Start()
    {
        pheromdestbtn = GameObject.Find("btnslectasdest");
        animalstatus = GameObject.Find("animalstatus");
        deathscreen = GameObject.Find("Image_died");
        enemystatus = GameObject.Find("enemy_txt");
        primCamerpos = GameObject.Find("Main Camera").transform.localPosition;
        deathscreen.SetActive(false);
        pheromdestbtn.SetActive(false);
        animalstatus.SetActive(false);
        enemystatus.SetActive(false);
        GameObject.Find("Text123").GetComponent<Text>().enabled = false;

        startpos = transform.position;
    }
    /// <summary>
    /// Awake runs before Start, so the cached transforms and components are ready for the first
    /// Update. Camera.main needs a camera tagged MainCamera.
    /// </summary>
    void Awake()
    {

        nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
        oldpos = transform.position;
        myTransform = transform;
        cameraTransform = Camera.main.transform;
        controller = GetComponent<CharacterController>();
        audio = GetComponent<AudioSource>();

        w = transform.rotation.w;


    }

    /// <summary>
    /// This method and the next two each move a named scene marker to the player's current
    /// position.
    /// </summary>
    public void setFoodCamber()
    {
        GameObject.Find("FoodChamber").transform.position = gameObject.transform.position;
    }
    public void setProteinCamber()
    {
        GameObject.Find("FoodChamberProtein").transform.position = gameObject.transform.position;
    }

    public void setLarvaCamber()
    {
        GameObject.Find("LarvaChambre").transform.position = gameObject.transform.position;
    }
    /// <summary>
    /// Also restores hspeed, which Update raises to 0.8 on low food and otherwise never lowers.
    /// </summary>
    public void respawn()
    {
        food = 100;
        helath = 100;
        hspeed = 3f / 100;
        fspeed = 3f / 10f;

        deathscreen.SetActive(false);
        transform.position = startpos;

    }
    /// <summary>
    /// Stores the current position and creates an empty GameObject there as a target for pheromone
    /// clones. Each call creates a new object. The Colony is then asked to toggle pheromone
    /// visibility.
    /// </summary>
    public void setPheromonDest()
    {
        PheromonsDest = transform.position;
        pheromonDest = new GameObject();
        pheromonDest.transform.position = PheromonsDest;

        GameObject.Find("Colony").GetComponent<Colony>().changepheromonvisibile();

    }
    /// <summary>
    /// The first call only fixes the destination at the current position. Every later call drops a
    /// pheromone clone here, pointing at that fixed destination, because nothing in this class
    /// clears isdest.
    /// </summary>
    public void setPheromonTo()
    {
        if (isdest)
        {
            // Clones the scene object named Pheromon. isprefab = false marks the copy apart from
            // the template.
            GameObject phermon = Instantiate(GameObject.Find("Pheromon"));
            phermon.transform.position = gameObject.transform.position;
            phermon.GetComponent<PheromonBehaviour>().targetpositon = PheromonsDest;
            phermon.GetComponent<PheromonBehaviour>().tartegeGameObjct = pheromonDest;
            phermon.GetComponent<PheromonBehaviour>().isprefab = false;


        }
        else
        {

            setPheromonDest();
            isdest = true;

        }




    }
    private Vector3 PheromonsDest;
    private GameObject pheromonDest;
    private bool isdest = false;

    float curDir = 0;
    /// <summary>
    /// Tracks the LeftShift key from the key down and key up events in Update.
    /// </summary>
    private bool shift = false;
    /// <summary>
    /// Order per frame: enemy panel, stat drain, death check, bars, dropping out-of-range targets,
    /// input and animation, then follow and pheromone range checks.
    /// </summary>
    void Update()
    {

        updateProgressUi();

        // Drain is scaled by deltaTime. At 60 fps (about 0.0167 s), health drops by about 0.0005
        // per frame at the normal rate.
        helath = helath - hspeed * Time.deltaTime;
        food = food - fspeed * Time.deltaTime;

        // Once food reaches 20, health drains at 0.8 per second, about 27 times the normal rate.
        // From 100 that reaches 2 in about 122 seconds (98 / 0.8).
        if (food <= 20)
        {
            hspeed = 0.8f;
        }

        // Only shows the screen, while the stats keep draining. respawn hides it again.
        if (helath <= 2)
        {

            deathscreen.SetActive(true);

        }

        // The progress bars take a 0 to 1 value, so the 0 to 100 stats are divided by 100.
        GameObject.Find("fill_food").GetComponent<GuiProgressBarUI>().Value = food / 100;
        GameObject.Find("fill_health").GetComponent<GuiProgressBarUI>().Value = helath / 100;



        // A touched object is forgotten once it is 10 or more units away, and the grab button is
        // hidden.
        if (target != null && Vector3.Distance(target.transform.position, transform.position) >= 10)
        {
            GameObject.Find("buttonget").GetComponent<Button>().enabled = false;
            GameObject.Find("buttonget").GetComponent<Image>().enabled = false;
            isobjecttograb = false;
            target = null;
        }





        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            shift = true;
            Debug.Log("sd");
        }
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            shift = false;
        }
        if (flag)
        {
            float horizontal = InputManager.GetAxis("Joystick", "Horizontal");
            float vertical = InputManager.GetAxis("Joystick", "Vertical");

            // With tps 1, steering comes from PlayerMovement's own reading of the joystick
            // horizontal axis as yaw, not from sideways motion.
            if (tps == 1)
            {
                PlayerMovement(0, vertical);
            }
            else
            {

                PlayerMovement(horizontal, vertical);
            }



            float h = InputManager.GetAxis("Touchpad", "Horizontal");
            float v = InputManager.GetAxis("Touchpad", "Vertical");
            if (tps == 1)
            {

                PlayerRotation(h, 0);

            }
            else
            {
                PlayerRotation(h, v);
            }


            // The thresholds are scaled by deltaTime, so the test is a speed of 1 unit per second.
            // At deltaTime 0.02, a move of 0.02 units or more counts as walking and unmutes the
            // step sound.
            float dis = Vector3.Distance(oldpos, transform.position);
            if (dis >= 1 * Time.deltaTime)
            {

                if (dis >= 3 * Time.deltaTime)
                {
                    GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_walk");
                }
                else
                {
                    GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_walk");
                }

                GameObject.Find("step").GetComponent<AudioSource>().mute = false;
            }
            else
            {
                GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_idle");
                GameObject.Find("step").GetComponent<AudioSource>().mute = true;
            }

            // Updated only while input is active, so the first frame after an action measures from
            // the position before that action.
            oldpos = transform.position;
        }
        else
        {

            GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_attack");
            GameObject.Find("step").GetComponent<AudioSource>().mute = true;
        }




        // A follow candidate is dropped at 14 or more units unless it is already following. Both
        // follow buttons and the status text are then hidden.
        if (detectDistance && !isFollow)
        {
            if (followerAnt != null && Vector3.Distance(followerAnt.transform.position, transform.position) >= 14)
            {

                GameObject.Find("btnFollow").GetComponent<Image>().enabled = false;
                GameObject.Find("btnFollow").GetComponent<Button>().enabled = false;

                GameObject.Find("btnFollowqueen").GetComponent<Image>().enabled = false;
                GameObject.Find("btnFollowqueen").GetComponent<Button>().enabled = false;
                GameObject.Find("TextU").GetComponent<Text>().text = string.Empty;

                animalstatus.SetActive(false);
                followerAnt = null;
                detectDistance = false;


            }

        }

        // The touched sugar source stays the pheromone target until the player is 300 or more
        // units away.
        if (PheromonPointTo != null && Vector3.Distance(PheromonPointTo.transform.position, transform.position) >= 300)
        {
            PheromonPointTo = null;
            GameObject.Find("btnPh").GetComponent<Image>().enabled = false;
            GameObject.Find("btnPh").GetComponent<Button>().enabled = false;


        }


    }


    /// <summary>
    /// Forward speed is the joystick vertical axis times 3 times speed, so a full stick with speed
    /// 10 gives 30 units per second. Gravity is added as a constant downward speed of twice its
    /// magnitude, not as an acceleration.
    /// </summary>
    private void PlayerMovement(float horizontal, float vertical)
    {
        float curSpeed = 15;
        if (shift)
        {
            curSpeed = 1;
        }

        // All of the motion goes through controller.Move, scaled by speed and deltaTime once.
        float forwardSpeed = InputManager.GetAxis("Joystick", "Vertical") * 3f;

        Vector3 movement = myTransform.forward * forwardSpeed * speed;
        movement += myTransform.right * horizontal * 10;
        movement *= Time.deltaTime;
        movement += Physics.gravity * Time.deltaTime * 2f;
        controller.Move(movement);

        RaycastHit hit;
        Ray ray;
        // A ray cast from 3.5 units ahead, 2.3 units down, picks world up when it hits an object
        // tagged roof. Otherwise the terrain normal is used.
        Vector3 groundNormal = GetTerrainNormal();
        ray = new Ray(transform.position + transform.forward * 3.5f, Vector3.down);

        if (Physics.Raycast(ray, out hit, 2.3f))
        {
            if (hit.transform.gameObject.tag == "roof")
            {
                groundNormal = Vector3.up;
            }
        }
        else
        {
            groundNormal = GetTerrainNormal();
        }

        // Yaw is 30 degrees per second at full stick.
        float yRotationDelta = InputManager.GetAxis("Joystick", "Horizontal") * Time.deltaTime * 30.0f;
        Quaternion rotator = Quaternion.AngleAxis(yRotationDelta, transform.up);
        // The body is first tilted so its up axis matches the ground normal, then yawed by
        // rotator, which was built around the up axis from before the tilt.
        transform.rotation = Quaternion.FromToRotation(transform.up, groundNormal) * transform.rotation;
        transform.rotation = rotator * transform.rotation;
    }




    private bool orientToTerrain = false;

    /// <summary>
    /// Levels the forward direction, tilts it by the rotation that takes world up to the terrain
    /// normal, and slerps toward it. The factor deltaTime / 0.2 is 0.1 per frame at 50 fps. If the
    /// magnitude test fails, the previous lookRotation is kept.
    /// </summary>
    private void doTerrainOrientationUpdate()
    {
        Vector3 n = GetTerrainNormal();
        Vector3 forward = myTransform.forward;
        forward.y = 0;
        if (forward.magnitude > 0.1f || n.magnitude > 0.1f)
        {
            Quaternion lookRotation = Quaternion.LookRotation(forward, Vector3.up);
            Quaternion targetRotation2 = Quaternion.FromToRotation(Vector3.up, n);
            this.lookRotation = targetRotation2 * lookRotation;
        }
        Debug.Log("w: " + w);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime / 0.2f);
    }
    Quaternion lookRotation;
    public Terrain terrain;
    private Vector3 localgravity;
    /// <summary>
    /// GetInterpolatedNormal takes 0 to 1 fractions of the terrain size. For example, with the
    /// terrain at the origin and size 1000 by 1000, x 250 and z 500 give (0.25, 0.5). The public
    /// terrain field must be assigned.
    /// </summary>
    private Vector3 GetTerrainNormal()
    {
        Vector3 terrainLocalPos = transform.position - terrain.transform.position;
        Vector2 normalizedPos = new Vector2(terrainLocalPos.x / terrain.terrainData.size.x, terrainLocalPos.z / terrain.terrainData.size.z);
        return terrain.terrainData.GetInterpolatedNormal(normalizedPos.x, normalizedPos.y);
    }

    /// <summary>
    /// Yaws 12 degrees per unit of touchpad horizontal each frame, with no deltaTime. Pitch is
    /// accumulated in rotation and clamped to the range -60 to 60.
    /// </summary>
    private void PlayerRotation(float horizontal, float vertical)
    {

        myTransform.Rotate(0, horizontal * 12, 0);
        rotation += (vertical * 12);
        rotation = Mathf.Clamp(rotation, -60, 60);
        if (orientToTerrain)
        {
            doTerrainOrientationUpdate();
        }
    }

    /// <summary>
    /// Tracks which of two camera poses is active. The egg and larva pickup and drop each toggle it
    /// once.
    /// </summary>
    bool camer1 = false;


    /// <summary>
    /// The first call moves the camera to the pose of RfeerencePos. The next call restores the
    /// saved local position with the rotation of RfeerencePos2.
    /// </summary>
    public void setUpadatflag()
    {
        if (!camer1)
        {
            GameObject.Find("Main Camera").transform.localPosition = new Vector3(2.7f, 10.18f, -8.88f);
            GameObject.Find("Main Camera").transform.position = GameObject.Find("RfeerencePos").transform.position;
            GameObject.Find("Main Camera").transform.rotation = GameObject.Find("RfeerencePos").transform.rotation;
            camer1 = true;
        }
        else
        {
            camer1 = false;
            GameObject.Find("Main Camera").transform.localPosition = primCamerpos;
            GameObject.Find("Main Camera").transform.rotation = GameObject.Find("RfeerencePos2").transform.rotation;

        }

    }

    /// <summary>
    /// The ant or queen touched most recently, used by the follow and feed buttons.
    /// </summary>
    private GameObject followerAnt;

    private bool isFollow = false;

    private bool isfeed = false;
    /// <summary>
    /// Toggles follow mode. queenfollow, set on contact, picks whether the queen_KI or the AntBrain
    /// component receives the call. followerAnt must already have been set by a trigger.
    /// </summary>
    public void clicktoFolliw()
    {
        if (!isFollow)
        {
            if (!queenfollow)
            {
                followerAnt.GetComponent<AntBrain>().setModeFollowMode();
                isFollow = true;
            }
            else
            {
                followerAnt.GetComponent<queen_KI>().setModeFollowMode();
                isFollow = true;
            }


        }
        else if (!queenfollow)
        {
            followerAnt.GetComponent<AntBrain>().unsetModeFollowMode();
            isFollow = false;
        }
        else
        {
            followerAnt.GetComponent<queen_KI>().unsetModeFollowMode();
            isFollow = false;
        }
    }
    /// <summary>
    /// Acts only when the touched ant is tagged ant and its caste is nurse.
    /// </summary>
    public void clicktoFeedQueen()
    {
        if (followerAnt.tag == "ant" && followerAnt.GetComponent<AntBrain>().antcaste == "nurse")
        {

            followerAnt.GetComponent<AntBrain>().setFeedQueen();

        }



    }

    /// <summary>
    /// True while a touched follow candidate is being range-checked in Update.
    /// </summary>
    private bool detectDistance = false;

    private bool queenfollow;
    public void clicktoUNFolliw()
    {

    }

    private GameObject targetSpider;
    private GameObject enemyInsect;

    private bool isenemy = false;
    private GameObject healrth;
    private GameObject pheromondes;
    /// <summary>
    /// Drops a pheromone at the player aimed at the sugar source last touched. PheromonPointTo must
    /// be non-null.
    /// </summary>
    public void setPheromon()
    {
        GameObject phermon = Instantiate(GameObject.Find("Pheromon"));
        phermon.transform.position = gameObject.transform.position;
        phermon.GetComponent<PheromonBehaviour>().targetpositon = PheromonPointTo.transform.position;
        phermon.GetComponent<PheromonBehaviour>().tartegeGameObjct = PheromonPointTo;
        phermon.GetComponent<PheromonBehaviour>().isprefab = false;



    }

    /// <summary>
    /// Invoked 4 seconds after touching the queen, to hide her status panel.
    /// </summary>
    private void stopshowing()
    {

        GameObject.Find("TextU").GetComponent<Text>().text = string.Empty;
        animalstatus.SetActive(false);
    }



    /// <summary>
    /// Reached from releaseManidbula while a touched object is waiting to be grabbed. Each tag
    /// attaches the object at the named mandible point and turns off its physics so it moves with
    /// the body.
    /// </summary>
    public void getZucker()
    {
        if (target.tag == "zuckercube" || target.tag == "berry")
        {
            float offset = 5.8f;
            if (target.tag == "berry")
            {
                offset = 4.5f;
            }
            target.transform.position = GameObject.Find("manibulapos").transform.position;
            target.transform.SetParent(gameObject.transform);
            target.GetComponent<Collider>().enabled = false;
            target.GetComponent<Rigidbody>().isKinematic = true;
            target.GetComponent<Rigidbody>().useGravity = false;
            mandiblebussy = true;

            // Adds 20 only at 80 or below, so food stays at most 100. 80 becomes 100, while 81
            // stays 81.
            if (food <= 80)
            {
                food += 20;

            }

            helath = 100;


        }



        // Eggs and larvae are carried with the body's rotation, and picking one up also toggles
        // the camera pose; dropping it toggles the pose back.
        if (target.gameObject.tag == "egg" || target.gameObject.tag == "larva")
        {
            target.transform.position = GameObject.Find("manibulapos").transform.position;
            target.transform.rotation = transform.rotation;
            target.transform.SetParent(gameObject.transform);
            setUpadatflag();

            target.GetComponent<Collider>().enabled = false;
            target.GetComponent<Rigidbody>().isKinematic = true;
            target.GetComponent<Rigidbody>().useGravity = false;
            mandiblebussy = true;



        }
        // Prey is not attached right away. stopani2 attaches it 0.1 seconds later, after the
        // attack animation has started, and the prey still gives 70 food, up to 100.
        if (target.gameObject.tag == "spidercube")
        {


            flag = false;
            GameObject.Find("TextU").GetComponent<Text>().text = "Protein: Larva food";
            GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_attack");

            target.GetComponent<Rigidbody>().useGravity = false;
            target.GetComponent<Rigidbody>().isKinematic = true;
            target.GetComponent<Collider>().enabled = false;
            Invoke("stopani2", 0.1f);

            food = Mathf.Min(food + 70, 100);
            helath = 100;
        }

        // After any grab, the next press of the release button drops the object instead of
        // grabbing again.
        GameObject.Find("buttonget").GetComponent<Button>().enabled = false;
        GameObject.Find("buttonget").GetComponent<Image>().enabled = false;
        isobjecttograb = false;

    }


    /// <summary>
    /// Shows the enemy panel while the registered enemy is within 18 units. A living enemy shows
    /// health / startHealth, so 30 of 60 is 0.5. A dead one shows foodsize / startsize. Farther
    /// away, the panel hides and the enemy is forgotten.
    /// </summary>
    private void updateProgressUi()
    {
        if (isenemy && targetSpider != null)
        {
            if (Vector3.Distance(targetSpider.transform.position, transform.position) <= 18)
            {
                enemystatus.SetActive(true);

                if (targetSpider.tag == "spider" || targetSpider.tag == "mantis")
                {
                    if (!targetSpider.GetComponent<insectAI>().isdead)
                    {
                        GameObject.Find("enemy_info_text").GetComponent<Text>().text = targetSpider.GetComponent<insectAI>().insectname + " health:";
                        GameObject.Find("fill_enemy_health").GetComponent<GuiProgressBarUI>().Value = (float)targetSpider.GetComponent<insectAI>().health / targetSpider.GetComponent<insectAI>().startHealth;
                    }
                    else
                    {
                        GameObject.Find("enemy_info_text").GetComponent<Text>().text = "Dead " + targetSpider.GetComponent<insectAI>().insectname + ": protein amount:";
                        GameObject.Find("fill_enemy_health").GetComponent<GuiProgressBarUI>().Value = (float)targetSpider.GetComponent<insectAI>().foodsize / targetSpider.GetComponent<insectAI>().startsize;

                    }


                }


            }
            else
            {
                enemystatus.SetActive(false);
                isenemy = false;
            }

        }

    }
    /// <summary>
    /// Checks run in sequence, so a single contact can match several blocks, such as the queen
    /// delivery and the queen status panel.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // Delivering held sugar or a berry to the queen destroys it and adds 20 queen food when
        // she is at 100 or below. So 100 becomes 120.
        if (col.gameObject.tag == "queen" && target != null)
        {
            if (target.gameObject.tag == "zuckercube" || target.gameObject.tag == "berry")
            {
                releaseManidbulaDonner();
                audio.Play();
                if (col.gameObject.GetComponent<queen_KI>().food <= 100)
                {
                    col.gameObject.GetComponent<queen_KI>().food += 20;
                }
            }


        }

        // While one follows, it stays the follower.
        if (col.gameObject.tag == "ant" && !isFollow)
        {
            followerAnt = col.gameObject;
            queenfollow = false;
            detectDistance = true;
            GameObject.Find("btnFollow").GetComponent<Image>().enabled = true;
            GameObject.Find("btnFollow").GetComponent<Button>().enabled = true;
        }
        // The queen's panel is shown even while something already follows. Only the follower
        // choice is locked.
        if (col.gameObject.tag == "queen")
        {
            if (!isFollow)
            {
                followerAnt = col.gameObject;
                queenfollow = true;
                detectDistance = true;
                GameObject.Find("btnFollowqueen").GetComponent<Image>().enabled = true;
                GameObject.Find("btnFollowqueen").GetComponent<Button>().enabled = true;
            }
            animalstatus.SetActive(true);
            animalstatus.GetComponent<Text>().text = "Queen";
            GameObject.Find("food_text").GetComponent<UnityEngine.UI.Text>().text = "Food";
            GameObject.Find("health_text").GetComponent<UnityEngine.UI.Text>().text = "Health";
            // For the queen, enom2 shows food and enom shows health. For a larva, both bars show
            // protein.
            GameObject.Find("enom2").GetComponent<GuiProgressBarUI>().Value = col.GetComponent<queen_KI>().food / 100f;
            GameObject.Find("enom").GetComponent<GuiProgressBarUI>().Value = col.GetComponent<queen_KI>().heleath / 100f;

            Invoke("stopshowing", 4f);
        }

        if (col.gameObject.tag == "larva")
        {
            animalstatus.SetActive(true);
            animalstatus.GetComponent<Text>().text = "Larva ";
            GameObject.Find("food_text").GetComponent<UnityEngine.UI.Text>().text = "Protein";
            GameObject.Find("health_text").GetComponent<UnityEngine.UI.Text>().text = "Growth";
            GameObject.Find("enom").GetComponent<GuiProgressBarUI>().Value = col.gameObject.GetComponent<larvae>().protein / 100f; ;
            GameObject.Find("enom2").GetComponent<GuiProgressBarUI>().Value = col.gameObject.GetComponent<larvae>().protein / 100f;

            // Delivering held prey to a larva consumes it and adds 50 protein when protein is 100
            // or below, so the result can reach 150.
            if (target != null && target.gameObject.tag == "spidercube")
            {
                releaseManidbulaDonner();

                if (col.gameObject.GetComponent<larvae>().protein <= 100)
                {
                    col.gameObject.GetComponent<larvae>().protein += 50;
                }
            }

        }


        if (!mandiblebussy)
        {

            if (col.gameObject.tag == "spider")
            {

            }

            // Touching a spider or mantis with an empty mandible costs 5 health and registers it
            // as the current enemy.
            if (col.gameObject.tag == "spider" || col.gameObject.tag == "mantis")
            {
                helath -= 5;
                targetSpider = col.gameObject;
                isenemy = true;
            }
        }

        if (!mandiblebussy)
        {




            // Touching a sugar source freezes input, remembers it for the pheromone buttons, and
            // has reset() hand over a new sugar cube 5 seconds later.
            if (col.gameObject.tag == "zucker")
            {
                flag = false;
                obj = "zucker";
                GameObject.Find("btnPh").GetComponent<Image>().enabled = true;
                PheromonPointTo = col.gameObject;
                Invoke("reset", 5f);

            }

            if (col.gameObject.tag == "rock")
            {
                // Each contact removes 10 from the rock size, whether or not the forward ray below
                // hits. So 100 becomes 90, and the hint reads 90/100.
                col.gameObject.GetComponent<Rock>().size -= 10;
                RaycastHit hit;
                Ray ray;
                ray = new Ray(transform.position + transform.forward * 3.5f, transform.forward);
                if (Physics.Raycast(ray, out hit, 1.3f))
                {
                    if (hit.transform.gameObject.tag == "rock")
                    {
                        flag = false;
                        obj = "rock";
                        rock = col.gameObject;
                        GameObject.Find("TextU").GetComponent<texthint>().showText("Take the dirt out " + col.gameObject.GetComponent<Rock>().size + "/100");
                        GameObject.Find("Buttonother").GetComponent<Button>().enabled = true;
                        GameObject.Find("Buttonother").GetComponent<Image>().enabled = true;
                        GameObject.Find("Text123").GetComponent<Text>().enabled = true;
                        // The spot 7 units ahead where getAntforGrub later sends a nurse ant.
                        objectforAnt = transform.position + transform.forward * 7;
                        Invoke("reset", 5f);

                    }
                }
                else
                {

                }
            }

            // A dead enemy pulls the player 1.4 units forward and turns it to face the body.
            // reset() then supplies a carried protein object.
            if (col.gameObject.tag == "spider" || col.gameObject.tag == "mantis")
            {
                if (col.gameObject.GetComponent<insectAI>().isdead)
                {
                    flag = false;

                    obj = "spider_dead";
                    transform.position += transform.forward * 1.4f;
                    transform.rotation = Quaternion.LookRotation(col.transform.position - transform.position);



                    Invoke("reset", 5f);
                }


            }
            // Simply touching sugar or a berry already gives 70 food, up to 100, and full health,
            // before it is ever picked up.
            if (col.gameObject.tag == "zuckercube" || col.gameObject.tag == "berry")
            {
                target = col.gameObject;

                GameObject.Find("buttonget").GetComponent<Button>().enabled = true;
                GameObject.Find("buttonget").GetComponent<Image>().enabled = true;
                isobjecttograb = true;
                food = Mathf.Min(food + 70, 100);
                helath = 100;

            }
            // For a larva, the grab hint also shows its current protein out of 100.
            if (col.gameObject.tag == "egg" || col.gameObject.tag == "larva")
            {
                target = col.gameObject;

                GameObject.Find("buttonget").GetComponent<Button>().enabled = true;
                GameObject.Find("buttonget").GetComponent<Image>().enabled = true;
                if (col.tag == "larva")
                {
                    GameObject.Find("TextU").GetComponent<Text>().text = "Larva: " + col.GetComponent<larvae>().protein + "/100 Protein";
                }
                isobjecttograb = true;

            }

            if (col.gameObject.tag == "spidercube")
            {
                target = col.gameObject;

                GameObject.Find("buttonget").GetComponent<Button>().enabled = true;
                GameObject.Find("buttonget").GetComponent<Image>().enabled = true;
                isobjecttograb = true;

            }


        }
    }


    GameObject finalpheromondest;

    /// <summary>
    /// Makes the sugar source that the player last touched the destination of the trail.
    /// </summary>
    public void setAsPhermonDest()
    {
        finalpheromondest = PheromonPointTo;
    }

    /// <summary>
    /// Does nothing until setAsPhermonDest has stored a non-null source.
    /// </summary>
    public void setPheromonTrail()
    {
        if (finalpheromondest != null)
        {
            Debug.Log("isclicked");
            GameObject phermon = Instantiate(GameObject.Find("Pheromon"));
            phermon.transform.position = gameObject.transform.position;
            phermon.GetComponent<PheromonBehaviour>().targetpositon = finalpheromondest.transform.position;
            phermon.GetComponent<PheromonBehaviour>().tartegeGameObjct = finalpheromondest;
            phermon.GetComponent<PheromonBehaviour>().isprefab = false;

        }
        else
        {
        }


    }
    #region manipulate_object_with_monipular
    /// <summary>
    /// The single object the mandible refers to, whether touched, about to be grabbed or carried.
    /// </summary>
    GameObject target;
    private bool isobjecttograb;
    Vector3 objectforAnt;
    GameObject rock;
    GameObject PheromonPointTo;

    /// <summary>
    /// Searches only the direct children of this object's transform by name, and returns null when
    /// none matches.
    /// </summary>
    GameObject FindChild(string pRoot, string pName)
    {

        Transform root = gameObject.GetComponent<Transform>();

        foreach (Transform tR in root)
        {

            if (tR.gameObject.name == pName)
            {

                return tR.gameObject;

            }

        }

        return null;
    }

    /// <summary>
    /// Main action button. It first deals 5 damage to a registered spider or mantis. Then it either
    /// drops what is held or, when something touched is waiting, grabs it through getZucker.
    /// </summary>
    public void releaseManidbula()
    {
        if (releaseisokay)
        {
            GameObject.Find("attcksound").GetComponent<AudioSource>().Play();
            if (isenemy && targetSpider != null)
            {
                if (targetSpider.tag == "spider")
                {
                    targetSpider.GetComponent<insectAI>().health -= 5;

                }
                if (targetSpider.tag == "mantis")
                {
                    targetSpider.GetComponent<insectAI>().health -= 5;

                }


            }

            if (!isobjecttograb)
            {

                GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_attack");

                releaseisokay = false;
                flag = false;

                // Input and further presses stay locked for one second, until stopani.
                Invoke("stopani", 1f);
                if (target != null)
                {
                    // Stones come from Instantiate of the scene object stone, which Unity names
                    // stone(Clone). They are destroyed instead of dropped.
                    if (target.name != "stone(Clone)")
                    {


                        // The dropped object is set 3.8 units ahead and 1.3 units up before
                        // physics is switched back on.
                        target.transform.position += transform.forward * 3.8f + new Vector3(0, 1.3f, 0);
                        target.GetComponent<Rigidbody>().useGravity = true;
                        target.gameObject.GetComponent<Collider>().enabled = true;
                        target.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                        if (target.tag == "larva")
                        {
                            GameObject.Find("TextU").GetComponent<Text>().text = string.Empty;
                        }
                        if (target.tag == "egg" || target.tag == "larva")
                        {
                            setUpadatflag();
                        }
                        target.transform.SetParent(null);
                    }
                    else
                    {
                        Destroy(target);
                    }
                }
                target = null;
                mandiblebussy = false;
                GameObject.Find("TextU").GetComponent<Text>().text = string.Empty;

            }
            else
            {
                getZucker();

            }


        }


    }

    void stopani()
    {
        GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_idle");
        flag = true;
        releaseisokay = true;

    }

    /// <summary>
    /// Runs 0.1 seconds after the prey grab. It needs target to still exist when it attaches it.
    /// </summary>
    void stopani2()
    {
        GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_idle");
        flag = true;
        target.transform.position = GameObject.Find("manibulapos").transform.position;
        target.transform.SetParent(gameObject.transform);
        mandiblebussy = true;

    }

    /// <summary>
    /// Consumes the held object on delivery, and locks input for 1.5 seconds through stopani.
    /// </summary>
    public void releaseManidbulaDonner()
    {

        GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_attack");

        flag = false;
        Invoke("stopani", 1.5f);
        Destroy(target);
        target = null;

        mandiblebussy = false;
    }


    /// <summary>
    /// Requires at least 60 health and 70 food, and costs 10 food and 5 health.
    /// </summary>
    public void layegg()
    {
        if (helath >= 60 && food >= 70)
        {
            GameObject.Find("antplayer").GetComponent<Animation>().Play("recluse_spider_attack");
            Invoke("resetani", 2f);

            GameObject egg = Instantiate(GameObject.Find("egg"));
            // Random.Range with integers excludes the maximum, so x shifts by -2 to 1 and z by 0
            // to 1 behind the body.
            egg.transform.position = transform.position + transform.forward * -2.5f + new Vector3(Random.Range(-2, 2), 0, Random.Range(0, 2));
            egg.GetComponent<egg>().prefab = false;
            food -= 10;
            helath -= 5;

            GameObject.Find("HintText").GetComponent<texthint>().showText("Your spider laied a new eeg. Search for food to feed the larvas");
        }

    }

    /// <summary>
    /// Finishes whichever delayed action obj names. The sugar, rock and dead-enemy cases each hand
    /// the player a new clone and restore input.
    /// </summary>
    void reset()
    {
        if (obj == "zucker")
        {
            target = Instantiate(GameObject.Find("zucarcube"));
            target.transform.position = GameObject.Find("manibulapos").transform.position;
            target.transform.SetParent(gameObject.transform);
            target.GetComponent<Rigidbody>().useGravity = false;
            target.GetComponent<Rigidbody>().isKinematic = true;
            target.GetComponent<Collider>().enabled = false;
            if (pheromdestbtn != null)
            {
                pheromdestbtn.SetActive(false);
            }
            // Nulled after the first sugar pickup, so later pickups skip this step.
            pheromdestbtn = null;
            mandiblebussy = true;
            flag = true;
        }
        if (obj == "rock")
        {

            target = Instantiate(GameObject.Find("stone"));
            // The stone is parented 3.8 units ahead, with its physics settings left unchanged.
            target.transform.position = gameObject.transform.position + 3.8f * transform.forward;
            target.transform.SetParent(gameObject.transform);
            mandiblebussy = true;
            GameObject.Find("Buttonother").GetComponent<Button>().enabled = false;
            GameObject.Find("Buttonother").GetComponent<Image>().enabled = false;
            GameObject.Find("Text123").GetComponent<Text>().enabled = false;

            flag = true;
        }

        if (obj == "spider_dead")
        {
            GameObject.Find("TextU").GetComponent<Text>().text = "Protein: Larva food";
            target = Instantiate(GameObject.Find("spiderobj"));
            target.transform.position = GameObject.Find("manibulapos").transform.position;
            target.transform.SetParent(gameObject.transform);
            target.GetComponent<Rigidbody>().useGravity = false;
            target.GetComponent<Rigidbody>().isKinematic = true;
            target.GetComponent<Collider>().enabled = false;
            mandiblebussy = true;
            isenemy = false;
            enemystatus.SetActive(false);
            flag = true;
        }

        if (obj == "spider_alive")
        {

            flag = true;
        }




        // Runs for every case, so the pending action is cleared and the animal panel and audio
        // stop.
        obj = string.Empty;
        animalstatus.SetActive(false);
        audio.Stop();
    }

    #endregion
    #region specialability
    /// <summary>
    /// Picks random ants until it finds a nurse in mode 1, then sends it to objectforAnt with mode
    /// 11. If there is no such ant, none is sent.
    /// </summary>
    public void getAntforGrub()
    {
        // Every object tagged ant must carry an AntBrain component, because each one is inspected.
        GameObject[] antlist = GameObject.FindGameObjectsWithTag("ant");
        bool searching = true;
        int index = 1;
        // This check guarantees the random loop below ends. With four ants and one eligible nurse,
        // it takes about four draws on average.
        if (!System.Array.Exists(antlist, a => a.GetComponent<AntBrain>().antcaste == "nurse" && a.GetComponent<AntBrain>().mode == 1))
        {
            return;
        }
        while (searching)
        {
            index = Random.Range(0, antlist.Length);
            if (antlist[index].GetComponent<AntBrain>().antcaste == "nurse" && antlist[index].GetComponent<AntBrain>().mode == 1)
            {
                searching = false;
            }
        }
        // The target position is written before the mode is switched to 11.
        antlist[index].GetComponent<AntBrain>().grubPos = objectforAnt;
        antlist[index].GetComponent<AntBrain>().mode = 11;

    }
    #endregion
}
