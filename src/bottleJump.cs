/*
 * Controls the player bottle in a level: a tap becomes a jump with one full spin, the camera
 * trails the bottle, and contacts and triggers decide landing, riding moving objects, winning and
 * dying. Update only records the tap and FixedUpdate consumes it, so input meets physics once per
 * step. isJump and isDoubleJump both block jumping; a ground contact or leaving a ridden object
 * clears them, and a ground trigger sets both. Winning runs TongGuan and losing runs Again; each
 * one updates GameCtrl, shows its panel, wires its buttons and destroys the bottle.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class bottleJump : MonoBehaviour
{
    private bool isJump;

    private bool isDoubleJump;

    private float speed = 3f;

    public float smooth = 4f;

    private float m_Time = 1f;

    public Rigidbody2D bottlebody;

    public AudioSource _source;

    public GameObject loadingPanel;

    /// <summary>
    /// Seconds since start, added each physics step. Nothing resets it, so the 0.3 s wait only
    /// guards the first moments of the level.
    /// </summary>
    private float cd;

    public static bottleJump instance;

    /// <summary>
    /// While true, the camera follows; landing on a "fly" object clears it, and leaving a ridden
    /// object sets it again.
    /// </summary>
    private bool noFly = true;

    private Transform startParent;

    /// <summary>
    /// Time spent touching "fly" objects. It is not cleared on exit, so separate contacts add up
    /// toward the 2 s limit.
    /// </summary>
    private float standTime;

    private bool tap;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Puts the center of mass one unit below the body's origin.
        bottlebody.centerOfMass = new Vector3(0f, -1f, 0f);
        // Starts solid; setting isTrigger later lets the bottle fall through whatever it touches.
        base.gameObject.GetComponent<Collider2D>().isTrigger = false;
        _source = this.GetComponent<AudioSource>();
        // A missing key reads as 0, so the landing sound plays by default; this is the same
        // "sound" key that UIcontrol toggles.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            _source.mute = false;
        }
        else
        {
            _source.mute = true;
        }
        // Stored so PlayerDelParent can restore it after the bottle rides a moving object.
        startParent = transform.parent;
    }

    private void Update()
    {
        // A tap is kept for the next physics step, as a frame may pass without one.
        if (Input.GetMouseButtonDown(0))
        {
            tap = true;
        }
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
        cd += Time.deltaTime;
        if (cd > 0.3f && tap && !isJump && !isDoubleJump)
        {
            // A fixed launch of 3 to the right and 5 up. DORotate then adds -360 to z over m_Time
            // (1 s), which is one full spin; FastBeyond360 keeps the whole turn instead of
            // treating it as no change.
            bottlebody.velocity = new Vector2(speed, 5f);
            isJump = true;
            transform.DORotate(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z + -360f), m_Time, RotateMode.FastBeyond360);
        }
        // Cleared every step, so a tap that cannot jump is dropped rather than saved for later.
        tap = false;
        if (noFly)
        {
            this.CameraFollow();
        }
    }

    private void CameraFollow()
    {
        float x = transform.position.x;
        // Only x follows, clamped to 0..40. Each step closes smooth × deltaTime of the gap, for
        // example 4 × 0.02 = 8% with a 0.02 s step.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(Mathf.Clamp(x, 0f, 40f), Camera.main.transform.position.y, Camera.main.transform.position.z), smooth * Time.deltaTime);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only contacts on the "ground" layer count as landings.
        if (collision.gameObject.layer == LayerMask.NameToLayer("ground"))
        {
            isJump = false;
            isDoubleJump = false;
            _source.Play();
            if ("desk".Equals(collision.transform.tag))
            {
                // FindWithTag returns null when no object carries the tag, so each branch needs a
                // tagged object with that component in the scene.
                GameObject.FindWithTag("fly").GetComponent<PlaneMove>().isFly = true;
            }
            if ("fly".Equals(collision.transform.tag))
            {
                noFly = false;
            }
            if ("endFly".Equals(collision.transform.tag))
            {
                GameObject.FindWithTag("End").GetComponent<EndFly>().isFly = true;
            }
            if ("lampCollider".Equals(collision.transform.tag))
            {
                GameObject.FindWithTag("lamp").GetComponent<LampRotate>().isRotate = true;
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if ("fly".Equals(collision.transform.tag))
        {
            standTime += Time.deltaTime;
            if (standTime >= 2f)
            {
                // Standing on "fly" objects for 2 s in total ends the run by making the bottle
                // fall through.
                gameOver();
                standTime = 0f;
            }
        }
    }

    private void gameOver()
    {
        base.gameObject.GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.transform.tag == "End")
        {
            Debug.Log("通关!");
            StartCoroutine(TongGuan());
        }
        // Falling into a ground trigger: the collider turns into a trigger so the bottle drops,
        // both flags block further jumps, and the first-death flag is cleared so later deaths skip
        // the tip.
        if (collision.gameObject.tag == "groundTrigger")
        {
            base.gameObject.GetComponent<Collider2D>().isTrigger = true;
            isDoubleJump = true;
            isJump = true;
            GameCtrl.isFristDie = false;
        }
        if ("carTrigger".Equals(collision.transform.tag) || "frameMove".Equals(collision.transform.tag) || "secondPlane".Equals(collision.transform.tag))
        {
            // Parents the bottle to the ridden object's parent so it moves along with it.
            this.PlayerSetParent(collision.transform.parent);
        }
    }

    /// <summary>
    /// Runs only when ggType is 2. It plays a banner at every run end and an interstitial every
    /// third: gameNumber goes 1, 2, then 3 plays it and resets to 0.
    /// </summary>
    private void showAd()
    {
        if (ShowAdType.ggType == 2)
        {
            GameCtrl.instance.BannerPlay();
            GameCtrl.gameNumber++;
            if (GameCtrl.gameNumber >= 3)
            {
                GameCtrl.instance.InterstitialPlay(0);
                GameCtrl.gameNumber = 0;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "groundTrigger")
        {
            // In scene "01_game" the first death shows the tip panel after 0.5 s, and Again starts
            // from its button; otherwise Again starts at once. Invoke looks the method up by name,
            // so renaming ShowTips stops this call.
            if (SceneManager.GetActiveScene().name.Equals("01_game") && GameCtrl.isFristDie)
            {
                Invoke("ShowTips", 0.5f);
            }
            else
            {
                StartCoroutine(Again());
            }
            // Vibrates only while "shock" is 0, which is the default.
            if (PlayerPrefs.GetInt("shock") == 0)
            {
                Handheld.Vibrate();
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if ("frameMove".Equals(collision.transform.tag))
        {
            noFly = true;
        }
    }

    private void ShowTips()
    {
        GameCtrl.instance.tipsObj.SetActive(true);
        GameCtrl.instance.tipsButton.onClick.AddListener(
            delegate
            {
                GameCtrl.instance.tipsObj.SetActive(false);
                StartCoroutine(Again());
            }
        );
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if ("carTrigger".Equals(collision.transform.tag) || "frameMove".Equals(collision.transform.tag) || "secondPlane".Equals(collision.transform.tag))
        {
            // Leaving restores the starting parent, clears the jump flags and resumes camera
            // follow.
            PlayerDelParent();
            noFly = true;
        }
    }

    private void PlayerSetParent(Transform t)
    {
        transform.parent = t;
    }

    private void PlayerDelParent()
    {
        base.transform.SetParent(startParent);
        DontDestroyOnLoad(base.transform);
        isJump = false;
        isDoubleJump = false;
    }

    private IEnumerator TongGuan()
    {
        yield return new WaitForSeconds(0.3f);
        showAd();
        // Each win adds 5 diamonds; UIcontrol shows the new total on its next frame.
        PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 5);
        GameCtrl.instance.victoryObj.SetActive(true);
        GameCtrl.instance.overObj.SetActive(false);
        base.transform.gameObject.SetActive(false);
        base.transform.GetComponent<Rigidbody2D>().simulated = false;
        bool isSceneDone = false;
        // _sceneLoad maps a build index, as a string, to a cleared flag. SaveData runs only when
        // the key exists and is still false, so replaying a cleared level does not save again. The
        // entry is then set true, or added if it was absent.
        if (GameCtrl.instance._sceneLoad.TryGetValue(SceneManager.GetActiveScene().buildIndex.ToString(), out isSceneDone) && !isSceneDone)
        {
            GameCtrl.instance.SaveData(SceneManager.GetActiveScene().buildIndex);
        }
        GameCtrl.instance._sceneLoad[SceneManager.GetActiveScene().buildIndex.ToString()] = true;
        GameCtrl.instance.returnButton.onClick.AddListener(
            delegate
            {
                GameCtrl.instance.OnHomeClick(false);
            }
        );
        GameCtrl.instance.nextButton.onClick.AddListener(
           delegate
           {
               // The build index is read at click time, so the next button loads the index after
               // the current scene.
               GameCtrl.instance.OnNextClick(SceneManager.GetActiveScene().buildIndex + 1);
           }
        );
        Destroy(base.gameObject);
    }

    private IEnumerator Again()
    {
        yield return new WaitForSeconds(0.5f);
        showAd();
        GameCtrl.instance.victoryObj.SetActive(false);
        GameCtrl.instance.overObj.SetActive(true);
        GameCtrl.instance.homeBtn.onClick.AddListener(
            delegate
            {
                GameCtrl.instance.OnHomeClick(false);
            }
        );
        GameCtrl.instance.backLevelButton.onClick.AddListener(
            delegate
            {
                // The two buttons differ only in the flag passed to OnHomeClick: false here for
                // home, true for the level list.
                GameCtrl.instance.OnHomeClick(true);
            }
        );
        GameCtrl.instance.againBtn.onClick.AddListener(
           delegate
           {
               // Retry reloads the current scene's build index.
               GameCtrl.instance.OnNextClick(SceneManager.GetActiveScene().buildIndex);
           }
        );
        transform.position = new Vector3(-2f, 2.5f, 0f);
        Destroy(base.gameObject);

    }
}
