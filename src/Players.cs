/*
 * Runs one play of the rocket level. Start spawns the chosen player prefab and fills the HUD.
 * Update turns held input into upward movement and a turbo meter, times a death, runs the continue
 * countdown and ramps the engine sound. Trigger hits either break a platform, kill the player or
 * finish the level. Game over, finishing and continuing switch between the three panels and set
 * the GameOver and GameFinish flags, which block input in Update. Score, level, tokens and best
 * score go to the static GameValues and to PlayerPrefs before any scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.PlayerLoop;

public class Players : MonoBehaviour
{
   
    [Header("PLAYER")]
    public GameObject[] Player;
    /// <summary>
    /// Parent of the spawned player model; it is hidden on game over and shown again on continue.
    /// </summary>
    public GameObject PlayerTransform;
    public Animator PlayerAnim;
    public GameObject PlayerDestroyPartcile;
    /// <summary>
    /// Seconds the current press has lasted; on release it decides whether the player drops.
    /// </summary>
    private float flyTime;
    /// <summary>
    /// Seconds played until game over or finish; at the finish it picks the stars and the score
    /// bonus.
    /// </summary>
    private float playTime;
    [Header ("ANİMATOR")]
    public Animator CameraAnim;
    public Animator HatAnim;
    [Header ("CANVAS")]
    public GameObject GamePanel;
    public GameObject GameoverPanel;
    public GameObject LevelUpPanel;
    public Text GamepanelScoreText;
    public Text GameoverScoreText;
    public Text BestScoreText;
    public Text[] LevelText;
    public Text NextLevelText;
    public Image LevelBar;
    public Text ResetLevelTimeText;
    public Image ResetLevelButton;
    public Image VideoResetButton;
    public GameObject[] Stars;
    public Text LevelUpScore;
    public GameObject RevardToken;
    [Header ("GAME")]
    private bool GameOver;
    private bool GameFinish;
    private int NextLevelCount;
    /// <summary>
    /// Breaks needed to fill the level bar, 200 plus the level, so level 5 needs 205.
    /// </summary>
    private float LevelComplate;
    private int LevelComplateCount;
    /// <summary>
    /// Set to 1 by a continue, so the video continue is offered once per scene load.
    /// </summary>
    private int ResetLevelCount;
    [Header ("PARTICLE")]
    public GameObject LevelUpParticle;
    public GameObject TurboFlyParticle;
    public GameObject TurboRocketParticle;
    public GameObject TurboTitleParticle;
    public GameObject RewardLevelUpParticle;
    [Header ("TURBO")]
    public GameObject TurboBarLimitB;
    public Image TurboBarTitle;
    public Image TurboBar;
    public GameObject TurboBarBackground;
    public GameObject TurboBarWarning;
    private bool Turbo;
    /// <summary>
    /// Outside turbo this is a charge that starts turbo at 2; inside turbo it is the seconds left,
    /// counting down from 3.5.
    /// </summary>
    private float TurboTime;
    [Header ("SOUND")]
    public AudioClip PlatformBreak;
    /// <summary>
    /// Ramps between 0 and 4 and is mapped to an audio pitch from 1 to 2 at the end of Update.
    /// </summary>
    private float PlatformBreakPitch;
    private bool soundchecker;
    private AudioSource AS;
    public AudioSource RocketSound;
    public AudioClip LevelUpSound;
    public AudioClip MetalSound;
    public AudioSource[] AS2;
    /// <summary>
    /// Static, so it keeps counting game overs across scene loads until an interstitial ad is due.
    /// </summary>
    public static int VideoAdsCount;

    [Header("ColoredMaterial")]
    public Material ColoredMaterial;

    private float PlayerSpeed = .3f;
    /// <summary>
    /// Static flag, 1 while turbo runs; platformdes reads it to let enemy platforms break.
    /// </summary>
    public static int isTurbo = 0;
    private bool Dead;
    private float DeadTime;
    /// <summary>
    /// Seconds left to accept the video continue after a game over.
    /// </summary>
    private float ResetLevelTime = 4;
    private float Rocketvolume = .25f;

    void Start ()
    {
        // Reset here because a static keeps its value across scene loads.
        isTurbo = 0;
        // OYUN BAYINDA SEÇTİĞİMİZ OBJENİN İNSTANTİATE EDİYORUZ
        GameObject g = Instantiate (Player [GameValues.Players],  Player [GameValues.Players].transform.position, Player [GameValues.Players].transform.rotation);
        g.transform.parent = PlayerTransform.transform;
        // Assigning parent keeps the world scale, so the local scale is set back to 1.
        g.transform.localScale = new Vector3(1, 1, 1);
        GamePanelOpen ();
        LevelUpParticle.SetActive (false);
        LevelComplate = 200+GameValues.Level;
        AS = GetComponent <AudioSource> ();
        LevelText [0].text = "" + GameValues.Level;
        LevelText [1].text = "" + GameValues.Level;
        NextLevelCount = GameValues.Level+1;
        NextLevelText.text =""+NextLevelCount;
        GamepanelScoreText.text="SCORE:"+GameValues.Score;
        

        //REKLAM HAZIR MI KONTROL
        Advertisement.IsReady();

        //SOUND KONTROL
        if (GameValues.Sound == 1)
        {
            
            foreach (AudioSource s in AS2)
            {
                s.enabled = false;
            }
        }
    }
	
	void Update ()
    {
        if (GameFinish == false && GameOver == false)
        {
            playTime += Time.deltaTime;
        }
        // While held, this counts press time, charges turbo only outside turbo, and moves up 0.3
        // units per frame (0.4 in turbo) unless a hit is pending.
        if (Input.GetMouseButton (0) && GameOver == false && GameFinish == false) 
        {
            flyTime += Time.deltaTime;
            if (!Turbo) // EĞER TURBO MODDA DEĞİLSEK BUDA ŞUNU SAĞLIYOR (KOD FALSE) TURBOYA GİRDİĞİMİZDE COMBO KAYDETMESİN
            {
                CameraAnim.SetBool("Fly", true);
                PlayerAnim.SetBool("Fly", true);
                TurboTime += Time.deltaTime;
            }
            HatAnim.SetBool("Fly", true);
            soundchecker = true;
            if (Dead == false)
            {
                transform.Translate(Vector3.up*PlayerSpeed);// ==> TAP TAP UÇUŞ Kİ BİRAZ UÇAR BİRAZDADOLMADAN AŞAĞI GELİR 
            }

        }
        if (Input.GetMouseButtonUp(0) && GameOver == false && GameFinish == false) 
        {
            CameraAnim.SetBool("Fly", false);
            PlayerAnim.SetBool("Fly", false);
            soundchecker = false;
            HatAnim.SetBool("Fly", false);
            // Releasing after at least 0.075 s of holding drops the player 0.75 units; a shorter
            // tap keeps the position.
            if (flyTime >= .075f)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y-.75f, transform.position.z);
            }
            flyTime = 0;
            // Releasing also clears a pending hit, so a hit leads to game over only if Dead stays
            // set for 0.05 s.
            Dead = false;
        }
        //DEAD KONROLÜ
        if (Dead == true)
        {
            DeadTime += Time.deltaTime;
            if (DeadTime >= .05f)
            {
                GameoverPanelOpen ();
                GameOver = true;
                Dead = false;
            }
        }
        else
        {
            DeadTime = 0;
        }
        // TURBO BAR
        if (TurboTime >= .5f)
        {
            TurboBarLimitB.SetActive (true);
        }
        if (TurboTime <= 0)
        {
            TurboBarLimitB.SetActive (false);
        }
        // At 2 charge turbo starts, and TurboTime becomes a 3.5 s countdown.
        if (TurboTime >= 2f && Turbo == false)
        {
            Turbo = true;
            TurboTime = 3.5f;
        }
        if (Turbo)
        {
            TurboTime -= Time.deltaTime;
            TurboBarBackground.SetActive (true);
            TurboRocketParticle.SetActive (true);
            TurboTitleParticle.SetActive (true);
            TurboFlyParticle.SetActive (true);
            PlayerAnim.SetBool("Turbo", true);
            CameraAnim.SetBool("Turbo", true);
            TurboBarTitle.color = new Color (1, 1, 1, 1);
            PlayerSpeed = .4f;
            // The fill follows the countdown; for example, 1.75 s left gives 0.5.
            TurboBar.fillAmount = TurboTime / 3.5f;
            isTurbo = 1;

            // In the last second the warning shows and the title hides.
            if (TurboTime <= 1f)
            {
                TurboBarWarning.SetActive (true);
                TurboBarTitle.enabled = false;
            }
            if (TurboTime <= 0f)
            {
                Turbo = false;
                // Ending turbo also restarts the pitch ramp from 0.
                PlatformBreakPitch = 0;
            }
        }
        else
        {
            TurboBarBackground.SetActive (false);
            TurboFlyParticle.SetActive (false);
            TurboRocketParticle.SetActive (false);
            TurboTitleParticle.SetActive (false);
            TurboBarWarning.SetActive(false);
            PlayerAnim.SetBool("Turbo", false);
            CameraAnim.SetBool("Turbo", false);
            TurboBarTitle.color = new Color (1, 1, 1, .5f);
            TurboBarTitle.enabled = true;
            PlayerSpeed = .3f;
            isTurbo = 0;
            // Outside turbo the charge drains one unit per 3.5 s, and holding adds one unit per
            // second, so it builds only while the button is held.
            if (TurboTime > 0)
            {
                TurboTime -= Time.deltaTime/3.5f;
            }
            // This bar is scaled by 2.25, so a charge of 2, where turbo starts, shows about 0.89.
            TurboBar.fillAmount = TurboTime / 2.25f;
        }
        if (GameOver == true)
        {
            // With no continue used and an ad ready, the restart button is disabled and darkened
            // for 4 s while the video button's fill runs down; for example, 1 s left gives 0.25.
            if(ResetLevelCount == 0 && Advertisement.IsReady())
            {
                if (ResetLevelTime > 0)
                {
                ResetLevelTime -= Time.deltaTime;
                ResetLevelTimeText.text = " NO THANKS";
                VideoResetButton.fillAmount = ResetLevelTime/4;
                VideoResetButton.GetComponent <Button> ().enabled = true;
                ResetLevelButton.GetComponent <Button> ().enabled = false;
                ResetLevelButton.color = new Color32 (20, 20, 20, 255);
                }
                else 
                {
                VideoResetButton.GetComponent <Button> ().enabled = false;
                ResetLevelButton.GetComponent <Button> ().enabled = true;
                ResetLevelButton.color = new Color32 (255, 255, 255, 255);
                }
            }
            else
            {
                ResetLevelTimeText.text = "RESTART";
                VideoResetButton.fillAmount = 0;
                VideoResetButton.GetComponent <Button> ().enabled = false;
                ResetLevelButton.GetComponent <Button> ().enabled = true;
                ResetLevelButton.color = new Color32 (255, 255, 255, 255);
            }
        }

        //LEVELBAR
        LevelBar.fillAmount = LevelComplateCount / LevelComplate;


    

        // Pitch and volume ramp up while the button is held and down after release, and stay as
        // they are once the level is finished.
        if (soundchecker == true && GameFinish == false)
        {
            if (PlatformBreakPitch < 4)
            {
                PlatformBreakPitch += Time.deltaTime;
            }
            // The check runs before the add, so the volume can pass 0.5, or drop below 0.25
            // further down, by one frame's step.
            if (Rocketvolume <= .5f)
            {
                Rocketvolume += Time.deltaTime;
            }
        }
        else if (soundchecker == false && GameFinish == false)
        {
            if (PlatformBreakPitch > 0)
            {
                PlatformBreakPitch -= Time.deltaTime;
            }
            if (Rocketvolume >= .25f)
            {   
                Rocketvolume -= Time.deltaTime;
            }
        }


            RocketSound.volume = Rocketvolume;
            // Both sources get pitch 1 at rest and 2 at the top of the ramp; for example, a ramp
            // value of 2 gives 1.5.
            RocketSound.pitch = PlatformBreakPitch / 4 + 1;
            AS.pitch = PlatformBreakPitch / 4 + 1;

    }
    public void GamePanelOpen ()
    {
        GamePanel.SetActive (true);
        GameoverPanel.SetActive (false);
        LevelUpPanel.SetActive (false);
    }
    public void GameoverPanelOpen()
    {
        // The first three game overs only count. From the fourth on, ShowAds runs each time until
        // it resets the count to 0.
        if (VideoAdsCount < 3)
        {
            VideoAdsCount++;
        }
        else if (VideoAdsCount >= 3) // COUT VİDEO SAYILI DOLDURRDURAN GELEN METHOD VE KOD
        {
            StartCoroutine(ShowAds()); // VIDEO  ORTAYA ÇIKARAN COROUTINE GELİR
        }

        // A Vib value of 0 means vibration is on.
        if (GameValues.Vib == 0)
        {
            Vibration.Vibrate(100);
        }

       
        GameoverScoreText.text = "" + GameValues.Score;
        BestScoreText.text = "" + GameValues.BestScore;
        GamePanel.SetActive (false);
        GameoverPanel.SetActive (true);
        LevelUpPanel.SetActive (false);
        // Hides the model, spawns the destruction effect where it stood, and turns off the
        // collider so no trigger fires until a continue.
        PlayerTransform.SetActive(false);
        Instantiate(PlayerDestroyPartcile, PlayerTransform.transform.position, PlayerDestroyPartcile.transform.rotation);
        PlatformBreakPitch = 0;     
        AS.PlayOneShot(MetalSound);
        GetComponent<BoxCollider>().enabled = false;
    }
    public void LevelUpPanelOpen ()
    {
        GamePanel.SetActive (false);
        GameoverPanel.SetActive (false);
        LevelUpPanel.SetActive (true);
    }
    void OnTriggerEnter (Collider C )
    {
        // A non-turbo enemy hit marks a pending death and nudges the player down 0.25 units; in
        // turbo, enemies break like friends.
        if (C.gameObject.tag == "Enemy" && Turbo == false)
        {
            Dead = true;
            transform.position = new Vector3(transform.position.x, transform.position.y - .25f, transform.position.z);
        }
        else if (C.gameObject.tag == "Enemy" && Turbo == true)
        {
            PlatformBreaks ();
        }
        if (C.gameObject.tag == "Friend")
        {
            PlatformBreaks ();
        }
        if (C.gameObject.tag == "Finish")
        {
            // Reward every 10 levels: on the reward level the next one moves 10 levels on, one
            // token is added, and both are saved.
            if (GameValues.Level == GameValues.RewardLevel)
            {
                GameValues.RewardLevel += 10;
                PlayerPrefs.SetInt ("RewardLevel", GameValues.RewardLevel);
                GameValues.Token += 1;
                PlayerPrefs.SetInt ("Token", GameValues.Token);
                RewardLevelUpParticle.SetActive (true);
                RevardToken.SetActive (true);           
            }
            else
            {
                RevardToken.SetActive (false);
            }
            PlatformBreakPitch = 0;
            AS.PlayOneShot (LevelUpSound);
            // GameFinish stops input, the play timer and the sound ramps in Update.
            GameFinish = true;
            Turbo = false;
            TurboTime = 0;
 
            LevelUpPanelOpen ();
            LevelUpParticle.SetActive (true);
            StartCoroutine (LevelupAnim ());
            // Saved now so the next scene load starts on the new level.
            GameValues.Level++;
            PlayerPrefs.SetInt ("Level", GameValues.Level);
            // Up to 40 s shows all three stars, up to 60 s stars 0 and 2, and beyond that only
            // star 0; starScore uses the same bands.
            if (playTime <= 40)
            {
                Stars [0].SetActive (true);
                Stars [1].SetActive (true);
                Stars [2].SetActive (true);
            }
            else if (playTime > 40 && playTime <= 60)
            {
                Stars [0].SetActive (true);
                Stars [1].SetActive (false);
                Stars [2].SetActive (true);
            }
            else if (playTime > 60)
            {
                Stars [0].SetActive (true);
                Stars [1].SetActive (false);
                Stars [2].SetActive (false);
            }
            StartCoroutine (starScore ());
        }
    }
    IEnumerator LevelupAnim ()
    {
        PlayerAnim.SetBool ("Fly", false);
        PlayerAnim.SetBool ("Turbo", false);
        PlayerAnim.SetBool ("Levelup", true);
        HatAnim.SetBool ("Fly", false);
        CameraAnim.SetBool ("Fly", false);
        CameraAnim.SetBool ("Turbo", false);
        yield return new WaitForSeconds(1);
        PlayerAnim.SetBool ("Levelup", false);
    }
    /// <summary>
    /// Shows the score, then after 1 s adds 300, 200 or 100 by the same time bands and shows it
    /// again; NextLevelButtonClick is what saves it.
    /// </summary>
    IEnumerator starScore()
    {
        LevelUpScore.text = "" + GameValues.Score;
        yield return new WaitForSeconds(1);
        if (playTime <= 40)
        {
            GameValues.Score+=300;
        }
        else if (playTime > 40 && playTime <= 60)
        {
            GameValues.Score+=200;
        }
        else if (playTime > 60)
        {
            GameValues.Score+=100;
        }
        LevelUpScore.text = "" + GameValues.Score;
    }
    /// <summary>
    /// Keeps the score and loads scene index 1, which reads the raised Level.
    /// </summary>
    public void NextLevelButtonClick ()
    {
        PlayerPrefs.SetInt ("Score", GameValues.Score);
        SceneManager.LoadScene (1);
    }
    /// <summary>
    /// Clears the score and reloads scene index 1.
    /// </summary>
    public void ResetLevelButtonClick ()
    {
        GameValues.Score = 0;
        PlayerPrefs.SetInt ("Score", GameValues.Score);
        SceneManager.LoadScene (1);
        GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// Continues in place: marks the continue as used, clears the turbo charge, drops the player 2
    /// units, and shows the panel, model and collider again.
    /// </summary>
    public void VideoResetButtonClick ()
    {
        ResetLevelCount = 1;
        TurboTime = 0;
        GameOver = false;
        GamePanelOpen ();
        gameObject.transform.position = new Vector3(transform.position.x, transform.position.y-2, transform.position.z);
        PlatformBreakPitch = 0;
        PlayerTransform.SetActive(true);
        GetComponent<BoxCollider>().enabled = true;
    }
    public void StoreButtonClick()
    {
        PlayerPrefs.SetInt ("Score", GameValues.Score);
        SceneManager.LoadScene (1);
    }
    /// <summary>
    /// Clears the score and loads scene index 0.
    /// </summary>
    public void GameoverBack ()
    {
        GameValues.Score = 0;
        PlayerPrefs.SetInt ("Score", GameValues.Score);
        SceneManager.LoadScene (0);
    }
    public void NormalBack ()
    {
        SceneManager.LoadScene (0);
    }

    /// <summary>
    /// The continue happens only in the callback, and only when the rewarded video finishes.
    /// </summary>
    public void ShowVideo ()
    {
        if (Advertisement.IsReady ())
        {
            Advertisement.Show ("rewardedVideo", new ShowOptions ()
            {
                 resultCallback = VideoAdsRestart
            });
        }
    }
    void VideoAdsRestart (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                    Debug.Log("VideoBitti"); 
                    VideoResetButtonClick();
                break;
            case ShowResult.Skipped:
                    Debug.Log("BırakıpGitti");
                break;
            case ShowResult.Failed:
                     Debug.Log("VideoAçılmadı"); 
                break;
        }
    }

    /// <summary>
    /// After 1.5 s, if the "Videos" placement is ready, it shows the ad and continues the run as
    /// the video button would; only then does VideoAdsCount go back to 0.
    /// </summary>
    IEnumerator ShowAds () /* IEnumarator metodu bu 
                            metodun dönüş tipi olup Farklı zamanlarda çalışmasını sağlıyor*/
    {
                                       
        yield return new WaitForSeconds(1.5f); // 1.5 f saniye sonra aşağıdaki kodu çalıştırıyor
        if (Advertisement.IsReady("Videos")) 
        {
            Advertisement.Show("Videos"); //VİDEO GÖSTERİYOR
            VideoResetButtonClick();  // YENIDEN OYUN BAŞLAYAN BUTTON
            VideoAdsCount = 0;
        }
    }

    /// <summary>
    /// Each break gives a short vibration and a sound, adds 1 to score and level progress, saves a
    /// new best score, and sets PlatformCreator.isCreatePlatform.
    /// </summary>
    void PlatformBreaks ()
    {
        if (GameValues.Vib == 0)
        {
            Vibration.Vibrate(25);
        }
        AS.PlayOneShot (PlatformBreak);
        GameValues.Score += 1;
        LevelComplateCount += 1;
        GamepanelScoreText.text="SCORE:"+GameValues.Score;
        if (GameValues.Score > GameValues.BestScore)
        {
            GameValues.BestScore = GameValues.Score;
            PlayerPrefs.SetInt ("BestScore", GameValues.BestScore);
        }
        
        PlatformCreator.isCreatePlatform = true;
    }

}
