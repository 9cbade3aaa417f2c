/*
 * Runs the menu screen. Its main buttons switch between panels, its level buttons load scenes
 * through GameCtrl, and its settings panel holds three toggles stored in PlayerPrefs. Each toggle
 * key holds 1 for off and 0 for on, and 0 is what a missing key reads as. The matching "not"
 * object is shown while a setting is off. Start must run SetBgm before controlMusic, because only
 * SetBgm fills bgmAudio. The diamond count is read back from PlayerPrefs every frame, so a reward
 * written elsewhere shows up without any call here.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIcontrol : MonoBehaviour
{
    public GameObject playUI;

    public GameObject levelUI;

    public GameObject settingObj;

    public Button[] mainBtn;

    public GameObject[] uiObj;

    public Button[] livesBtn;

    /// <summary>
    /// Set in Awake so other scripts can reach the menu through it; with several instances, the
    /// last one awakened wins.
    /// </summary>
    public static UIcontrol instance;

    public AudioClip music;

    public Button settingButton;

    public Button musicButton;

    public Button soundButton;

    public Button shockButton;

    public Button closeSettingButton;

    public GameObject notMusicObj;

    public GameObject notSoundObj;

    public GameObject notShockObj;

    public AudioSource playerSource;

    public AudioSource buttonSource;

    public AudioSource victorySource;

    private AudioSource bgmAudio;

    private GameObject player;

    public Text DiamondText;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // GameCtrl.levelShow decides whether the level picker is open when the scene starts.
        levelUI.SetActive(GameCtrl.levelShow);
        // The indices cross over: mainBtn[1] opens panel 0 and mainBtn[0] opens panel 1.
        mainBtn[1].onClick.AddListener(
            delegate
            {
                this.StartBtn(0);
            }
        );
        mainBtn[0].onClick.AddListener(
            delegate
            {
                this.StartBtn(1);
            }
        );
        this.LiveBtnClick();
        settingButton.onClick.AddListener(
            delegate
            {
                settingObj.SetActive(true);
            }
        );
        closeSettingButton.onClick.AddListener(
            delegate
            {
                settingObj.SetActive(false);
            }
        );
        // Order matters here, because controlMusic uses bgmAudio, which stays null until SetBgm
        // runs.
        this.SetBgm();
        this.controlMusic();
        this.controlSound();
        this.controlShock();
    }

    private void Update()
    {
        DiamondText.text = PlayerPrefs.GetInt("diamond").ToString();
    }

    /// <summary>
    /// Applies the stored "shock" value, then registers its toggle. bottleJump vibrates only while
    /// this key is 0.
    /// </summary>
    private void controlShock()
    {
        if (PlayerPrefs.GetInt("shock") == 1)
        {
            notShockObj.SetActive(true);
        }
        else
        {
            notShockObj.SetActive(false);
        }
        shockButton.onClick.AddListener(
            delegate
            {
                if (PlayerPrefs.GetInt("shock") == 1)
                {
                    PlayerPrefs.SetInt("shock", 0);
                    notShockObj.SetActive(false);
                }
                else
                {
                    PlayerPrefs.SetInt("shock", 1);
                    notShockObj.SetActive(true);
                }
            }
        );
    }

    private void controlSound()
    {
        // bottleJump reads this same key once at its start to mute its own landing sound.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            notSoundObj.SetActive(true);
            playerSource.mute = true;
            buttonSource.mute = true;
            victorySource.mute = true;
        }
        else
        {
            notSoundObj.SetActive(false);
            playerSource.mute = false;
            buttonSource.mute = false;
            victorySource.mute = false;
        }
        soundButton.onClick.AddListener(
            delegate
            {
                // The handler reads the key at click time instead of a cached flag, so PlayerPrefs
                // stays the one record of the setting.
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    PlayerPrefs.SetInt("sound", 0);
                    notSoundObj.SetActive(false);
                    playerSource.mute = false;
                    buttonSource.mute = false;
                    victorySource.mute = false;
                }
                else
                {
                    PlayerPrefs.SetInt("sound", 1);
                    playerSource.mute = true;
                    buttonSource.mute = true;
                    victorySource.mute = true;
                    notSoundObj.SetActive(true);
                }
            }
        );
    }

    private void controlMusic()
    {
        // SetBgm has already started playback, so the "off" branch has to stop it.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            bgmAudio.Stop();
            notMusicObj.SetActive(true);
        }
        else
        {
            bgmAudio.Play();
            notMusicObj.SetActive(false);
        }
        musicButton.onClick.AddListener(
            delegate
            {
                if (PlayerPrefs.GetInt("music") == 1)
                {
                    PlayerPrefs.SetInt("music", 0);
                    bgmAudio.Play();
                    notMusicObj.SetActive(false);
                }
                else
                {
                    PlayerPrefs.SetInt("music", 1);
                    notMusicObj.SetActive(true);
                    bgmAudio.Stop();
                }
            }
        );
    }

    private void SetBgm()
    {
        // Uses the AudioSource on this same GameObject, so one must exist there.
        bgmAudio = this.GetComponent<AudioSource>();
        bgmAudio.clip = music;
        bgmAudio.Play();
    }

    /// <summary>
    /// Shows uiObj[a] and hides every other panel. An index at or past the end changes nothing,
    /// while a negative one hides all panels. Example: with three panels, a = 1 leaves only
    /// uiObj[1] active.
    /// </summary>
    public void StartBtn(int a)
    {
        if (a >= uiObj.Length)
        {
            return;
        }
        for (int i = 0; i < uiObj.Length; i++)
        {
            if (a == i)
            {
                uiObj[a].SetActive(true);
            }
            else
            {
                uiObj[i].SetActive(false);
            }

        }
    }

    public void LiveBtnClick()
    {
        for (int i = 0; i < livesBtn.Length; i++)
        {
            // Copied into a local inside the loop, so each closure keeps its own button and not
            // the last one.
            Button button = livesBtn[i];
            button.onClick.AddListener(
                delegate
                {
                    // The button's GameObject name must be an integer string, passed to
                    // LoadScenes; any other name makes int.Parse throw when the button is clicked.
                    GameCtrl.instance.LoadScenes(int.Parse(button.name));
                }
            );
        }
    }
}
