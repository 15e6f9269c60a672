/*
 * Drives the player robot. Update reads the cross-platform "FireBullets" and "FireMissile"
 * buttons, fires particle bullets, missiles and a damage raycast from the camera, and runs a
 * one-time level 1 tutorial reveal of the controls. GroundShootingMode switches between the follow
 * camera and an aiming camera parented to the body; while aiming, FixedUpdate points the gun and
 * crosshair at what the camera sees, and LateUpdate turns the body to match the camera. The
 * transforming flag is a shared lock: stomping and the timed switch to the plane set it, and until
 * it clears, further stomps, plane transforms and aim toggles are ignored. Start also fills the
 * rescue counter labels from the current level.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float touchSmoothing = 0.02f;
    public float lerpSmoothing = 0.2f;
    public float minOrbitY = -20f;
    public float maxOrbitY = 80f;
    public GameObject trans_btn ;

    public GameObject power;

    public Transform mainCam;
    public GameObject touchPannal, crossHair, gunMesh;
    public ParticleSystem muzzle;
    public Transform bulletSpawnPoint;
    public GameObject fireButton, stompButton;
    public Button fireModeBtn;
    public GameObject missileButton;
    public Transform playerUperBody, playerUperArm;
    public Transform dumyUperRotation;
    public Transform[] camTargetObject;
    public Vector3 uperBodyRotation, uperArmRotation;
    public ParticleSystem bullets;
    public float fireRate = 5f;
    public float fireRateSound = .2f;
    public float missileRate = 2f;
    public GameObject planeBtn, carBtn, robotBtn;
    public GameObject robotControlles, planeControlles;
    public Transform normalCam, planeCam;
    public GameObject missile;
    public float camShakeBackSpeed;
    public GameObject transformer;
    public GameObject[] disableControlles;
    public Sprite overRideSprite;
    public AudioClip stompSound;
    public GameObject stompObj;
    public AudioClip leftFootStep, rightFootStep;
    public GameObject carPlayer;
    public GameObject jumpBtn,TouchPadForOrbitMode;
    /// <summary>
    /// shootingMode is true while the aiming camera is active. groundShooting remembers whether the
    /// fire button was held last frame, so bullets and muzzle start once per press and stop once
    /// per release.
    /// </summary>
    bool shootingMode, groundShooting;
    ThirdPersonUserControl tpu;
    ThirdPersonCharacter tpc;
    PlaneController planeController;
    Rigidbody rb;
    CapsuleCollider capsuleCollider;
    Animator anime;
    RaycastHit hit;
    float orbitX, orbitY, tempX, tempY;
    /// <summary>
    /// Game times before which the next missile (nextFireTime) or the next bullet sound and raycast
    /// (nextFireTimeSound) are not allowed.
    /// </summary>
    float nextFireTime, nextFireTimeSound;
    Camera camComponent;
    bool useSmoothFollow = true;
    ParticleSystem.EmissionModule bulletFireRate;
    /// <summary>
    /// A Unity layer mask with bits 0 and 9 set, so the aiming raycast in FixedUpdate only sees
    /// objects on layers 0 and 9.
    /// </summary>
    int layerMask = 0b1000000001;
	/// <summary>
	/// Lock held from PlaneTransform until the component is re-enabled, and from Stomping until
	/// UnStomp.
	/// </summary>
	bool transforming;
	AudioSource myAudio;
    public bool isJoyStickTutorialCompleted=false;
    public Text TotalRescue, RescueCount;
    private int totalPlayerTargetCount;
    public GameObject arrow3, arrow4;

    public GameObject JoyStickAnimation;
    public bool isTutorailComplete = false;
	/// <summary>
	/// ActuallTransform disables this component, so this runs when it is turned back on. It clears
	/// the lock and shows the controls that PlaneTransform hid.
	/// </summary>
	void OnEnable()
	{
		transforming = false;
		EnableAllControlles();
	}
	// Use this for initialization
	void Start ()
    {
		fireModeBtn.gameObject.SetActive(true);
        // Reset on every Start, so the level 1 control reveal in Update can run once in each scene
        // load.
        isJoyStickTutorialCompleted = false;
		tpu = GetComponent<ThirdPersonUserControl>();
		tpc = GetComponent<ThirdPersonCharacter>();
		planeController = GetComponent<PlaneController>();
		rb = GetComponent<Rigidbody>();
		capsuleCollider = GetComponent<CapsuleCollider>();
		anime = GetComponent<Animator>();
		myAudio = GetComponent<AudioSource>();
        // The Camera component sits two levels below mainCam, on the first child of its first
        // child. FixedUpdate needs it to project hit points to screen space.
        camComponent = mainCam.GetChild(0).GetChild(0).GetComponent<Camera>();

        bulletFireRate = bullets.emission;
        // Particle emission rate for the bullet stream, separate from the fireRateSound timer that
        // spaces raycasts and sounds.
        bulletFireRate.rate = fireRate;
        
        SetFireValue();
        setTotalCount();
        Invoke("SaveCurrentData", 0.1f);
    }

    private void setTotalCount()
    {
        

        // Copies Objectives into noOfkills, which DecreaseTotalCount later uses as the starting
        // value.
        GameManager.Instance.noOfkills =GameManager.Instance.Objectives;

        Debug.Log("Total objective  is " + totalPlayerTargetCount);
        // Each level from 1 to 15 sets its own total and starting count. Levels 1 and 2 show 0,
        // and later levels show the count equal to the total. For any other level number both
        // labels keep their current text.
        if (GameManager.Instance.CurrentLevel == 1)
        {
            
            TotalRescue.text = "/1";
            RescueCount.text = "0";
            Debug.Log("called  of 2222");
        }
        if (GameManager.Instance.CurrentLevel == 2)
        {
            
            TotalRescue.text = "/3";
            RescueCount.text = "0";
            Debug.Log("called  of 2222");
        }
        if (GameManager.Instance.CurrentLevel == 3)
        {
            
            TotalRescue.text = "/3";
            RescueCount.text = "3";
            Debug.Log("called  of 3333");

        }
        if (GameManager.Instance.CurrentLevel == 4)
        {
            
            TotalRescue.text = "/3";
            RescueCount.text = "3";
        }
        if (GameManager.Instance.CurrentLevel == 5)
        {
            
            TotalRescue.text = "/6";
            RescueCount.text = "6";
        }
        if (GameManager.Instance.CurrentLevel == 6)
        {
          
            TotalRescue.text = "/4";
            RescueCount.text = "4";
        }
        if (GameManager.Instance.CurrentLevel == 7)
        {
           
            TotalRescue.text = "/5";
            RescueCount.text = "5";
        }
        if (GameManager.Instance.CurrentLevel == 8)
        {
           
            TotalRescue.text = "/4";
            RescueCount.text = "4";
        }
        if (GameManager.Instance.CurrentLevel == 9)
        {
           
            TotalRescue.text = "/6";
            RescueCount.text = "6";
        }
        if (GameManager.Instance.CurrentLevel == 10)
        {
            
            TotalRescue.text = "/4";
            RescueCount.text = "4";
        }
        if (GameManager.Instance.CurrentLevel == 11)
        {
           
            TotalRescue.text = "/1";
            RescueCount.text = "1";
        }
        if (GameManager.Instance.CurrentLevel == 12)
        {
            
            TotalRescue.text = "/6";
            RescueCount.text = "6";
        }
        if (GameManager.Instance.CurrentLevel == 13)
        {
          
            TotalRescue.text = "/5";
            RescueCount.text = "5";
        }
        if (GameManager.Instance.CurrentLevel == 14)
        {
           
            TotalRescue.text = "/7";
            RescueCount.text = "7";

        }
        if (GameManager.Instance.CurrentLevel == 15)
        {
            
            TotalRescue.text = "/6";
            RescueCount.text = "6";
        }

    }

    public void DecreaseTotalCount()
    {
        // Shows noOfkills minus Objectives. For example, if setTotalCount copied 3 and Objectives
        // has since dropped to 1, the label reads 2.
        RescueCount.text = "" + (GameManager.Instance.noOfkills - GameManager.Instance.Objectives);
        Debug.Log("DecreaseTotalCount with " + (GameManager.Instance.noOfkills - GameManager.Instance.Objectives));
        Debug.Log("Total objective  are " + GameManager.Instance.noOfkills);
    }

    void SetFireValue()
    {
        // Gun levels 1, 2 and 3 set bullet damage 5, 6 and 8. Any other stored value, including the
        // missing-key default of 0, leaves the damage set on the prefab.
        if (PlayerPrefs.GetInt("gunLevel") == 3)
        {
            bullets.GetComponent<BulletScript>().damage = 8f;
        }
        else if (PlayerPrefs.GetInt("gunLevel") == 2)
        {
            bullets.GetComponent<BulletScript>().damage = 6f;
        }
        else if (PlayerPrefs.GetInt("gunLevel") == 1)
        {
            bullets.GetComponent<BulletScript>().damage = 5f;
        }


    }
    void CloseJoyStickAnimation()
    {
        JoyStickAnimation.SetActive(false);
    }

    /// <summary>
    /// Scheduled 3 s after the level 1 reveal in Update. It makes every button in Transformation's
    /// DisableControlOfButtons array interactable again, including indexes 2 to 4, which
    /// GroundShootingMode turned off.
    /// </summary>
    void EnableButtonsAfterDelay()
    {
        Button[] Buttons;
        Buttons = FindObjectOfType<Transformation>().DisableControlOfButtons;
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].interactable = true;
        }
    }
    // Update is called once per frame
    void Update ()
    {
        if (CrossPlatformInputManager.GetButton("FireBullets"))
        {
            arrow4.SetActive(false);
            // Runs on the first frame fire is held in level 1. It makes the joystick, excavator
            // fire button and the car controls visible and clickable through their CanvasGroups,
            // shows the joystick hint for 3 s and re-enables the locked buttons after 3 s. The
            // flag set below keeps it from repeating.
            if (!isJoyStickTutorialCompleted && GameManager.Instance.CurrentLevel == 1)
            {
                 FindObjectOfType<Transformation>().PlayerJoyStick.GetComponent<CanvasGroup>().alpha = 1f;
                    FindObjectOfType<Transformation>().PlayerJoyStick.GetComponent<CanvasGroup>().interactable = true;
                    FindObjectOfType<Transformation>().PlayerJoyStick.GetComponent<CanvasGroup>().blocksRaycasts = true;

                FindObjectOfType<Transformation>().ExcavatorFireButton.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().ExcavatorFireButton.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().ExcavatorFireButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
                FindObjectOfType<Transformation>().RccLeftJoyStick.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().RccLeftJoyStick.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().RccLeftJoyStick.GetComponent<CanvasGroup>().blocksRaycasts = true;
                FindObjectOfType<Transformation>().RccRightJoyStick.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().RccRightJoyStick.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().RccRightJoyStick.GetComponent<CanvasGroup>().blocksRaycasts = true;
                FindObjectOfType<Transformation>().RCCgasBtn.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().RCCgasBtn.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().RCCgasBtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                FindObjectOfType<Transformation>().RCCbreakBtn.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().RCCbreakBtn.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().RCCbreakBtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                FindObjectOfType<Transformation>().RCCleft.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().RCCleft.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().RCCleft.GetComponent<CanvasGroup>().blocksRaycasts = true;
                FindObjectOfType<Transformation>().RCCright.GetComponent<CanvasGroup>().alpha = 1f;
                FindObjectOfType<Transformation>().RCCright.GetComponent<CanvasGroup>().interactable = true;
                FindObjectOfType<Transformation>().RCCright.GetComponent<CanvasGroup>().blocksRaycasts = true;

                Invoke("EnableButtonsAfterDelay",3f);

                    JoyStickAnimation.SetActive(true);
                    isJoyStickTutorialCompleted = true;
                    Invoke("CloseJoyStickAnimation", 3f);
                
            }
            Debug.Log("Firing is  is ON--------");
            // Edge detection: the particle systems start only on the frame firing begins, not on
            // every frame it is held.
            if (!groundShooting)
            {
                groundShooting = true;
                if (anime != null)
                {
                    anime.SetBool("Shoot", true);
                }
                bullets.Play();
                muzzle.Play();
            }
        }
        else if (groundShooting)
        {
            groundShooting = false;
            if (anime != null)
            {
                anime.SetBool("Shoot", false);
            }
            bullets.Stop();
            muzzle.Stop();
            // Moves the spawn point's first child back to the spawn point's own position when
            // firing stops.
            bulletSpawnPoint.GetChild(0).localPosition = Vector3.zero;
        }

        // Damage does not come from the particles. While fire is held, a ray from the camera is
        // cast at most once per fireRateSound period, and the hit object's tag decides the damage.
        if (CrossPlatformInputManager.GetButton("FireBullets"))
        {
            Debug.Log("Firing is ON--------");
            if (Time.time > nextFireTimeSound)
            {
                nextFireTimeSound = Time.time;
                if (mainCam.GetComponent<ShakeObject>())
                {
                    
                    mainCam.GetComponent<ShakeObject>().ShakeCamera(0.025f, 0.1f);
                }

                // No distance limit and no layer mask, unlike the aiming ray in FixedUpdate, so
                // this ray can hit objects on any layer.
                if (Physics.Raycast(mainCam.position, mainCam.forward, out hit, Mathf.Infinity))
                {
                    if (hit.transform.CompareTag("Enemy"))
                    {
                        Debug.Log("Collision with Enemy TAg -------");
                        // With DontRequireReceiver, targets without an ApplyDamage method give no
                        // error. Ground enemies then lose 10 health and planes lose 50.
                        hit.transform.gameObject.SendMessage("ApplyDamage", SendMessageOptions.DontRequireReceiver);
                        if (hit.transform.gameObject.GetComponent<EnemyFireGrounded>())
                        {
                            hit.transform.gameObject.GetComponent<EnemyFireGrounded>().ReduceEnemyHealth(10);
                           
                            
                        }
                        else if (hit.transform.gameObject.GetComponent<PlaneScript>())
                        {
                            hit.transform.gameObject.GetComponent<PlaneScript>().ReduceEnemyHealth(50);
                        }
                    }
                    else if (hit.transform.CompareTag("car"))
                    {
                        Debug.Log("GameObject hit by ray " + hit.transform.gameObject);
                        // For "car" targets, the health script is looked up at a fixed path: the
                        // third child of the first child.
                        hit.transform.GetChild(0).GetChild(2).gameObject.GetComponent<EnemyFireGrounded>().ReduceEnemyHealth(10);
                    }
                    else if (hit.transform.CompareTag("Blocks"))
                    {
                        Debug.Log("GameObject hit by ray is  " + hit.transform.gameObject);
                        hit.transform.gameObject.GetComponent<DestroyBlocks>().DestroyBlocksObject();
                    }
                    else
                    {
                        Debug.Log("Collision with game object whose name is  -------" + hit.transform.gameObject.name);
                    }

                }
                bullets.GetComponent<AudioSource>().Play();
                // After the reset to Time.time just above, this pushes nextFireTimeSound one
                // period ahead, so consecutive shots are spaced fireRateSound apart.
                nextFireTimeSound += fireRateSound;
            }
        }

        // GetButtonDown fires at most one missile per press, and only when the missileRate
        // interval has passed.
        if (CrossPlatformInputManager.GetButtonDown("FireMissile"))
        {
            if (Time.time > nextFireTime)
            {
                nextFireTime = Time.time;
                mainCam.GetComponent<ShakeObject>().ShakeCamera(0.05f, 0.2f);
                Instantiate(missile,bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                // The missile timer uses the same pattern: a second missile needs more than
                // missileRate seconds after the first.
                nextFireTime += missileRate;
            }
        }

        // Pulls the camera's local offset, pushed out by ShakeObject, back toward the mount point.
        // For example, with camShakeBackSpeed 10 and a 0.02 s frame, each frame removes a fifth of
        // the remaining offset.
        if (shootingMode)
        {
            mainCam.localPosition = new Vector3(Mathf.Lerp(mainCam.localPosition.x, 0f, Time.deltaTime * camShakeBackSpeed), 
				Mathf.Lerp(mainCam.localPosition.y, 0f, Time.deltaTime * camShakeBackSpeed), 
				Mathf.Lerp(mainCam.localPosition.z, 0f, Time.deltaTime * camShakeBackSpeed));
        }

    }

    void FixedUpdate(){
        if (shootingMode)
        {
            // Points the crosshair, bullet spawn and gun at the hit point each physics step. If
            // nothing on the masked layers is hit, they keep their last aim.
            if (Physics.Raycast(mainCam.position, mainCam.forward, out hit, 10000, layerMask))
            {
                crossHair.GetComponent<RectTransform>().position = camComponent.WorldToScreenPoint(hit.point);
                bulletSpawnPoint.transform.LookAt(hit.point);
                gunMesh.transform.LookAt(hit.point);
                Vector3 from = mainCam.forward;
                Vector3 to = bulletSpawnPoint.transform.forward;

                // Vector3.Angle returns 0 to 180, so this is true when the spawn point has turned
                // more than 80 degrees away from the camera's forward. For example, 90 gives 90
                // and resets the aim, while 30 gives 150 and keeps it. The gun then goes back to
                // its rest pose.
                if (Mathf.Abs(Vector3.Angle(from, to) - 180) < 100)
                {
                    bulletSpawnPoint.localEulerAngles = Vector3.zero;
                    gunMesh.transform.localEulerAngles = new Vector3(265, 130, -140);
                }
            }
        }
     }

    
	void LateUpdate()
	{
		if (shootingMode)
		{
			// The arithmetic reduces to the dummy's x angle. For example, an x of 30 gives -10 +
			// 40 * 40 / 40 = 30, so the upper body tilts by the camera pitch that TouchSwipes
			// stored on the previous frame.
			uperBodyRotation = new Vector3 (uperBodyRotation.x, uperBodyRotation.y, -10 + (dumyUperRotation.eulerAngles.x - -10) * (40) / 40);
			playerUperBody.localEulerAngles = uperBodyRotation;
			playerUperArm.localEulerAngles = uperArmRotation;
			TouchSwipes ();
		}
	}

	/// <summary>
	/// Turns the whole player to the camera's yaw, and stores the camera's pitch on the dummy
	/// transform that LateUpdate reads on the next frame.
	/// </summary>
	void TouchSwipes()
	{
		orbitX = mainCam.eulerAngles.y;
		transform.rotation = Quaternion.Euler (0, orbitX, 0);
		orbitY = mainCam.eulerAngles.x;
		dumyUperRotation.eulerAngles = new Vector3 (orbitY, dumyUperRotation.eulerAngles.y, dumyUperRotation.eulerAngles.z);
	}

	/// <summary>
	/// Starts a 1.2 s transformation: controls are hidden, the first child is hidden and a sound
	/// plays. Calls made while the lock is held are ignored.
	/// </summary>
	public void PlaneTransform()
	{
		if(!transforming)
		{
			transforming = true;
			DisableAllControlles ();
			transformer.SetActive (true);
			transform.GetChild (0).gameObject.SetActive (false);
			myAudio.Play ();
			Invoke ("ActuallTransform", 1.2f);
		}
	}

	/// <summary>
	/// Switches the object to plane mode. The character scripts and animator are turned off and the
	/// plane controller and second child are turned on. The collider becomes a 3.5-long capsule
	/// along Z with no gravity, and the body is raised 0.5 to fit it. The camera moves to smooth
	/// follow, and this component disables itself, so Update and the other per-frame methods stop
	/// until it is re-enabled.
	/// </summary>
	void ActuallTransform()
	{
		transformer.SetActive (false);
		tpc.enabled = false;
		tpu.enabled = false;
		if (anime != null) 
		{
			anime.enabled = false;
		}
		planeController.enabled = true;
		transform.GetChild (1).gameObject.SetActive (true);
		planeBtn.SetActive (false);
		planeController.EnableRobotButton ();
		robotControlles.SetActive (false);
		rb.useGravity = false;
		rb.interpolation = RigidbodyInterpolation.None;
		capsuleCollider.direction = 2;
		capsuleCollider.height = 3.5f;
		capsuleCollider.center = new Vector3 (0, 0.5f, 0);
		transform.position = new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z);
		planeControlles.SetActive (true);
		crossHair.SetActive (true);
		mainCam.GetComponent<FollowCamera>().enabled = false;
		mainCam.GetComponent<CameraSmoothFollow> ().enabled = true;
		enabled = false;
	}

	public void EnablePlaneButton()
	{
		// Shows the plane button after 2 s. Entering aim mode cancels this pending call.
		Invoke ("Enable", 2f);
	}

	void Enable()
	{
		planeBtn.SetActive (true);
	}

	void DisableAllControlles()
	{
		foreach (GameObject controlles in disableControlles) 
		{
			controlles.SetActive (false);
		}
	}

	void EnableAllControlles()
	{
		foreach (GameObject controlles in disableControlles) 
		{
			controlles.SetActive (true);
		}
	}

	public void GroundShootingMode()
	{
        // Level 1 tutorial step that runs once. It locks buttons 2 to 4 of Transformation's array,
        // reveals the fire button and moves the hint from arrow3 to arrow4.
        if(GameManager.Instance.CurrentLevel==1 && arrow3 && !isTutorailComplete) { 
        fireModeBtn.transform.gameObject.SetActive(true);
        FindObjectOfType<Transformation>().DisableControlOfButtons[2].interactable = false;
        FindObjectOfType<Transformation>().DisableControlOfButtons[3].interactable = false;
        FindObjectOfType<Transformation>().DisableControlOfButtons[4].interactable = false;


        fireButton.GetComponent<CanvasGroup>().alpha = 1f;
        fireButton.GetComponent<CanvasGroup>().interactable = true;
        fireButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        arrow3.SetActive(false);
        arrow4.SetActive(true);
        isTutorailComplete = true;
        }
        // Toggles aim mode, but only when no stomp or transformation holds the lock.
        if (!transforming)
		{
			if (!shootingMode)
			{
				shootingMode = true;
				orbitX = transform.eulerAngles.y;
				orbitY = 0;
				CancelInvoke ("Enable");
				tpu.takeHorizontalInput = false;
				mainCam.GetComponent<FollowCamera> ().enabled = false;
				// The look script is reset before it is enabled, and the camera is parented to the
				// second target with zero offset, so aiming always starts from the mount's own
				// orientation.
				mainCam.GetComponent<SmoothMouseLook> ().ResetCam ();
				mainCam.GetComponent<SmoothMouseLook> ().enabled = true;
				mainCam.parent = camTargetObject [1];
				mainCam.localPosition = Vector3.zero;
				mainCam.localRotation = Quaternion.identity;
                if (anime != null)
                {
                    anime.SetBool("Aim", true);
                }
                touchPannal.SetActive (true);
				crossHair.SetActive (true);
                jumpBtn.SetActive(false);
                fireButton.SetActive (true);
				stompButton.SetActive (false);
               TouchPadForOrbitMode.SetActive(false);
                fireModeBtn.GetComponent<Image> ().overrideSprite = overRideSprite;
				// The missile button appears only when the stored "bazokaActivated" flag is
				// exactly 1. A missing key reads as 0 and keeps it hidden.
				if (PlayerPrefs.GetInt ("bazokaActivated") == 1) {
					missileButton.SetActive (true);
				}
				gunMesh.transform.GetChild (0).gameObject.SetActive (true);
                trans_btn.SetActive(false);
            }
			else
			{
				shootingMode = false;
				tpu.takeHorizontalInput = true;
				// Leaving aim mode unparents the camera, gives control back to FollowCamera and
				// re-centres the crosshair and the aim transforms.
				mainCam.parent = null;
				mainCam.GetComponent<SmoothMouseLook> ().enabled = false;
				mainCam.GetComponent<FollowCamera> ().enabled = true;
                if (anime != null)
                {
                    anime.SetBool("Aim", false);
                }
                touchPannal.SetActive (false);
				crossHair.SetActive (false);
				fireButton.SetActive (false);
				stompButton.SetActive (true);
				fireModeBtn.GetComponent<Image> ().overrideSprite = null;
				missileButton.SetActive (false);
                jumpBtn.SetActive(true);
                crossHair.GetComponent<RectTransform>().localPosition = Vector2.zero;
				dumyUperRotation.transform.localEulerAngles = Vector3.zero;
				bullets.transform.localEulerAngles = Vector3.zero;
				// The transform button comes back only if the Rescue component is not holding a
				// pick.
				if (!GetComponent<Rescue> ().pick) 
				{
					trans_btn.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Takes the lock and starts the stomp animation. The lock stays until UnStomp, 0.8 s after
	/// StompHit, and in that time other stomps, plane transforms and aim toggles are ignored.
	/// </summary>
	public void Stomping()
	{
		if (!transforming) 
		{
            transforming = true;
            if (anime != null)
            {
                anime.SetTrigger("Stomp");
            }
        }
	}

	/// <summary>
	/// Plays the stomp sound, turns on the stomp object and shakes the camera harder than a bullet
	/// shot does. UnStomp turns the object off 0.8 s later.
	/// </summary>
	public void StompHit()
	{
		myAudio.PlayOneShot (stompSound);
		stompObj.SetActive (true);
		Invoke ("UnStomp", 0.8f);
		mainCam.GetComponent<ShakeObject>().ShakeCamera(0.08f, 0.2f);
	}

	public void LeftFoot()
	{
		myAudio.PlayOneShot (leftFootStep);
	}

	public void RightFoot()
	{
		myAudio.PlayOneShot (rightFootStep);
	}

	/// <summary>
	/// Ends a stomp by releasing the lock and hiding the stomp object.
	/// </summary>
	void UnStomp()
	{
		transforming = false;
		stompObj.SetActive (false);
	}
    private void OnTriggerEnter(Collider col)
    {
        // Entering any trigger tagged "over" ends the game through GameLoose(0).
        if (  col.gameObject.CompareTag("over"))
            
        {
           
            GameManager.Instance.GameLoose(0);
        }
    }

}
