/*
 * Runs a first-person gun view. Each frame it reads the touchpad and joystick axes to turn this
 * transform and to drive the HUD move buttons, and the Z key or fire button starts or stops a
 * repeating fire coroutine. Each shot is a raycast from bulletCastPoint along transform.forward,
 * with separate damage paths for colliders named "Head", objects tagged "enemy" and objects tagged
 * "Barrel". When Constants.isKillShot is set and the shot would kill an enemy far enough away, a
 * slow-motion kill-shot sequence plays instead. A rocket button runs its own chain of Invoke calls
 * and LeanTween tweens: recoil, launch, respawn, reload and, for some guns, a repeat. updateGun
 * must run before any firing, because the fire paths read tbull_CurrentGun and firePosition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    public float sensitivity = 250f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    /// <summary>
    /// minimumY and maximumY bound rotationY in OnTouchPadMove. updateGun lowers minimumY for guns
    /// 5 to 11.
    /// </summary>
    public float minimumY = -60f;
    public float maximumY = 60f;
    public float smoothing = 3f;
    /// <summary>
    /// Accumulated pitch in degrees, clamped to minimumY..maximumY. It is applied negated as the X
    /// Euler angle, so positive vertical input tilts the view up.
    /// </summary>
    private float rotationY = 0f;
    public Bullet bulletPrefab;
    /// <summary>
    /// Raised from Update on the first joystick push left or right while the tutorial preference is
    /// false. tutorialMoved limits it to one raise per instance.
    /// </summary>
    public static event Action OnCrouchBtnPressed;
    private bool isDown = false;
    private bool isTouchOver = true;
    private bool canFire;
    private bool isDUCK;
    private bool SwitchMuzzle = true;
    private bool isSingleBarrel = true;
    private bool isZoomin;
    public GameObject Player;
    public Canon Gun;
    private int mGrenadeLauncherReLoadingTime;
    private int mGrenadeLauncherTotalDelay;

    private FingerGestures.SwipeDirection direction;

    private int CurrentGun = 1;
    private float rotationX = 0f;
    public bool isMovementDisabled = false;
    private bool waiting = true;
    private float tempX = 0f;
    private float tempY = 0f;
    private Animator Left;
    private Animator Right;
    public GameObject Gun1;
    public GameObject Gun2;
    public GameObject Gun3;
    public GameObject Gun4;
    public GameObject Gun5;
    public GameObject Gun6;
    public GameObject Gun7;
    public GameObject Gun8;
    public GameObject Gun9;
    public GameObject Gun10;
    public GameObject Gun11;
    public Animator Gun1Left;
    public Animator Gun1Right;
    public Animator Gun2Left;
    public Animator Gun3Left;
    public Animator Gun3Right;
    public Animator Gun4Left;
    public Animator Gun4Right;
    public Animator Gun5Anim;
    public Animator Gun6Left;
    public Animator Gun6Right;
    public Animator Gun7Left;
    public Animator Gun7Right;
    public Animator Gun8Left;
    public Animator Gun8Right;
    public Animator Gun9Left;
    public Animator Gun9Right;
    public Animator Gun10anim;
    public Animator Gun11anim;

    public GameObject rocketTip;
    private RaycastHit hit;
    public Transform bulletCastPoint;
    private GameObject MuzzleFlashLeft;
    private GameObject MuzzleFlashRight;
    public GameObject Gun1MuzzleLeft;
    public GameObject Gun1MuzzleRight;
    public GameObject Gun2MuzzleLeft;
    public GameObject Gun2MuzzleRight;
    public GameObject Gun3MuzzleLeft;
    public GameObject Gun3MuzzleRight;
    public GameObject Gun4MuzzleLeft;
    public GameObject Gun4MuzzleRight;
    public GameObject Gun5Muzzle;
    public GameObject Gun6MuzzleLeft;
    public GameObject Gun6MuzzleRight;
    public GameObject Gun7MuzzleLeft;
    public GameObject Gun7MuzzleRight;
    public GameObject Gun8MuzzleLeft;
    public GameObject Gun8MuzzleRight;
    public GameObject Gun9MuzzleLeft;
    public GameObject Gun9MuzzleRight;
    public GameObject Gun10Muzzle;
    public GameObject Gun11Muzzle;
    public GameObject BloodSplat;
    public DragRecognizer drag;
    /// <summary>
    /// 0.2 s is also the delay between a rocket press and InitMissile. Multiplied by four, it gives
    /// the 0.8 s delay of a repeat missile.
    /// </summary>
    private const float BLOODSPLAT_DISABLE_TIME = 0.2f;
    private Vector3 MuzzleScale;
    private Vector3 MuzzleScale1;
    private Vector3 MuzzleScale2;
    private Vector3 MuzzleScale3;
    private Vector3 MuzzleScale4;
    private Vector3 MuzzleScale5;
    private Vector3 MuzzleScale6;
    private Vector3 MuzzleScale7;
    private Vector3 MuzzleScale8;
    private Vector3 MuzzleScale9;
    private Vector3 MuzzleScale10;
    private Vector3 MuzzleScale11;
    public bool isEnabled;

    private AudioSource g1Sound;
    private AudioSource g2Sound;
    public AudioSource shellSound;
    private HudScript hud;

    private bool isPressed;

    private bool isReloading;

    private bool isFireAnimationPlaying;

    public tk2dSprite FireButton;

    public Transform[] firePoints;

    private int firePtIndex;

    /// <summary>
    /// Passed to each fire effect. updateGun sets it to 1 for every gun.
    /// </summary>
    private int fireMaterialId;

    /// <summary>
    /// ZOOM_IN and ZOOM_OUT are camera field-of-view values in degrees. ZOOM_TIME is in seconds and
    /// also times the muzzle-flash shrink and one reload move.
    /// </summary>
    protected const float ZOOM_IN = 22f;
    protected const float ZOOM_OUT = 60f;
    protected const float ZOOM_TIME = 0.3f;
    /// <summary>
    /// Set while ZoomRoutine or ZoomAim1 runs, so ZoomAim cannot start a second zoom on top of the
    /// first.
    /// </summary>
    protected bool isZooming;

    public enum ZoomState
    {
        ZoomIn,
        ZoomOut
    }

    public enum RotationAxes
    {
        MouseXAndY,
        MouseX,
        MouseY
    }

    public RotationAxes axes = RotationAxes.MouseXAndY;

    /// <summary>
    /// ZoomRoutine sets this at the start of a zoom, not the end, so Recoil, InitMissile and
    /// MoveGunToDefaultPosition choose their poses by the zoom being entered.
    /// </summary>
    public ZoomState currentZoomState = ZoomState.ZoomOut;

    public GameObject killShotBullet, flare;
    public BlurEffect blur;

    /// <summary>
    /// Last enemy hit and the damage chosen for it. killShotAnimFinish reads both once the
    /// slow-motion bullet arrives.
    /// </summary>
    EnemyScript enemy;
    float shotDamage;


    /// <summary>
    /// One-element array. updateGun fills slot 0 with the current gun's muzzle, and
    /// showFireEffectRoutine reads it.
    /// </summary>
    Transform[] firePosition;

    /// <summary>
    /// Joystick renderers. The kill shot hides them and enableFireControl shows them again.
    /// </summary>
    public SpriteRenderer[] jsRend;

    public AudioSource[] gunLeftSound;
    public AudioSource[] gunRightSound;

    public AudioSource reloadSound;

    public GameObject GunParent;

    public GameObject rocketFireButton;
    public LaserMissile missile;
    public Transform missilePosition;
    public Transform missileZoomPosition;
    /// <summary>
    /// Set true for selected gun 2 or 4 and false for gun 1 or 3; any other gun keeps the last
    /// value. When true, RotateGunToOriginalPos fires another rocket while the button is still
    /// held.
    /// </summary>
    private bool isMultiFireMissile;
    public TBullGunScript[] tbull_NewGuns;
    private TBullGunScript tbull_CurrentGun;
    public AudioSource RocketSound;
    public CameraShake shakeEffect;
    /// <summary>
    /// One pre-spawned, inactive missile. InitMissile places and activates it and destroys it after
    /// 4 s; createMissile replaces it 2 s after launch.
    /// </summary>
    private LaserMissile missileObject;
    /// <summary>
    /// The kill-shot bullet's start position, restored by killShotAnimFinish so the next kill shot
    /// starts from the same place.
    /// </summary>
    private Vector3 origPos;
    private float rotAverageX;
    private float rotAverageY;
    private Quaternion originalRotation;
    public Camera _cam;
    /// <summary>
    /// Cleared when a rocket is fired. createMissile or RotateGunToOriginalPos sets it again, and
    /// FireButtonClicked refuses presses while it is false.
    /// </summary>
    private bool isReadyToFire = true;
    private List<float> rotArrayX = new List<float>();
    private List<float> rotArrayY = new List<float>();

    private void Start()
    {
        Debug.Log("gunid:" + PreferenceManager.getSelectedGun());
        // Allocated here because updateGun writes firePosition[0]. Calling updateGun before Start
        // would find this array still null.
        firePosition = new Transform[1];
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
        bulletPrefab.CreatePool();
        bulletPrefab.explosionPrefab.CreatePool();

        // Freezing rotation stops physics from turning the body that the look code rotates
        // directly.
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
        originalRotation = transform.localRotation;

        // Button down fires a rocket; button up schedules cancelling any pending launch.
        rocketFireButton.GetComponent<tk2dButton>().ButtonUpEvent += FireButtonReleased;
        rocketFireButton.GetComponent<tk2dButton>().ButtonDownEvent += FireButtonClicked;
        // Pre-spawns the first missile and sets isReadyToFire, so the first rocket press has
        // something to launch.
        createMissile();
    }


    /// <summary>
    /// Reads the 1-based selected gun from PreferenceManager, disables the previous TBullGunScript
    /// and activates entry CurrentGun - 1. The number must lie between 1 and tbull_NewGuns.Length.
    /// Guns 1 to 4 leave minimumY unchanged, guns 5 to 7 set it to -30 and guns 8 to 11 set it to
    /// -40. Nothing resets it, so switching from gun 8 to gun 2 keeps -40.
    /// </summary>
    public void updateGun()
    {
        CurrentGun = PreferenceManager.getSelectedGun();
        if (tbull_CurrentGun != null)
        {
            tbull_CurrentGun.Disable();
        }
        tbull_CurrentGun = tbull_NewGuns[CurrentGun - 1];
        tbull_CurrentGun.Activate();
        fireMaterialId = 1;
        switch (CurrentGun)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                minimumY = -30f;
                break;
            case 6:
                minimumY = -30f;
                break;
            case 7:
                minimumY = -30f;
                break;
            case 8:
                minimumY = -40f;
                break;
            case 9:
                minimumY = -40f;
                break;
            case 10:
                minimumY = -40f;
                break;
            case 11:
                minimumY = -40f;
                break;
        }
        // The new gun's muzzle becomes the origin for fire effects.
        firePosition[0] = tbull_CurrentGun.Muzzle.transform;
        setGunsFiringRate();
    }

    /// <summary>
    /// Deactivates all eleven Gun objects.
    /// </summary>
    void setAllGunsFalse()
    {
        Gun1.SetActive(false);
        Gun2.SetActive(false);
        Gun3.SetActive(false);
        Gun4.SetActive(false);
        Gun5.SetActive(false);
        Gun6.SetActive(false);
        Gun7.SetActive(false);
        Gun8.SetActive(false);
        Gun9.SetActive(false);
        Gun10.SetActive(false);
        Gun11.SetActive(false);
    }

    public void updateGunAndRate()
    {
        updateGun();
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Update()
    {
        // While isPressed is set, a pause or disabled movement ends the frame here, before the Z
        // key checks below are reached.
        if (isPressed)
        {
            if (Methods.isPaused())
                return;
            if (isMovementDisabled)
                return;
        }

        if (!isMovementDisabled)
        {
            float xValue = TouchControlsKit.InputManager.GetAxis("Touchpad", "Horizontal");
            float yValue = TouchControlsKit.InputManager.GetAxis("Touchpad", "Vertical");
            // The sign is compared exactly to 1 and -1. Any other result, such as 0 when the stick
            // is centred, releases the HUD move buttons.
            float jsTouch = Methods.Sign(TouchControlsKit.InputManager.GetAxis("Joystick", "Horizontal"));
            if (jsTouch == 1)
            {
                // Only the first push in either direction raises the event, because tutorialMoved
                // stays true afterwards.
                if (!PreferenceManager.getGameTutorialShowin() && !tutorialMoved)
                {
                    tutorialMoved = true;
                    OnCrouchBtnPressed.Invoke();
                }
                hud.moveRight();

            }
            else if (jsTouch == -1)
            {
                if (!PreferenceManager.getGameTutorialShowin() && !tutorialMoved)
                {
                    tutorialMoved = true;
                    OnCrouchBtnPressed.Invoke();
                }
                hud.moveLeft();
            }
            else
            {
                hud.onMoveButtonUp();
            }
            // Touchpad axis values are added straight to the rotation angles as degrees.
            OnTouchPadMove(xValue, yValue);
        }

        // Z mirrors the on-screen fire button: press starts continuous fire and release stops it.
        if (Input.GetKeyDown(KeyCode.Z))
            onDown();
        if (Input.GetKeyUp(KeyCode.Z))
            onUp();
    }
    

    /// <summary>
    /// Starts fireRoutine by name so that onUp can stop it by the same name. Unity's
    /// StopCoroutine(string) only stops coroutines that were started by name.
    /// </summary>
    public void onDown()
    {
        FireButton.SetSprite(15);
        

        StartCoroutine("fireRoutine");
    }
    public void onUp()
    {
        if(Constants.IsFirstTime)
        {
        }
        FireButton.SetSprite(16);
        StopCoroutine("fireRoutine");

    }
    private void setGunsFiringRate()
    {
    }
    /// <summary>
    /// Gives OnTap one shot per fireRate seconds by restoring canFire after the wait.
    /// </summary>
    IEnumerator enableFire()
    {
        yield return new WaitForSeconds(tbull_CurrentGun.fireRate);
        canFire = true;

    }

    /// <summary>
    /// Holds whether the rocket button is down. RotateGunToOriginalPos reads it to decide on a
    /// repeat shot.
    /// </summary>
    private bool isFireButtonPressed = false;

    public GameObject fireButton;

    public bool tutorialMoved=false;

    
    /// <summary>
    /// Refuses the press while ducked, with zero rockets, or before the previous missile is ready.
    /// Otherwise it spends a rocket and starts recoil. Timing for a press at 0 s: the recoil tween
    /// runs 0 to 0.2 s, InitMissile and MoveGunToDefaultPosition run at 0.2 s, and createMissile
    /// and startEnemyAttack run at about 2.2 s.
    /// </summary>
    public void FireButtonClicked(tk2dButton button)
    {
        hud.CheckRocket();
        if (isDUCK || hud.no_of_rockets == 0 || !isReadyToFire)
            return;
        hud.DecrementRocket();
        isReadyToFire = false;
        Methods.playSound(RocketSound);
        if (PreferenceManager.getSelectedGun() == 1 || PreferenceManager.getSelectedGun() == 3)
        {
            isMultiFireMissile = false;
        }
        else if (PreferenceManager.getSelectedGun() == 2 || PreferenceManager.getSelectedGun() == 4)
        {
            isMultiFireMissile = true;
        }

        isFireButtonPressed = true;
        Debug.Log("ror:" + transform.rotation.eulerAngles);
        if (!isMultiFireMissile)
        {
            Recoil();
            Invoke("InitMissile", BLOODSPLAT_DISABLE_TIME);
        }
        else if (isMultiFireMissile)
        {
            Recoil();
            
            Invoke("InitMissile", BLOODSPLAT_DISABLE_TIME);
        }
    }
    /// <summary>
    /// The cancel comes 0.33 s after release, so a quick tap still gets its 0.2 s launch. Any
    /// InitMissile still pending at that point is dropped.
    /// </summary>
    public void FireButtonReleased(tk2dButton button)
    {
        isFireButtonPressed = false;

        Invoke("CancelMissileInvoke", 0.33f);
    }

    void CancelMissileInvoke()
    {
        CancelInvoke("InitMissile");
    }
    /// <summary>
    /// Shakes the camera and hides the rocket tip, finding it by the "RocketTip" tag if it is
    /// unset. It then launches the pre-spawned missile from the zoom or hip launch point, matching
    /// currentZoomState. The launched object is destroyed after 4 s, and a fresh one is spawned 2 s
    /// later.
    /// </summary>
    void InitMissile()
    {
        shakeEffect.shake = 3f;

        if (rocketTip == null)
        {
            rocketTip = GameObject.FindGameObjectWithTag("RocketTip");
        }
        if(rocketTip!=null)
        rocketTip.SetActive(false);

        if (currentZoomState == ZoomState.ZoomIn)
        {
            missileObject.transform.position = missileZoomPosition.transform.position;
            missileObject.transform.eulerAngles = missileZoomPosition.transform.eulerAngles;
            missileObject.gameObject.SetActive(true);
            GameObject.DestroyObject(missileObject.gameObject, 4f);
        }
        else if (currentZoomState == ZoomState.ZoomOut)
        {
            missileObject.transform.position = missilePosition.transform.position;
            missileObject.transform.eulerAngles = missilePosition.transform.eulerAngles;
            missileObject.gameObject.SetActive(true);
            GameObject.DestroyObject(missileObject.gameObject, 4f);
        }

        Invoke("createMissile", 2f);
    }
    /// <summary>
    /// Spawns at the zoom launch point with this transform's rotation. It stays inactive until
    /// InitMissile moves and shows it.
    /// </summary>
    void createMissile()
    {
        missileObject = missile.Spawn(missileZoomPosition.transform.position, transform.rotation);
        missileObject.gameObject.SetActive(false);
        isReadyToFire = true;
    }

    /// <summary>
    /// Picks the recoil pose for the current zoom state. If the state is neither, no tween or
    /// follow-up runs.
    /// </summary>
    void Recoil()
    {
        if (currentZoomState == ZoomState.ZoomIn)
        {
            RocketTweenRotateZoomIn();
        }
        else if (currentZoomState == ZoomState.ZoomOut)
        {
            RocketTweenRotateZoomOut();
        }
    }
    void EnableRocketTip()
    {
        if (rocketTip != null)
            rocketTip.SetActive(true);
    }
    /// <summary>
    /// Kicks GunParent to a hip-fire recoil offset and tilts it to 353 degrees on X, which is 7
    /// degrees upward, over 0.2 s. MoveGunToDefaultPosition is invoked when that time is up.
    /// </summary>
    void RocketTweenRotateZoomOut()
    {
        LeanTween.moveLocal(GunParent, new Vector3(0.06f, 0.07f, 0.03f), 0.2f).setEase(LeanTweenType.easeInBack);
        LeanTween.rotateLocal(GunParent, new Vector3(353, 0, 0), 0.2f);

        Invoke("MoveGunToDefaultPosition", 0.2f);

        Methods.playSound(reloadSound);
    }
    /// <summary>
    /// Same tilt as the hip recoil, but from the zoomed offset used while aiming down the sight.
    /// </summary>
    void RocketTweenRotateZoomIn()
    {
        LeanTween.moveLocal(GunParent, new Vector3(0.013f, 0.054f, 0.12f), 0.2f).setEase(LeanTweenType.easeInBack);
        LeanTween.rotateLocal(GunParent, new Vector3(353, 0, 0),0.2f);

        Invoke("MoveGunToDefaultPosition", 0.2f);

        Methods.playSound(reloadSound);
    }
    /// <summary>
    /// Returns GunParent to the rest pose for the zoom state. Zoomed in, it only shows the rocket
    /// tip after 0.5 s. Zoomed out, the end of the rotation starts the Reload chain, so repeat
    /// rockets happen only when zoomed out. Either way, enemies are told to attack 2 s later.
    /// </summary>
    void MoveGunToDefaultPosition()
    {
        if (currentZoomState == ZoomState.ZoomIn)
        {
            Vector3 defaultPos = new Vector3(0.013f, 0.044f, 0.16f);
            LeanTween.moveLocal(GunParent, defaultPos, 0.2f);
            LeanTween.rotateLocal(GunParent, new Vector3(0, 0, 0), 0.2f);
            Invoke("EnableRocketTip", 0.5f);
        }
        else if (currentZoomState == ZoomState.ZoomOut)
        {
            Vector3 defaultPos = new Vector3(0.06f, 0.06f, 0.07f);
            LeanTween.moveLocal(GunParent, defaultPos, 0.2f);
            LeanTween.rotateLocal(GunParent, new Vector3(0, 0, 0),0.2f).onComplete = Reload;
        }

        Invoke("startEnemyAttack", 2f);
    }

    /// <summary>
    /// Blocks taps on the "btn_rocket" object for 2 s by disabling its collider. If no such object
    /// exists, it does nothing.
    /// </summary>
    IEnumerator setfireCollider()
    {
        GameObject rocketButton = GameObject.Find("btn_rocket");
        if (rocketButton != null)
        {
            rocketButton.collider.enabled = false;
            yield return new WaitForSeconds(2f);
            rocketButton.collider.enabled = true;
        }
    }

    /// <summary>
    /// First reload step. Gun 1 tilts to (42, -60, 0) and other guns to (20, -60, 0) over 0.5 s,
    /// while the gun drops to (0, 0.03, 0.1) over 0.3 s.
    /// </summary>
    void Reload()
    {
        StartCoroutine(setfireCollider());
        if (PreferenceManager.getSelectedGun() == 1)
            LeanTween.rotateLocal(GunParent, new Vector3(42, -60, 0), 0.5f);
        else
            LeanTween.rotateLocal(GunParent, new Vector3(20, -60, 0), 0.5f);
        LeanTween.moveLocal(GunParent, new Vector3(0,0.03f,0.1f),ZOOM_TIME) ;
        StartCoroutine(ReloadSequence2());
    }

    /// <summary>
    /// After 0.8 s, nudges the gun near its rest pose over 0.1 s, then continues in
    /// ReloadSequence3.
    /// </summary>
    IEnumerator ReloadSequence2()
    {
        yield return new WaitForSeconds(0.8f);
        LeanTween.moveLocal(GunParent, new Vector3(0.06f, 0.068f, 0.064f), 0.1f).onComplete = ReloadSequence3;
    }
    /// <summary>
    /// Settles the gun at the hip rest pose, which ZoomRoutine also uses, and shows the rocket tip.
    /// Counting from a press at 0 s, this runs at about 1.3 s and the final rotation at about 1.8
    /// s.
    /// </summary>
    void ReloadSequence3()
    {
        LeanTween.moveLocal(GunParent, new Vector3(0.06f, 0.06f, 0.07f), 0.1f);
        EnableRocketTip();
        StartCoroutine(RotateGunToOriginalPos());
    }
    /// <summary>
    /// After 0.5 s, straightens the gun and allows a new press. If a multi-fire gun's button is
    /// still held and rockets remain, another rocket is spent: Recoil runs 0.4 s later and the
    /// launch at 0.8 s. That recoil leads back through Reload to here, so firing repeats until
    /// release or no rockets are left.
    /// </summary>
    IEnumerator RotateGunToOriginalPos()
    {
        
        yield return new WaitForSeconds(0.5f);
        
        LeanTween.rotateLocal(GunParent, new Vector3(0, 0, 0), 0.5f);

        isReadyToFire = true;
        if(isMultiFireMissile && isFireButtonPressed && hud.no_of_rockets > 0)
        {
            hud.DecrementRocket();
            Invoke("Recoil", 0.4f);
            Invoke("InitMissile", BLOODSPLAT_DISABLE_TIME*4);
        }
    }

    /// <summary>
    /// Looks up the object tagged "Level" and tells its Level1 component to start the enemy attack.
    /// If no such object exists, nothing happens.
    /// </summary>
    private void startEnemyAttack()
    {

        if (GameObject.FindGameObjectWithTag("Level") != null)
        {
            GameObject.FindGameObjectWithTag("Level").GetComponent<Level1>().startEnemyAttack();

        }
    }
    /// <summary>
    /// Single-shot path, gated by canFire and re-armed by enableFire after fireRate. The raycast
    /// has no length limit. The "Head", "enemy" and "Barrel" checks are separate ifs, so one hit
    /// can pass more than one of them.
    /// </summary>
    public void OnTap()
    {
        if (canFire)
        {
            Constants.totalFires++;
            isDown = true;
            canFire = false;

            tbull_CurrentGun.fire();

            StartCoroutine("enableFire");

            if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
            {
                Debug.Log("HitObject" + hit.collider.gameObject.name);
                if (hit.collider.gameObject.name.Equals("Head"))
                {
                    enemy = hit.transform.GetComponent<EnemyScript>();
                    showFireEffect();


                    // Head damage is gun damage plus Constants.BASE_HEADSHOT_DAMAGE.
                    shotDamage = tbull_CurrentGun.damage+ Constants.BASE_HEADSHOT_DAMAGE;
                    // A kill shot needs the flag set, a shot that exceeds remaining health, and a
                    // level number that is not a multiple of 5. For example, level 7 qualifies and
                    // level 10 does not. In this path the distance limit is 4 for heads and 5 for
                    // bodies.
                    if (Constants.isKillShot && enemy.health < shotDamage && ((PreferenceManager.getLevelNumber() % 5) != 0))
                    {
                        float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);

                        if (distance > 4)
                        {
                            // The enemy's health script is switched off now. The damage itself is
                            // applied in killShotAnimFinish when the slow bullet lands.
                            enemy.healthScript.enabled = false;
                            PlayKillShot(hit);
                        }
                        else
                        {
                            enemy.setDamage(shotDamage);
                            // This is checked after setDamage, so it reads health as setDamage
                            // left it.
                            if (enemy.health < shotDamage && enemy.health > 0)
                            {

                                hud.ShowHeadShot();
                            }
                            if (!Constants.isKillShot)
                            {
                                animateBloodSplat(hit.point);
                            }
                        }
                    }
                    else
                    {
                        enemy.setDamage(shotDamage);
                        if (enemy.health < shotDamage && enemy.health > 0)
                        {

                            hud.ShowHeadShot();
                        }
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);
                        }
                    }

                }

                if (hit.transform.tag.Equals("enemy"))
                {
                    enemy = hit.transform.GetComponent<EnemyScript>();
                    showFireEffect();
                    shotDamage = tbull_CurrentGun.damage;
                    if (Constants.isKillShot && enemy.health < shotDamage && ((PreferenceManager.getLevelNumber() % 5) != 0))
                    {
                        float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);

                        if (distance > 5)
                        {
                            enemy.healthScript.enabled = false;
                            PlayKillShot(hit);
                        }
                        else
                        {
                            enemy.setDamage(shotDamage);
                            if (!Constants.isKillShot)
                            {
                                animateBloodSplat(hit.point);
                            }
                        }
                    }
                    else
                    {
                        enemy.setDamage(shotDamage);
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);
                        }
                    }


                }
                if (hit.transform.tag.Equals("Barrel"))
                {
                    BarrelScript barrel = hit.transform.GetComponent<BarrelScript>();
                    barrel.playExplosion();
                }
            }
        }
    }
    private void showFireEffect()
    {
    }
    /// <summary>
    /// Spawns four pooled fire effects 0.1 s apart at firePosition[0], facing along this
    /// transform's Euler angles. It does so only while isSingleBarrel is set.
    /// </summary>
    IEnumerator showFireEffectRoutine()
    {
        for (int i = 0; i < 4; ++i)
        {
            if (isSingleBarrel)
            {
                if (firePosition[0] == null)
                {
                    Debug.Log("Null firepos");
                }
                FireEffectParticleScript fx = PoolHandler.Instance.getFireEffect(firePosition[0].position);

                fx.fire(transform.eulerAngles, fireMaterialId);
            }
            yield return new WaitForSeconds(0.1f);
        }

    }
    /// <summary>
    /// Resets waiting so killShot will pause until the bullet lands. It also hides the aim, freezes
    /// the look controls and deactivates every object tagged "Rocket".
    /// </summary>
    public void PlayKillShot(RaycastHit hit)
    {
        waiting = true;
        hud.aim.SetActive(false);
        GameObject[] projectiles = GameObject.FindGameObjectsWithTag("Rocket");
        isMovementDisabled=true;
        for (int i = 0, length = projectiles.Length; i < length; ++i)
        {
            projectiles[i].SetActive(false);
        }
        StartCoroutine(killShot(hit));
    }
    /// <summary>
    /// Hides the HUD and joystick, shows the flare and bullet, and drops timeScale to 0.01 while
    /// the bullet tweens to the hit point. Invoke delays run on scaled time, so at 0.01 the 0.01 s
    /// and 0.04 s delays last about 1 s and 4 s of real time.
    /// </summary>
    IEnumerator killShot(RaycastHit hit)
    {
        hud.hudItems.SetActive(false);
        jsVisible(false);
        Vector3 pos = hit.point;
        flare.gameObject.SetActive(true);
        origPos = killShotBullet.transform.position;
        killShotBullet.SetActive(true);
        Time.timeScale = 0.01f;
        LeanTween.move(killShotBullet, pos, 0.07f).setOnComplete(killShotAnimFinish);
        Invoke("settflareOff", 0.01f);
        Invoke("settBlurOff", 0.04f);

        while (waiting)
        {
            yield return null;
        }

        // Time.deltaTime is itself scaled, so the ramp starts slowly and speeds up as timeScale
        // grows. Setting it to 1 afterwards removes any overshoot.
        while (Time.timeScale < 1)
        {
            Time.timeScale += Time.deltaTime * 5;
            yield return null;
        }
        Time.timeScale = 1;
        isMovementDisabled = false;
    }

    /// <summary>
    /// Applies the stored shotDamage plus 15 to the remembered enemy and splats blood at the last
    /// raycast point. It then releases killShot, puts the bullet back and clears
    /// Constants.isKillShot, so the flag must be set again for the next kill shot.
    /// </summary>
    void killShotAnimFinish()
    {
        if (enemy != null)
        {
            enemy.setDamage(shotDamage + 15f);
            animateBloodSplat(hit.point);
        }
        waiting = false;
        killShotBullet.transform.position = origPos;
        killShotBullet.SetActive(false);
        Constants.isKillShot = false;

    }
    void settflareOff()
    {
        flare.gameObject.SetActive(false);
    }

    /// <summary>
    /// blur may be left unassigned, in which case this does nothing.
    /// </summary>
    void settBlurOff()
    {
        if (blur == null)
            return;
        blur.enabled = false;
    }

    /// <summary>
    /// Alternates between the right and left flashes on each call using SwitchMuzzle. Each flash
    /// shrinks from MuzzleScale to zero over ZOOM_TIME and has its own sound.
    /// </summary>
    private void animateMuzzle()
    {
        Methods.playSound(shellSound);
        if (SwitchMuzzle)
        {
            MuzzleFlashRight.SetActive(true);
            MuzzleFlashRight.transform.localScale = MuzzleScale;
            LeanTween.scale(MuzzleFlashRight, Vector3.zero, ZOOM_TIME).setOnComplete(onMuzzleComplete);
            SwitchMuzzle = false;
            Methods.playSound(g1Sound);
        }
        else
        {
            MuzzleFlashLeft.SetActive(true);
            MuzzleFlashLeft.transform.localScale = MuzzleScale;
            LeanTween.scale(MuzzleFlashLeft, Vector3.zero, ZOOM_TIME).setOnComplete(onMuzzleComplete);
            SwitchMuzzle = true;
            Methods.playSound(g2Sound);
        }
    }


    /// <summary>
    /// animateMuzzle has already flipped SwitchMuzzle, so false means the right flash was the one
    /// just shown.
    /// </summary>
    private void onMuzzleComplete()
    {

        if (!SwitchMuzzle)
        {
            MuzzleFlashRight.SetActive(false);
            MuzzleFlashLeft.transform.localScale = Vector3.zero;
        }
        else
        {
            MuzzleFlashLeft.SetActive(false);
            MuzzleFlashLeft.transform.localScale = Vector3.zero;
        }
    }


    /// <summary>
    /// One shared BloodSplat object is moved to each hit. Each call starts its own 0.2 s timer, so
    /// an earlier timer can hide a newer splat.
    /// </summary>
    private void animateBloodSplat(Vector3 pos)
    {
        BloodSplat.transform.position = pos;
        BloodSplat.SetActive(true);
        StartCoroutine("disableBloodSplat");
    }

    IEnumerator disableBloodSplat()
    {
        yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
        BloodSplat.SetActive(false);
    }

    /// <summary>
    /// After 0.8 s, sets both barrel animators' "State" to 0. SlowBarrel does the same with 1 after
    /// 0.2 s.
    /// </summary>
    IEnumerator StopBarrel()
    {
        yield return new WaitForSeconds(0.8f);
        Left.SetInteger("State", 0);
        Right.SetInteger("State", 0);
    }

    IEnumerator SlowBarrel()
    {
        yield return new WaitForSeconds(0.2f);
        Left.SetInteger("State", 1);
        Right.SetInteger("State", 1);
    }

    /// <summary>
    /// Plays the reload sound after a 0.1 s delay.
    /// </summary>
    IEnumerator reloadGun()
    {

        yield return new WaitForSeconds(0.1f);

        Methods.playSound(reloadSound);



    }

    #region INITIAL_RELOAD
    public void InitialReload()
    {
        StartCoroutine(reloadOver());
    }
    #endregion

    /// <summary>
    /// Sets isReloading, which holds fireRoutine at its start. It waits fireRate, reloads the gun,
    /// then waits reloadTime. Resetting Constants.totalFires to 0 starts the clip count again.
    /// </summary>
    private IEnumerator reloadOver()
    {
        isReloading = true;
        yield return new WaitForSeconds(tbull_CurrentGun.fireRate);
        tbull_CurrentGun.reload();
        yield return new WaitForSeconds(tbull_CurrentGun.reloadTime);
        isReloading = false;
        isFireAnimationPlaying = false;
        Constants.totalFires = 0;
    }

    /// <summary>
    /// Ends the per-shot wait in fireRoutine after fireRate seconds.
    /// </summary>
    private IEnumerator fireAnimOver()
    {
        yield return new WaitForSeconds(tbull_CurrentGun.fireRate);
        isFireAnimationPlaying = false;
    }

    /// <summary>
    /// Does nothing unless axes is MouseXAndY. Yaw accumulates without a bound, while pitch is
    /// clamped. Example: rotationY 58 plus input 5 gives 63, which clamps to 60, so the X Euler
    /// angle becomes -60.
    /// </summary>
    private void OnTouchPadMove(float pX, float pY)
    {
        if (Methods.isPaused())
            return;
        if (isMovementDisabled)
            return;

        isTouchOver = false;
        if (axes == RotationAxes.MouseXAndY)
        {
            tempX = pX;
            tempY = pY;

            rotationX += tempX;
            rotationY += tempY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);

        }
    }
    public void disableFireControl()
    {
        canFire = false;
    }
    /// <summary>
    /// Re-enables firing and look control and shows the joystick again, which undoes the kill-shot
    /// lockout.
    /// </summary>
    public void enableFireControl()
    {
        canFire = true;
        isMovementDisabled = false;
        jsVisible(true);

    }
    /// <summary>
    /// Maps gun ids 1 to 11 to their stored rates. Any other id returns -1.
    /// </summary>
    public int getAirgunRate(int id)
    {
        if (id == 1)
            return PreferenceManager.getAirGunRate1();
        else if (id == 2)
            return PreferenceManager.getAirGunRate2();
        else if (id == 3)
            return PreferenceManager.getAirGunRate3();
        else if (id == 4)
            return PreferenceManager.getAirGunRate4();
        else if (id == 5)
            return PreferenceManager.getAirGunRate5();
        else if (id == 6)
            return PreferenceManager.getAirGunRate6();
        else if (id == 7)
            return PreferenceManager.getAirGunRate7();
        else if (id == 8)
            return PreferenceManager.getAirGunRate8();
        else if (id == 9)
            return PreferenceManager.getAirGunRate9();
        else if (id == 10)
            return PreferenceManager.getAirGunRate10();
        else if (id == 11)
            return PreferenceManager.getAirGunRate11();
        else return -1;
    }

    private void zoomIn()
    {
    }

    private void zoomOut()
    {
    }

    /// <summary>
    /// Toggles between zoom states. A call made while a zoom is in progress is ignored.
    /// </summary>
    public void ZoomAim()
    {
        if (isZooming)
            return;
        ZoomState state = currentZoomState == ZoomState.ZoomIn ? ZoomState.ZoomOut : ZoomState.ZoomIn;
        StartCoroutine (ZoomRoutine (state, ZOOM_TIME));
    }
    /// <summary>
    /// One-way zoom-in. It moves GunParent to Constants.GunZoomPositions[0] over 0.2 s and lerps
    /// the field of view from 60 to 22, but leaves currentZoomState unchanged.
    /// </summary>
    public IEnumerator ZoomAim1()
    {
        float timer = 0f;
        float from = 0f;
        float to = 0f;
        float current = 0f;

        float percentElapsed = 0.0f;
        from = ZOOM_OUT;
        to = ZOOM_IN;

        LeanTween.moveLocal(GunParent, Constants.GunZoomPositions[0], 0.2f);
        isZooming = true;
        while (timer <= ZOOM_TIME)
        {
            timer += Time.deltaTime;
            percentElapsed = timer / ZOOM_TIME;
            if (percentElapsed > 1f)
            {
                percentElapsed = 1f;
            }
            current = Mathf.Lerp (from, to, percentElapsed);
            _cam.fieldOfView = current;
            yield return null;
        }
        isZooming = false;
    }
    /// <summary>
    /// Lerps the field of view while GunParent moves to the matching pose over pTime. Example with
    /// pTime 0.3 while zooming in: at timer 0.15 the fraction is 0.5 and the view is 41. The final
    /// pass clamps the fraction to 1, so the view ends exactly at 22 or 60.
    /// </summary>
    public IEnumerator ZoomRoutine(ZoomState state, float pTime)
    {
        float timer = 0f;
        float from = 0f;
        float to = 0f;
        float current = 0f;

        float percentElapsed = 0.0f;
        currentZoomState = state;
        if (state == ZoomState.ZoomIn) {
            from = ZOOM_OUT;
            to = ZOOM_IN;

            LeanTween.moveLocal(GunParent, Constants.GunZoomPositions [0], pTime);
        } else {
            from = ZOOM_IN;
            to = ZOOM_OUT;

            LeanTween.moveLocal(GunParent, new Vector3(0.06f, 0.06f, 0.07f), pTime);
        }

        isZooming = true;
        while (timer <= pTime)
        {

            timer += Time.deltaTime;
            percentElapsed = timer / pTime;
            if (percentElapsed > 1f)
            {
                percentElapsed = 1f;
            }
            current = Mathf.Lerp(from, to, percentElapsed);
            _cam.fieldOfView = current;
            yield return null;
        }

        isZooming = false;
    }
    public void jsVisible(bool visible)
    {
        for (int i = 0; i < jsRend.Length; i++)
        {
            jsRend[i].enabled = visible;
        }
    }
    /// <summary>
    /// Waits for any reload or shot wait to finish, then fires until onUp stops it. Hits are
    /// handled as in OnTap, with three differences here: there is no level-multiple-of-5 rule, the
    /// distance limit is 4 for both heads and bodies, and every head hit shows the head-shot
    /// banner. OnTap also increments Constants.totalFires, so taps count toward the same clip.
    /// </summary>
    private IEnumerator fireRoutine()
    {
        while (isReloading || isFireAnimationPlaying)
        {
            yield return null;
        }

        while (true)
        {
            Constants.totalFires++;
            tbull_CurrentGun.fire();
            isFireAnimationPlaying = true;

            if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
            {
                if (hit.collider.gameObject.name.Equals("Head"))
                {
                    enemy = hit.transform.GetComponent<EnemyScript>();
                    showFireEffect();


                    shotDamage = tbull_CurrentGun.damage + Constants.BASE_HEADSHOT_DAMAGE;
                    if (Constants.isKillShot && enemy.health < shotDamage)
                    {
                        float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);

                        if (distance > 4)
                        {
                            enemy.healthScript.enabled = false;
                            PlayKillShot(hit);
                        }
                        else
                        {
                            hud.ShowHeadShot();
                            enemy.setDamage(shotDamage);
                        }
                    }
                    else
                    {
                        hud.ShowHeadShot();
                        enemy.setDamage(shotDamage);
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);
                        }
                    }

                }

                if (hit.transform.tag.Equals("enemy"))
                {
                    enemy = hit.transform.GetComponent<EnemyScript>();
                    showFireEffect();
                    shotDamage = tbull_CurrentGun.damage;
                    if (Constants.isKillShot && enemy.health < shotDamage)
                    {
                        float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);

                        if (distance > 4)
                        {
                            enemy.healthScript.enabled = false;
                            PlayKillShot(hit);
                        }
                        else
                        {
                            enemy.setDamage(shotDamage);
                            if (!Constants.isKillShot)
                            {
                                animateBloodSplat(hit.point);
                            }
                        }
                    }
                    else
                    {
                        enemy.setDamage(shotDamage);
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);
                        }
                    }


                }
                if (hit.transform.tag.Equals("Barrel"))
                {
                    BarrelScript barrel = hit.transform.GetComponent<BarrelScript>();
                    barrel.playExplosion();
                }
            }

            // The shot that makes the count equal clipSize waits fireRate plus reloadTime; every
            // other shot waits fireRate. With clipSize 6, shots 1 to 5 wait only fireRate and shot
            // 6 triggers the reload.
            if (Constants.totalFires == tbull_CurrentGun.clipSize)
            {
                yield return StartCoroutine(reloadOver());
            }
            else
            {
                yield return StartCoroutine(fireAnimOver());
            }
        }
    }

    public void ChangeZoomState()
    {
        if (isZoomin)
        {
            ZoomOut();
        }
        else if (!isZoomin)
            ZoomIn();
    }


    public void ZoomIn()
    {
    }

    public void ZoomOut()
    {
    }

    /// <summary>
    /// Raises Player by 0.5 over 0.1 s and clears both ducking flags, so FireButtonClicked accepts
    /// rockets again.
    /// </summary>
    public void DuckUp()
    {
        LeanTween.moveLocalY(Player, Player.transform.position.y + 0.5f, 0.1f);
        PlayerScript.isDucking = false;
        isDUCK = false;
    }
    /// <summary>
    /// Lowers Player by 0.5 and sets both ducking flags. While isDUCK is set, FireButtonClicked
    /// refuses rocket presses.
    /// </summary>
    public void DuckDown()
    {
        LeanTween.moveLocalY(Player, Player.transform.position.y - 0.5f, 0.1f);
        PlayerScript.isDucking = true;
        isDUCK = true;
    }
}
