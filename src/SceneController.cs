/*
 * Runs the HUD and flow of each level. It loads popup prefabs from Resources, shows the level
 * number and a running play timer, tracks broken hearts, and opens the pause, hint, win and
 * game-over popups. Answer controllers call TapContinue on a win and hurt on a mistake, and they
 * read paused through isPaused. resume destroys the current popup and restores time. Hint counts,
 * hint cooldowns and saved play time live in PlayerPrefs, and broken hearts carry across scenes
 * through a static counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Events;


public class SceneController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; UseHint reads HintText through it.
    /// </summary>
    public static SceneController instance = null;

    [TextArea(3, 10)]
    public string HintText = "This is a hint text";
    /// <summary>
    /// Total level count shown after the current scene's name in the level label.
    /// </summary>
    protected int SceneCount = 80;
    public Text levelText, timeText;
    private string levelTextFormat = "{0} OF {1}";
    private float timeElapsed;
    public static float timeStart;
    /// <summary>
    /// Time.time when this controller woke; the timer shows play time since then plus the
    /// timeElapsed saved from earlier levels.
    /// </summary>
    float timeSt;
    /// <summary>
    /// Static, so only the last popup opened is remembered, and resume destroys only that one.
    /// </summary>
    static GameObject popup;
    GameObject pauseMenu, hintMenu, gameOverMenu, _redScreen, newHint;
    GameObject buyPanel;
    protected GameObject tapToContinue;
    [HideInInspector]
    public bool paused = false;

    /// <summary>
    /// Static, so broken hearts carry over when a new scene loads its own controller; it is reset
    /// to 0 only on game over.
    /// </summary>
    static int hearts_broken = 0;
    int max_hearts = 3;

    GameObject[] heartObjects = new GameObject[3];
    Sprite BrokenHeartSprite;

    GameObject _redPopupHolder;


    public void Shake()
    {
        GameObject.Find("btnHint").GetComponent<Animator>().Play("Shake");
    }
    void Awake()
    {
        instance = this;
        timeSt = Time.time;
        // A missing key reads as 0, so a first run starts the timer at zero.
        timeElapsed = PlayerPrefs.GetFloat("timeElapsed");

        _redScreen = Resources.Load<GameObject>("Default/red");
        tapToContinue = Resources.Load<GameObject>("Default/TapToContinue/tapToContinue");
        pauseMenu = Resources.Load<GameObject>("Default/pause/pause");
        hintMenu = Resources.Load<GameObject>("Default/hint/hint");
        gameOverMenu = Resources.Load<GameObject>("Default/GameOver/gameOver");
        BrokenHeartSprite = Resources.Load<Sprite>("Default/heart_broken");
        newHint = Resources.Load<GameObject>("Default/VideoOrBuy/VideoOrBuy");
        buyPanel = Resources.Load<GameObject>("Default/HintsPanel/HintsPanel");
        GameObject.Find("btnPause").GetComponent<Button>().onClick.AddListener(pause);
        GameObject.Find("btnHint").GetComponent<Button>().onClick.AddListener(HintPressedNew);

        if (levelText == null)
            levelText = GameObject.Find("levelText").GetComponent<Text>();
        // For example, a scene named 12 shows "12 OF 80".
        levelText.text = string.Format(levelTextFormat, SceneManager.GetActiveScene().name, SceneCount);

        if (timeText == null)
            timeText = GameObject.Find("timeText").GetComponent<Text>();

        initHearts();

        // Resizes an attached box collider to cover the whole camera view, dividing by local scale
        // because collider size is in local units; for example, a 10x20 world-unit view at scale 2
        // gives a 5x10 collider.
        BoxCollider2D c = GetComponent<BoxCollider2D>();
        if (c != null)
        {

            Vector3 upperCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
            Vector3 bottomCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));

            c.size = new Vector2((upperCorner.x - bottomCorner.x) / transform.localScale.x, (upperCorner.y - bottomCorner.y) / transform.localScale.y);
        }

        // The hint button shakes every 5 seconds when the stored day differs from today or the
        // stored hour is more than 3 away; with stored hour 9 it shakes at 13:00 but not at 12:00.
        if (PlayerPrefs.GetInt("Day") == DateTime.Now.Day)
        {
            if (Mathf.Abs(PlayerPrefs.GetInt("Hour") - DateTime.Now.Hour) > 3)
            {
                InvokeRepeating("Shake", 5.0F, 5.0F);

            }
        }
        else
        {
            InvokeRepeating("Shake", 5.0F, 5.0F);
        }

        paused = false;
    }

    void initHearts()
    {
        heartObjects[0] = GameObject.Find("heart1");
        heartObjects[1] = GameObject.Find("heart2");
        heartObjects[2] = GameObject.Find("heart3");
        // Redraws hearts broken on earlier levels, since hearts_broken survives scene loads.
        for (int i = 0; i < hearts_broken; i++)
            heartObjects[i].GetComponent<Image>().sprite = BrokenHeartSprite;
    }

    public void pause()
    {
        // Time.timeScale 0 freezes scaled-time motion and coroutine waits while the menu is open.
        Time.timeScale = 0;
        popup = Instantiate(pauseMenu, Vector3.zero, Quaternion.identity);
        paused = true;
        // The buttons are looked up after the prefab is created, so they must exist in it under
        // these names.
        GameObject btnResume = GameObject.Find("btnResume");
        btnResume.GetComponent<Button>().onClick.AddListener(() =>
        {
            resume();


        });
        GameObject btnPlay = GameObject.Find("btnPlay");
        btnPlay.GetComponent<Button>().onClick.AddListener(() =>
        {
            resume();

            // resume runs first so the time scale is back to 1 before the scene changes.
            MenuController.NewGame();


        });
        GameObject btnCheckpoint = GameObject.Find("btnCheckpoint");
        btnCheckpoint.GetComponent<Button>().onClick.AddListener(() =>
        {
            resume();

            MenuController.LastCheckpoint();


        });
    }
    public void HintPressedNew()
    {
        popup = Instantiate(newHint, Vector3.zero, Quaternion.identity);
        Time.timeScale = 0;
        paused = true;
    }
    public void UseHint()
    {
        // A missing Hints key and a zero count both open the buy panel, and paused is left
        // unchanged.
        if (PlayerPrefs.HasKey("Hints"))
        {
            if (PlayerPrefs.GetInt("Hints") > 0)
            {
                // Spends one hint before showing the text, and the label shows what remains; for
                // example, 3 stored hints leave 2.
                PlayerPrefs.SetInt("Hints", PlayerPrefs.GetInt("Hints") - 1);
                popup = Instantiate(hintMenu, Vector3.zero, Quaternion.identity);
                GameObject.Find("hintText").GetComponent<Text>().text = SceneController.instance.HintText;
                GameObject.FindGameObjectWithTag("txt").GetComponent<Text>().text = PlayerPrefs.GetInt("Hints").ToString();


                paused = true;
                GameObject btnResume = GameObject.Find("btnResume");
                btnResume.GetComponent<Button>().onClick.AddListener(resume);
            }
            else
                popup = Instantiate(buyPanel, Vector3.zero, Quaternion.identity);
        }
        else
            popup = Instantiate(buyPanel, Vector3.zero, Quaternion.identity);
    }
    /// <summary>
    /// Minutes since the start of 2017, counting 365-day years and the 1-based day of the year; at
    /// 01:30 on the second day of 2017 it gives 2*1440 + 60 + 30 = 2970.
    /// </summary>
    public int timetoMinutes()
    {
        int temp = (DateTime.Now.Year - 2017) * 365 * 24 * 60;
        temp += DateTime.Now.DayOfYear * 24 * 60;
        temp += DateTime.Now.Hour * 60;
        temp += DateTime.Now.Minute;
        return temp;
    }
    /// <summary>
    /// Key built from the year and the day of the year, so each calendar day gets its own hint
    /// counter.
    /// </summary>
    public string timetoString()
    {
        return DateTime.Now.Year + " " + DateTime.Now.DayOfYear;
    }
    public void myhint()
    {
        if (!PlayerPrefs.HasKey(timetoString()))
        {
            PlayerPrefs.SetInt(timetoString(), 0);
        }
        if (!PlayerPrefs.HasKey("lasthintminute"))
        {
            PlayerPrefs.SetInt("lasthintminute", 0);
        }
        // The daily count of hints from videos stops at three; videoSuccess raises it.
        if (PlayerPrefs.GetInt(timetoString()) == 3)
        {
            popup = Instantiate(hintMenu, Vector3.zero, Quaternion.identity);
            GameObject.Find("hintText").GetComponent<Text>().text = "Next hint will be available tomorrow";

            paused = true;
            GameObject btnResume = GameObject.Find("btnResume");
            btnResume.GetComponent<Button>().onClick.AddListener(resume);

            return;
        }
        // There is a 15-minute cooldown after the last successful video; a last hint at minute
        // 1000 checked at 1010 shows "available in 5 minutes".
        if (PlayerPrefs.GetInt("lasthintminute") + 15 > timetoMinutes())
        {
            popup = Instantiate(hintMenu, Vector3.zero, Quaternion.identity);
            GameObject.Find("hintText").GetComponent<Text>().text = "Next hint will be available in " + (PlayerPrefs.GetInt("lasthintminute") + 15 - timetoMinutes()).ToString() + " minutes";

            paused = true;
            GameObject btnResume = GameObject.Find("btnResume");
            btnResume.GetComponent<Button>().onClick.AddListener(resume);

            return;
        }

        popup = Instantiate(hintMenu, Vector3.zero, Quaternion.identity);
        GameObject.Find("hintText").GetComponent<Text>().text = "Watch video to get the hint. Note: If video is not starting automatically, please check your internet connection";


        paused = true;
        GameObject btnResume2 = GameObject.Find("btnResume");
        btnResume2.GetComponent<Button>().onClick.AddListener(resume);
        // Counters are not changed here; videoSuccess records the day's count and when the
        // cooldown starts.
        UnityAds.instance.ShowRewardedAd(true);
    }
    public void videoSuccess()
    {
        PlayerPrefs.SetInt(timetoString(), PlayerPrefs.GetInt(timetoString()) + 1);
        PlayerPrefs.SetInt("lasthintminute", timetoMinutes());
    }

    public void hint()
    {
        GoogleAnalytics.instance.LogHintClick();
        if (!PlayerPrefs.HasKey("installedapp"))
        {
            return;
        }
        if (!PlayerPrefs.HasKey("AlRated"))
        {
            return;
        }
    }
    public void testttt()
    {
        Debug.Log("WORKS");
    }
    public void Hinted()
    {
        popup = Instantiate(hintMenu, Vector3.zero, Quaternion.identity);
        GameObject.Find("hintText").GetComponent<Text>().text = PlayerPrefs.GetInt("Hints").ToString();

        paused = true;
        GameObject btnResume = GameObject.Find("btnResume");
        btnResume.GetComponent<Button>().onClick.AddListener(resume);
    }
    /// <summary>
    /// Destroys the current popup, clears the pause flag and sets time back to normal; every resume
    /// button wired in this class calls it.
    /// </summary>
    public void resume()
    {
        Destroy(popup);
        paused = false;
        Time.timeScale = 1;
    }

    protected void FixedUpdate()
    {
        // Refreshes the timer label on each physics step, but displayTime returns early while
        // paused.
        displayTime();
    }

    void displayTime()
    {
        if (paused)
            return;
        // For example, 65 s in this scene plus 3600 saved shows 01:01:05; Hours wraps at 24
        // because days are not shown.
        TimeSpan t = TimeSpan.FromSeconds(Time.time - timeSt + timeElapsed);
        string time = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        timeText.text = time;
    }
    public bool isPaused()
    {
        return this.paused;
    }
    public void TapContinue()
    {
        // Save the time spend on this level.
        PlayerPrefs.SetFloat("timeElapsed", timeElapsed + Time.time - timeSt);

        Instantiate(tapToContinue);
        SoundsController.PlaySound("Win");
        // Setting paused stops answer input and freezes the timer label after a win.
        paused = true;
    }

    public void hurt(bool animate)
    {
        Handheld.Vibrate();
        _redPopupHolder = Instantiate(_redScreen, Vector3.zero, Quaternion.identity);

        // Marks the next heart broken and raises the count; with one heart already broken, this
        // breaks heart2 and the count becomes 2.
        heartObjects[hearts_broken++].GetComponent<Image>().sprite = BrokenHeartSprite;
        SoundsController.PlaySound("Error");
        // On the third broken heart, the counter resets so the next attempt starts with full
        // hearts, and input stops under the game-over menu.
        if (hearts_broken == max_hearts)
        {
            hearts_broken = 0;
            paused = true;
            Instantiate(gameOverMenu);
            GameObject.Find("btnRestart").GetComponent<Button>().onClick.AddListener(MenuController.LastCheckpoint);
            GameObject.Find("btnHome").GetComponent<Button>().onClick.AddListener(() =>
            {
                paused = false;
                SceneLoader.LoadScene("Menu");
            });
        }
    }
    static UnityAction at;
}
