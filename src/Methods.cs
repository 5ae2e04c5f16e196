/*
 * Static helpers shared across the game: pause state and its timescale, random numbers and
 * in-place shuffles, text count animations, rotating toward a target, sound playback gated by a
 * global flag, cached lookups of the player and HUD, and scene loading. pauseGame and resumeGame
 * keep isPausedVar, GAME_TIMESCALE and Time.timeScale in step, and _sync and PauseRoutine read
 * GAME_TIMESCALE to hold coroutines while paused. Coroutine helpers run on a MonoBehaviour passed
 * in and stop when its GameObject is deactivated or it is destroyed.
 */
using UnityEngine;
using System.Collections;
using Plugins;

public class Methods
{
    public static bool isPausedVar;

    /// <summary>
    /// Mirrors Time.timeScale as set by pauseGame and resumeGame; 1 means running, 0 means paused.
    /// </summary>
    public static float GAME_TIMESCALE = 1f;

    public static bool isSoundEnabled = true;

    public static GameObject findGameObject(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// Unity's integer Random.Range excludes the maximum, so this returns 0 through pRange - 1.
    /// </summary>
    public static int getRandomNumber(int pRange)
    {
        return Random.Range(0, pRange);
    }

    /// <summary>
    /// Also excludes pMax: for 3 and 7 the offset is 0 to 3, giving 3 through 6.
    /// </summary>
    public static int getRandomNumber(int pMin, int pMax)
    {
        int maxRange = pMax - pMin;
        int randomNumber = Random.Range(0, maxRange);
        return pMin + randomNumber;
    }

    /// <summary>
    /// Fisher-Yates shuffle in place: walking n down from the end, each slot swaps with a random
    /// index from 0 to n. Arrays of zero or one element are left unchanged. The
    /// List&lt;GameObject&gt; and int[] overloads below work the same way.
    /// </summary>
    public static void Shuffle(SPData[] list)
    {
        System.Random rng = new System.Random();

        int n = list.Length;

        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);

            SPData value = list[k];

            list[k] = list[n];

            list[n] = value;
        }
    }

    public static void Shuffle(System.Collections.Generic.List<GameObject> list)
    {
        System.Random rng = new System.Random();
        
        int n = list.Count;
        
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
              
            GameObject value = list[k];
            
            list[k] = list[n];
            
            list[n] = value;
        }
    }

    public static void Shuffle(int[] list)
    {
        System.Random rng = new System.Random();

        int n = list.Length;

        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);

            int value = list[k];

            list[k] = list[n];

            list[n] = value;
        }
    }

    /// <summary>
    /// Returns null when not paused or when the host object is inactive, since StartCoroutine
    /// cannot run there; otherwise returns a coroutine that callers can yield on until the game is
    /// resumed.
    /// </summary>
    public static Coroutine _sync(MonoBehaviour onBehaviour)
    {
        if (GAME_TIMESCALE == 1f)
        {
            return null;
        }

        if (!onBehaviour.gameObject.activeSelf)
        {
            return null;
        }

        return onBehaviour.StartCoroutine(PauseRoutine());
    }
    public static void DestroyObj(GameObject obj)
    {
        Object.Destroy(obj);
    }

    public static IEnumerator PauseRoutine()
    {
        while (GAME_TIMESCALE != 1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForEndOfFrame();
    }

    public static bool isPaused()
    {
        return isPausedVar;
    }

    /// <summary>
    /// Pausing twice changes nothing; it returns the new state, which is always true after this
    /// call, and resumeGame returns false after its call.
    /// </summary>
    public static bool pauseGame()
    {
        if (!isPausedVar)
        {
            isPausedVar = true;
            GAME_TIMESCALE = 0f;
            Time.timeScale = GAME_TIMESCALE;
        }
        return isPausedVar;
    }

    public static bool resumeGame()
    {
        if (isPausedVar)
        {
            isPausedVar = false;
            GAME_TIMESCALE = 1f;
            Time.timeScale = GAME_TIMESCALE;
        }
        return isPausedVar;
    }

    public static void AnimateText(MonoBehaviour mono, TextMesh txt, int from, int to, float time)
    {
        mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
    }

    public static void AnimateTextRealTime(MonoBehaviour mono, TextMesh txt, int from, int to, float time)
    {
        mono.StartCoroutine(animateTextCoroutineRealTime(txt, from, to, time));
    }

    /// <summary>
    /// Moves from toward to at a signed constant speed: 0 to 100 over 2 seconds counts 50 per
    /// second of scaled time. Text is written after each yield, and the final line sets the exact
    /// end value in case the last step overshot.
    /// </summary>
    private static IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time)
    {
        float speed = (to - from) / time;

        if (speed > 0)
        {
            while (from < to)
            {
                from += speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }
        else
        {
            while (from > to)
            {
                from += speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }


        txt.text = ((int)to).ToString();
    }

    /// <summary>
    /// Uses real time between frames instead of Time.deltaTime, so the count still advances while
    /// timeScale is 0, such as on a paused or result screen.
    /// </summary>
    private static IEnumerator animateTextCoroutineRealTime(TextMesh txt, float from, float to, float time)
    {
        float speed = (to - from) / time;

        float dT = 0f;
        float prevTime = Time.realtimeSinceStartup;
        if (speed > 0)
        {
            while (from < to)
            {
                dT = Time.realtimeSinceStartup - prevTime;
                prevTime = Time.realtimeSinceStartup;
                from += speed * dT;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }
        else
        {
            while (from > to)
            {
                dT = Time.realtimeSinceStartup - prevTime;
                prevTime = Time.realtimeSinceStartup;
                from += speed * dT;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }


        txt.text = ((int)to).ToString();
    }

    /// <summary>
    /// Returns radians from Atan2, between -pi and pi, with 0 pointing along +x from startVect to
    /// destVect.
    /// </summary>
    public static float getAngle(Vector2 destVect, Vector2 startVect)
    {
        float dx = destVect.x - startVect.x;
        float dy = destVect.y - startVect.y;

        float angleInRad = Mathf.Atan2(dy, dx);

        return angleInRad;
    }

    public static void playParticles(ParticleSystem psys, bool flag)
    {
        if(psys == null)
        {
            return;
        }
        if (flag)
        {
            psys.Play();
        }
        else
        {
            psys.Stop();
        }
    }

    public static void lookAtTarget(MonoBehaviour mono, GameObject current, GameObject target, float rotationSpeed, bool rotateY)
    {
        mono.StartCoroutine(lookAtRoutine(current, target, rotationSpeed, rotateY));
    }


    /// <summary>
    /// Loops forever, turning current toward target a step each frame; it ends only when the
    /// hosting coroutine is stopped or its owner goes away. With rotateY, pitch and roll are zeroed
    /// so the object turns only around its vertical axis.
    /// </summary>
    private static IEnumerator lookAtRoutine(GameObject current, GameObject target, float rotationSpeed, bool rotateY)
    {
        Vector3 curPos = current.transform.position;
        Vector3 targetPos = target.transform.position;
        while (true)
        {

            yield return new WaitForEndOfFrame();
            targetPos = target.transform.position;
            curPos = current.transform.position;
            Quaternion rotation = Quaternion.LookRotation(targetPos - curPos);
            Vector3 newRotation = rotation.eulerAngles;
            if (rotateY)
            {
                newRotation.x = newRotation.z = 0;
            }
            current.transform.rotation = Quaternion.Slerp(current.transform.rotation, Quaternion.Euler(newRotation), rotationSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Unlike Mathf.Sign, which returns 1 for zero, this returns 0 for zero.
    /// </summary>
    public static float Sign(float number)
    {
        return number < 0 ? -1 : number > 0 ? 1 : 0;
    }

    public static void UpdateText(tk2dTextMesh txt, string txtStr)
    {
        txt.text = txtStr;
        txt.Commit();
    }

    public static void UpdateText(TextMesh txt, string txtStr)
    {
        txt.text = txtStr;
    }

    public static GameObject playerObj;

    /// <summary>
    /// Caches the first object tagged Player; Unity's null check makes a destroyed cached object
    /// look null, so a later call searches again.
    /// </summary>
    public static GameObject getPlayer()
    {
        if (playerObj == null)
        {
            playerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
        }
        return playerObj;
    }

    private static HudScript hudObj;

    public static HudScript getHud()
    {
        if (hudObj == null)
        {
            hudObj = GameObject.FindGameObjectWithTag("Hud").gameObject.GetComponent<HudScript>();
        }

        return hudObj;
    }

    public static void playSound(AudioSource sound)
    {
        if (sound == null)
        {
            return;
        }

        if (isSoundEnabled)
        {
            sound.Play();
        }
    }

    /// <summary>
    /// Looping is set only when sound is enabled and playback starts, so with sound off the clip's
    /// loop setting stays unchanged.
    /// </summary>
    public static void playSound(AudioSource sound, bool isLoop)
    {
        if (sound == null)
        {
            return;
        }
        if (isSoundEnabled)
        {
            sound.Play();
            sound.loop = isLoop;
        }
    }

    /// <summary>
    /// Stops regardless of isSoundEnabled, so sounds started before it was turned off can still be
    /// stopped.
    /// </summary>
    public static void stopSound(AudioSource sound)
    {
        if (sound == null)
        {
            return;
        }

        sound.Stop();
    }

    /// <summary>
    /// Hides the persistent environment, when one is registered and visible, before loading the
    /// scene synchronously by name.
    /// </summary>
    public static void LoadScene(string pScene)
    {
        EnvironmentLoader loader = EnvironmentLoader.Instance;

        if (loader != null)
        {
            if (loader.isEnvironmentVisible())
            {
                loader.setEnvironmentVisible(false);
            }
        }
        Application.LoadLevel(pScene);
    }


    /// <summary>
    /// Returns 1 when the enemy is left of the player in the player's local space, 2 when right and
    /// 0 when exactly ahead or behind.
    /// </summary>
    public static int GetNewUnitDirection(Transform enemyTranform)
    {
        Transform playerTransform = getPlayer().transform;
        Vector3 relativePos = playerTransform.transform.InverseTransformPoint(enemyTranform.position);

        if (relativePos.x < 0.0)
        {
            return 1;
        }
        else if (relativePos.x > 0.0)
        {
            return 2;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Scales from an 800x480 reference to the current screen: on a 1600-wide screen x 100 becomes
    /// 200. z is dropped to 0.
    /// </summary>
    public static Vector3 getResolutionIndependentTouch(Vector3 pos)
    {
        float xTouch = pos.x * (Screen.width / 800.0f);
        float yTouch = pos.y * (Screen.height / 480.0f);

        Vector3 resolutionIndependentLocation = new Vector3(xTouch, yTouch, 0);
        return resolutionIndependentLocation;
    }
}
