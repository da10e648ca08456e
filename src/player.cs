/*
 * Drives a two-wall runner character: each frame it picks the animation texture, handles taps that
 * jump it between the left and right walls, and settles hits with enemies and pickups. Killing
 * three of the same enemy kind in a row starts a timed power mode, and shield, thunder and magnet
 * effects protect the player or pull in gold. On death it saves the transform and scroll speed,
 * launches the body, and hands off to the fuhuo component. The store's BuyFinish event then either
 * restores the run through ResumeGame or ends it through OverGame. Pausing is shared through the
 * static staticSpeed flags, and the saved speed must be put back on every resume.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    /// <summary>
    /// Score thresholds for the distance milestones, used in ascending order by Update through
    /// displaydis.
    /// </summary>
    private enum DisEn { Dis500 = 500, Dis1000=1000,Dis3000=3000, Dis5000 = 5000, Dis7000 = 7000, Dis10000 = 10000 }
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public float  entranceSpeed = 0.1f;
    public bool bdiplayrand;
    /// <summary>
    /// True when the player is on the left wall, so the next jump goes left to right. Each jump
    /// flips it, and so does the end of power mode.
    /// </summary>
    public bool isLeft = true;
    /// <summary>
    /// Playback speed for both wall-to-wall jump clips; Start applies it.
    /// </summary>
    public float animSpeed;
    Transform thisTransform;
    public Texture[] runTextures;
    public Texture[] jumpTextures;
    public Texture[] fallTextures;
    public Texture[] powerAnimationTextures1;
    public Texture[] powerAnimationTextures2;
    public Texture[] powerAnimationTextures3;
    Material playerMaterial;
    Animation myAnimation;
    Animation playerAnimations;
    public GameObject playAgainMenu;
    public GameObject DistanceObj;
    public GameObject DisParticle;
    public GameObject RatePanel;
    public AudioSource jumpAudio;
    public AudioSource jumphouAudio;
    public AudioSource runAudio;
    public AudioSource rundestAudio;
    public AudioSource rolesmile;
    public AudioSource deathAudio;
    public AudioSource rolefail;
    public AudioSource sqKillAudio;
    public AudioSource beeKillAudio;
    public AudioSource powerwolfAudio;
    public AudioSource powermonkeyAudio;
    public AudioSource yingaudio;
    public AudioSource shieldAudio;
    public AudioSource shieldHou;
    public AudioSource roledisplay;
    public AudioSource destroytree;
    public AudioSource roledestroy;
    public AudioSource destroyhou;
    public AudioSource backmusic;
    public AudioSource brokesound;
    public AudioSource rolehitbana;
    public GrayscaleEffect grayEffect;
    public GameObject rollpar;
    public GameObject changepar;
    public GameObject nadopar;
    public GameObject DestroyPar;
    public GameObject DestroyDisPar;
    public GameObject MagnetPar;
    /// <summary>
    /// Time.fixedTime at which the thunder effect began; Update ends the effect 10 seconds later.
    /// </summary>
    float DestroyStartTime;
    /// <summary>
    /// Makes sure the death clip starts only once per death; ResumeGame clears it.
    /// </summary>
    public bool dieOnce;
    /// <summary>
    /// Time.timeSinceLevelLoad of the last sprite mirror flip during power mode.
    /// </summary>
    float powerScaleTime;
 	/// <summary>
 	/// Obstacle generators that this class advances by hand each unpaused frame through Updates().
 	/// </summary>
 	public newBoundGenerator[] boundarr;
    Camera cm;
    GameObject cmobj;
    GameObject gameoverobj;
    public GameObject PauseMenu;
    public GameObject PauseBut ;
    public GameObject GiftBut;
    /// <summary>
    /// isShield absorbs one enemy hit. bDestroy marks the 10-second thunder effect, during which
    /// enemy hits do no harm and build no power count.
    /// </summary>
    bool isShield;bool bDestroy;
    bool bMagnet;
    public GameObject shiledObj;
    public GameObject DustObj;
    /// <summary>
    /// Dust emitter on DustObj; it emits only while no animation plays and the player is alive.
    /// </summary>
    ParticleEmitter Rolepe;
    float MagnetStartTime;
    public GameObject[] particleEfects;
    /// <summary>
    /// Static, so every player instance shares it. It is 1 while alive and 0 after death; Start and
    /// ResumeGame set it back to 1.
    /// </summary>
    public static int health=1;
    float lastCollidedTime;
    Vector3 target;
    Vector3 beforePowerPosition;
    bool isDied;
    Vector3 RoleSavePos;
    Quaternion RoleSaveRotate;
    Vector3 RoleSaveScale;
    public GameObject[] powerObjs;
    bool isBird;
    bool isShuriken;
    bool isSquirrel;
    /// <summary>
    /// Same-kind kill streak. It is -1 after Start, goes 0, 1, 2 with consecutive kills of one
    /// enemy kind, and 2 means power mode is active.
    /// </summary>
    public int powerCount;
    public Material powerUIbackGroundMaterial;
    public Color[] powerColor;   
    public TextMesh GoldNum;
    public TextMesh ShildNum;
    public TextMesh ThunderNum;
    public ManageStore MStore;
    public GameObject ParLightStrike;
    public GameObject SheldBut;
    public GameObject ThunderBut;
    /// <summary>
    /// Start of the 3-second grace period after Start or after power mode ends; enemy hits cannot
    /// kill the player inside it.
    /// </summary>
    float EndZhaoTime;
    float posleft = -8.5f;
    /// <summary>
    /// Field reused by every tap raycast in Update.
    /// </summary>
    RaycastHit hitt = new RaycastHit();
    /// <summary>
    /// Next milestone to announce. It moves through DisEn and becomes 0 after the 10000 milestone,
    /// which matches no branch, so nothing more is shown.
    /// </summary>
    int displaydis = (int)DisEn.Dis500;
    int UserRecordDis;
    /// <summary>
    /// Fractional frame cursor kept between 0 and runTextures.Length - 1. It is rounded to pick a
    /// texture, and the other texture sets wrap it with a modulo.
    /// </summary>
    float runAnimationTextureCount;
    public float runAnimationTextureSpeed;
    /// <summary>
    /// Sign applied to the x scale in power mode; it flips each time the sprite is mirrored.
    /// </summary>
    float inverse = -1f;
    /// <summary>
    /// Scroll speed saved when pausing or dying. Each resume path copies it back into
    /// staticSpeed.scrollingSpeed, so a pause must be resumed before the next pause overwrites it.
    /// </summary>
    Vector3 savespeed = Vector3.zero;
    public void PLayDestroyHou()
    {
        destroyhou.Play();
    }
    public void PlayeShieldHou()
    {
        shieldHou.Play();
    }
    public void CallStopLight()
    {
        ParLightStrike.SetActive(false);

    }
    /// <summary>
    /// Removes the handlers added in Start from the static events, so they stop calling this
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        MMScript.On_BuyFinish -= BuyFinish;
        GiftMenu.On_GiftClick -= GiftClick;
        GiftMenu.On_GiftDestroy -= GiftDestroy;
    }
    public void GiftClick()
    {
        DisplayPause();
    }
    /// <summary>
    /// Handles the store's result event; itype says what the purchase was for. On success, types 1
    /// and 6–10 only refresh the shield and thunder counters. Types 2 and 3 resume from the
    /// purchase pause and then use the bought item. Type 4 revives plainly, and type 5 revives with
    /// the bird power.
    /// </summary>
    public void BuyFinish(bool bResult, int itype)
    {
        if (bResult)
        {
            switch (itype)
            {
                case 1://刷新盾牌厚狗腿次数
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    {
                        ShildNum.text = "" + MStore.GetTotalSheldCount();
                        ThunderNum.text = "" + MStore.GetTotalThunderCount();
                    }
                    break;
                case 2://购买盾牌
                    {
                        // The purchase was started from JifeiDisplayPause in ButShild, so the game
                        // is resumed before the shield is used.
                        this.ResumeJifeiPause();
                        if (MStore.UseSheld())
                        {
                            if (!this.isShield)
                            {
                                shiledObj.SetActive(true);
                                this.isShield = true;
                                ShildNum.text = "" + MStore.GetTotalSheldCount();
                            }
                        }
                    }
                    break;
                case 3://购买厚狗腿
                    {
                        this.ResumeJifeiPause();
                        if (MStore.UseThunder())
                        {
                            // Same start of the thunder effect as ButThunder: Update clears it
                            // after 10 seconds.
                            bDestroy = true;
                            DestroyStartTime = Time.fixedTime;
                            DestroyPar.SetActive(true);
                            DestroyDisPar.SetActive(false);
                            ThunderNum.text = "" + MStore.GetTotalThunderCount();
                        }
                    }
                    break;
                case 4://复活免费
                    {
                        ResumeGame(1);
                    }
                    break;
                case 5://复活购物
                    {
                        ShildNum.text = "" + MStore.GetTotalSheldCount();
                        ThunderNum.text = "" + MStore.GetTotalThunderCount();
                        ResumeGame(2);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // On failure, types 2 and 3 only undo the purchase pause. Types 4 and 5 mean the
            // revive was declined or failed, so the run ends.
            switch (itype)
            {
                case 1://刷新盾牌厚狗腿次数
                    {
                        ShildNum.text = "" + MStore.GetTotalSheldCount();
                        ThunderNum.text = "" + MStore.GetTotalThunderCount();
                    }
                    break;
                case 2://购买盾牌
                    {
                        this.ResumeJifeiPause();
                    }
                    break;
                case 3://购买厚狗腿
                    {
                        this.ResumeJifeiPause();
                    }
                    break;
                case 4://复活免费
                case 5://复活购物，结束
                    MStore.SetButLay(3);
                    this.OverGame();
                    break;
                default:
                    break;
            }
        }
    }
    public void GiftDestroy()
    {
        // Cleared so the pause and resume code stops touching the gift button through its null
        // checks.
        GiftBut = null;
    }
    bool bDisplayRecPar;
    /// <summary>
    /// Returns true only on the first frame the run beats the stored best, and only when that best
    /// is above 30. The run's value is floor(score) plus gold × 10. With best 500, score 420.7 and
    /// 9 gold it is 420 + 90 = 510 &gt; 500, so it returns true once and bDisplayRecPar blocks any
    /// repeat.
    /// </summary>
    bool CheckNewRecord()
    {
        int temp=Mathf.FloorToInt(scoreDisplayer.score) + MStore.GetGoldCount() * 10;
        if(UserRecordDis>30&&temp>UserRecordDis&&!bDisplayRecPar){
            bDisplayRecPar=true;
            return true;
        }else{

        return false;}
    }
    
    public GameObject NewRecordObj;
    public GameObject NewRecParObj;
    GameObject RecParObj;
    /// <summary>
    /// First step of the record banner chain. The banner grows from nearly zero to 0.04 over 1
    /// second while spinning 1440 degrees, and then iTween calls MoveOver on this object.
    /// </summary>
    void DisplayNewRecord()
    {
        NewRecordObj.SetActive(true);
        NewRecordObj.transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);
        iTween.ScaleTo(NewRecordObj, iTween.Hash("scale", new Vector3(0.04f, 0.04f, 0.04f), "time", 1f, "easetype", iTween.EaseType.linear, "delay", 0, "oncomplete", "MoveOver", "oncompletetarget", gameObject));
        iTween.RotateAdd(NewRecordObj, iTween.Hash("z", 1440f, "time", 1f, "easetype", iTween.EaseType.linear, "delay", 0));
    }
    /// <summary>
    /// Spawns the record particle just in front of the banner (z − 1) and schedules the shrink 2
    /// seconds later.
    /// </summary>
    void MoveOver()
    {
        RecParObj = (GameObject)Instantiate(NewRecParObj);
        RecParObj.transform.position = new Vector3(NewRecParObj.transform.position.x,NewRecordObj.transform.position.y,NewRecordObj.transform.position.z-1);
        Invoke("NewRecordOver", 2.0f);
    }
    /// <summary>
    /// Reverses the banner animation, shrinking and spinning back −1440 degrees, then calls
    /// MoveOverStart.
    /// </summary>
    void NewRecordOver()
    {
        NewRecordObj.transform.localScale = new Vector3(0.04f, 0.04f, 0.04f);
        iTween.ScaleTo(NewRecordObj, iTween.Hash("scale", new Vector3(0.00001f, 0.00001f, 0.00001f), "time", 1f, "easetype", iTween.EaseType.linear, "delay", 0, "oncomplete", "MoveOverStart", "oncompletetarget", gameObject));
        iTween.RotateAdd(NewRecordObj, iTween.Hash("z", -1440f, "time", 1f, "easetype", iTween.EaseType.linear, "delay", 0));
    }
    /// <summary>
    /// Destroys the banner and its particle; NewRecordObj is nulled after the last step of the
    /// chain.
    /// </summary>
    void MoveOverStart()
    {
        DestroyObject(NewRecordObj);
        DestroyObject(RecParObj);
        NewRecordObj = null;
    }
    /// <summary>
    /// Subscribes to the store and gift events, loads this level's best score from PlayerPrefs,
    /// finds the store and camera, hides the effects, and resets static game state. timeScale and
    /// health are static, so they must be reset here for a new run. The power icons are hidden and
    /// the streak is set to -1.
    /// </summary>
    void Start()
    {
        MMScript.On_BuyFinish += BuyFinish;
        GiftMenu.On_GiftClick += GiftClick;
        GiftMenu.On_GiftDestroy += GiftDestroy;
        UserRecordDis = PlayerPrefs.GetInt(Application.loadedLevelName+"bestScore", 0);
        // Starts the 3-second grace period at the start of the level.
        EndZhaoTime = Time.fixedTime;
        MStore=(ManageStore)GameObject.Find("StoreMan").GetComponent(typeof(ManageStore));
        gameoverobj = null;
        cmobj = GameObject.Find("Main Camera");
        cm = (Camera)cmobj.GetComponent(typeof(Camera));
        if (staticSpeed.bSound)
        {
            runAudio.Play();
            roledisplay.Play();
            backmusic.Play();
        }
        NewRecordObj.SetActive(false);
        DistanceObj.SetActive(false);
        DisParticle.SetActive(false);
        rollpar.SetActive(false);
        changepar.SetActive(false);
        nadopar.SetActive(false);
        DestroyPar.SetActive(false);
        Time.timeScale = 1.0f;
        playerAnimations = animation;
        health = 1;
        playerMaterial = renderer.material;
        myAnimation = gameObject.animation;
        myAnimation["leftToRightJump"].speed = animSpeed;
        myAnimation["rightToLeftJump"].speed = animSpeed;
        myAnimation["powerAnimation1"].speed = 0.1f;
        myAnimation["powerAnimation2"].speed = 0.1f;
        myAnimation["powerAnimation3"].speed = 0.1f;
        thisTransform = transform;
        switchOffPowerRenderes();
        Rolepe = (ParticleEmitter)(DustObj.GetComponent(typeof(ParticleEmitter)));
        ShildNum.text = "" + MStore.GetTotalSheldCount();
        ThunderNum.text = "" + MStore.GetTotalThunderCount();
        // The gold counter is reset per run; CheckNewRecord and the gold label read it.
        MStore.SetGoldCount(0);
        ParLightStrike.SetActive(true);
        // The lightning effect is shown for 4 seconds at the start, and again on each revive.
        Invoke("CallStopLight", 4f);
    }
    /// <summary>
    /// Shield button. It is ignored while paused, in power mode, or when a shield is already on. If
    /// no stored shield can be used, it pauses without the menu and opens a purchase, and BuyFinish
    /// type 2 then resumes.
    /// </summary>
    public void ButShild()
    {
        if(!staticSpeed.bPause&&powerCount!=2&&!isShield)
        {
            if (MStore.UseSheld())

                 {
                     if (!isShield)
                     {
                         shiledObj.SetActive(true);
                         isShield = true;
                         ShildNum.text = "" + MStore.GetTotalSheldCount();
                     }
                 }
          else
            {
                JifeiDisplayPause();
                MStore.BuySheld();
            }
        }
    }
    /// <summary>
    /// Thunder button, with the same guards as ButShild. It starts the 10-second thunder effect or
    /// opens a purchase whose result comes back as BuyFinish type 3.
    /// </summary>
    public void ButThunder()
    {
        if (!staticSpeed.bPause && powerCount != 2 && !bDestroy)
        {
            if (MStore.UseThunder())
            {
                bDestroy = true;
                DestroyStartTime = Time.fixedTime;
                DestroyPar.SetActive(true);
                DestroyDisPar.SetActive(false);
                ThunderNum.text = "" + MStore.GetTotalThunderCount();
            }
            else
            {
                JifeiDisplayPause();
                MStore.BuyThunder();
            }
        }
    }
    /// <summary>
    /// Needs gameoverobj, which is created only in OverGame, so it is valid only after the
    /// game-over menu exists.
    /// </summary>
    public void DisplayRate()
    {
        gameoverobj.SetActive(false);
         RatePanel.SetActive(true);
    }
    public void RedisplayOver()
    {
        gameoverobj.SetActive(true);
        RatePanel.SetActive(false);
    }
    public bool isPause()
    {
        return staticSpeed.bPause;
    }
    /// <summary>
    /// Pause used around store purchases. It freezes scrolling and audio like DisplayPause but
    /// shows no pause menu, and ResumeJifeiPause is its counterpart.
    /// </summary>
    public void JifeiDisplayPause()
    {
        PauseBut.SetActive(false);
        staticSpeed.bPause = true;
        savespeed.Set(staticSpeed.scrollingSpeed.x, staticSpeed.scrollingSpeed.y, staticSpeed.scrollingSpeed.z);
        staticSpeed.scrollingSpeed =Vector3.zero;
        if (staticSpeed.bSound)
        {
            runAudio.Stop();
        }
        powerwolfAudio.Stop();
        powermonkeyAudio.Stop();
        yingaudio.Stop();
        backmusic.Stop();
    }
    /// <summary>
    /// Menu pause: it hides the pause and gift buttons, plays the pause menu animation, saves and
    /// zeroes the scroll speed, and stops audio. ResumePause undoes it.
    /// </summary>
    public void DisplayPause()
    {
        PauseBut.SetActive(false);
        if (GiftBut != null)
        {
            GiftBut.SetActive(false);
        }
        PauseMenu.SetActive(true);
        Animation a=(Animation)PauseMenu.GetComponent(typeof(Animation));
        a.Play();
        staticSpeed.bPause = true;
        savespeed.Set(staticSpeed.scrollingSpeed.x, staticSpeed.scrollingSpeed.y, staticSpeed.scrollingSpeed.z);
        staticSpeed.scrollingSpeed = Vector3.zero;
        if (staticSpeed.bSound)
        {
            runAudio.Stop();
        }
        powerwolfAudio.Stop();
        powermonkeyAudio.Stop();
        yingaudio.Stop();
        backmusic.Stop();
    }
    /// <summary>
    /// Restores the speed saved by JifeiDisplayPause; it does not show the gift button again.
    /// </summary>
    public  void ResumeJifeiPause()
    {
        PauseBut.SetActive(true);
        staticSpeed.scrollingSpeed.Set(savespeed.x, savespeed.y, savespeed.z);
        
        staticSpeed.bPause = false;
        if (staticSpeed.bSound)
        {
            runAudio.Play();
            backmusic.Play();
        }
    }
    public void ResumePause()
    {
        PauseBut.SetActive(true);
        if (GiftBut != null)
        {
            GiftBut.SetActive(true);
        }
        PauseMenu.SetActive(false);
        staticSpeed.scrollingSpeed.Set(savespeed.x, savespeed.y, savespeed.z);
       
        staticSpeed.bPause = false;
        if (staticSpeed.bSound)
        {
            runAudio.Play();
            backmusic.Play();
        }
    }
    /// <summary>
    /// Clears only the pause flag; the scroll speed and the menus are left as they are.
    /// </summary>
    public void ReplayPause()
    {
        staticSpeed.bPause = false;
    }
    /// <summary>
    /// Invoked 1 second after a milestone appears, so the particle and sound follow the banner.
    /// </summary>
    void DisPatrActive()
    {
        DisParticle.SetActive(true);
        if (staticSpeed.bSound)
             rundestAudio.Play();
    }
    /// <summary>
    /// Per-frame driver. The record and milestone checks run even while paused, and everything
    /// after the pause check runs only unpaused. After that come the obstacle updates, thunder and
    /// magnet timers, dust emission, and texture animation. The death branch returns before power
    /// mode, the normal texture choice and tap input.
    /// </summary>
    void Update()
    {
        bool bNewRecord=CheckNewRecord();
        if (bNewRecord)
        {
            DisplayNewRecord();
        }
        // Each branch shows the banner for the milestone just passed and moves displaydis to the
        // next threshold. For example, when the score passes 500 the 500 sprite plays and the next
        // check waits for 1000.
        if(scoreDisplayer.score>displaydis)
        {
            if (displaydis == (int)DisEn.Dis500)
            {
                displaydis = (int)DisEn.Dis1000;
                DistanceObj.SetActive(true);
                DisParticle.SetActive(false);
                exSprite gSprite = (exSprite)DistanceObj.GetComponent(typeof(exSprite));
                int Dis500=gSprite.atlas.GetIndexByName("s_milestone500");
                if (Dis500 != gSprite.index) gSprite.SetSprite(gSprite.atlas, Dis500, true);
                DistanceObj.animation.Play();
                if (staticSpeed.bSound)
                    rolesmile.Play();
                Invoke("DisPatrActive", 1);
            }
            else if (displaydis == (int)DisEn.Dis1000)
            {
                displaydis = (int)DisEn.Dis3000;
                DistanceObj.SetActive(true);
                DisParticle.SetActive(false);
                exSprite gSprite = (exSprite)DistanceObj.GetComponent(typeof(exSprite));
                int Dis1000 = gSprite.atlas.GetIndexByName("s_milestone1000");
                if (Dis1000 != gSprite.index) gSprite.SetSprite(gSprite.atlas, Dis1000, true);
                DistanceObj.animation.Play();
                if (staticSpeed.bSound)
                    rolesmile.Play();
                Invoke("DisPatrActive", 1);
            }
            else if (displaydis == (int)DisEn.Dis3000)
            {
                displaydis = (int)DisEn.Dis5000;
                DistanceObj.SetActive(true);
                DisParticle.SetActive(false);
                exSprite gSprite = (exSprite)DistanceObj.GetComponent(typeof(exSprite));
                int Dis3000 = gSprite.atlas.GetIndexByName("s_milestone3000");
                if(Dis3000!=gSprite.index) gSprite.SetSprite(gSprite.atlas, Dis3000, true);
                DistanceObj.animation.Play();
                if (staticSpeed.bSound)
                    rolesmile.Play();
                Invoke("DisPatrActive", 1);
            }
            else if (displaydis == (int)DisEn.Dis5000)
            {
                displaydis = (int)DisEn.Dis7000;
                DistanceObj.SetActive(true);
                DisParticle.SetActive(false);
                exSprite gSprite = (exSprite)DistanceObj.GetComponent(typeof(exSprite));
                int Dis5000 = gSprite.atlas.GetIndexByName("s_milestone5000");
                if (Dis5000 != gSprite.index) gSprite.SetSprite(gSprite.atlas, Dis5000, true);
                DistanceObj.animation.Play();
                if (staticSpeed.bSound)
                    rolesmile.Play();
                Invoke("DisPatrActive", 1);
            }
            else if (displaydis == (int)DisEn.Dis7000)
            {
                displaydis = (int)DisEn.Dis10000;
                DistanceObj.SetActive(true);
                DisParticle.SetActive(false);
                exSprite gSprite = (exSprite)DistanceObj.GetComponent(typeof(exSprite));
                int Dis7000 = gSprite.atlas.GetIndexByName("s_milestone7000");
                if (Dis7000 != gSprite.index) gSprite.SetSprite(gSprite.atlas, Dis7000, true);
                DistanceObj.animation.Play();
                if (staticSpeed.bSound)
                    rolesmile.Play();
                Invoke("DisPatrActive", 1);
            }
            else if (displaydis == (int)DisEn.Dis10000)
            {
                displaydis = 0;
                DistanceObj.SetActive(true);
                DisParticle.SetActive(false);
                exSprite gSprite = (exSprite)DistanceObj.GetComponent(typeof(exSprite));
                int Dis10000 = gSprite.atlas.GetIndexByName("s_milestone10000");
                if (Dis10000 != gSprite.index) gSprite.SetSprite(gSprite.atlas, Dis10000, true);
                DistanceObj.animation.Play();
                if (staticSpeed.bSound)
                    rolesmile.Play();
                Invoke("DisPatrActive", 1);
            }

        }
        if (Application.isEditor)
        {
        }
        if (staticSpeed.bPause)
        {
            return;
        }
        //更新柱子
        for (int i = 0; i < boundarr.Length; i++)
        {
            boundarr[i].Updates();
        }
    
        if (bDestroy)
        {
            // From 8.5 to 10 seconds into thunder the camera animation is started if it is idle,
            // and at 10 seconds the effect ends.
            if (Time.fixedTime - DestroyStartTime > 8.5F && !cmobj.animation.isPlaying)
            {
                cmobj.animation.Play();
            }
            if (Time.fixedTime - DestroyStartTime > 10)
            {
                bDestroy = false;
                DestroyPar.SetActive(false);
                DestroyDisPar.SetActive(true);
            }
        }
        // The magnet lasts 15 seconds and pulls nearby gold every frame; power mode cancels it at
        // once.
        if (bMagnet)
        {
            if (powerCount != 2)
            {
                if (Time.fixedTime - MagnetStartTime > 15F)
                {
                    bMagnet = false;
                    MagnetPar.SetActive(false);
                }
                else
                {
                    EatBoundGold(true);
                }
            }
            else
            {
                bMagnet = false;
                MagnetPar.SetActive(false);
            }
        }
        // Dust emits only while running on a wall (no animation playing) and alive; any jump or
        // death clip turns it off.
        if (playerAnimations.isPlaying)
        {
            if (Rolepe.emit)
            {
                Rolepe.emit = false;
            }
        }
        else
        {
            if (health != 0)
            {
                if (!Rolepe.emit)
                {
                    Rolepe.emit = true;
                }
            }
        }
        // The cursor moves by speed × deltaTime and wraps to 0 once past the last run texture
        // index. With 4 run textures it rounds to 0–3.
        runAnimationTextureCount = runAnimationTextureCount + (runAnimationTextureSpeed * Time.deltaTime);
        if (runAnimationTextureCount > (runTextures.Length - 1))
        {
            runAnimationTextureCount = 0;
        }
        //Dead area
        if (health <= 0)
        {
            playerMaterial.mainTexture = fallTextures[Mathf.RoundToInt(runAnimationTextureCount) % 4];
            myAnimation["leftToDie"].speed = 0.8f;
            myAnimation["rightToDie"].speed = 0.8f;
            if (!dieOnce)
            {
                if (thisTransform.position.x < 0)
                {
                    myAnimation.Play("leftToDie");
                }
                else
                {
                    myAnimation.Play("rightToDie");
                }
                dieOnce = true;
            }
            
            return;
        }

        // Power mode: it loops the matching power sound, mirrors the sprite every 2 seconds of
        // level time, cycles the matching texture set, and pulls gold. When the power clip stops
        // it restores normal scale, speed and state.
        if (powerCount == 2)
        {
            if (staticSpeed.bSound)
            {
                if (isBird)
                {
                    if (!yingaudio.isPlaying)
                    {
                        yingaudio.Play();
                    }
                }
                else if (isSquirrel)
                {
                    if (!powerwolfAudio.isPlaying)
                    {
                        powerwolfAudio.Play();
                    }
                }
                else if (isShuriken)
                {
                    if (!powermonkeyAudio.isPlaying)
                    {
                        powermonkeyAudio.Play();
                    }
                }
            }
            // timeScale is 2 in power mode and timeSinceLevelLoad is scaled, so the flip happens
            // about every real second.
            if (Time.timeSinceLevelLoad - powerScaleTime > 2)
            {
                if (isBird)
                {
                    thisTransform.localScale = new Vector3(32.76F * inverse, -18.2F, 0.3F);
                }
                else
                {
                    thisTransform.localScale = new Vector3(12 * inverse, -12.9F, 0.3F);
                }
                inverse = inverse * -1;
                powerScaleTime = Time.timeSinceLevelLoad;
            }
            
            
            if (isBird)
            {
                // The bird uses powerAnimationTextures2 with 5 frames, the squirrel uses set 1
                // with 4 frames, and the shuriken uses set 3 with 6 frames. Each set needs at
                // least that many entries.
                playerMaterial.mainTexture = powerAnimationTextures2[Mathf.RoundToInt(runAnimationTextureCount) % 5];
                if (!changepar.activeSelf)
                    changepar.SetActive(true);
            }
            else if (isSquirrel)
            {
                playerMaterial.mainTexture = powerAnimationTextures1[Mathf.RoundToInt(runAnimationTextureCount) % 4];
                if (!nadopar.activeSelf)
                    nadopar.SetActive(true);
            }
            else if (isShuriken)
            {
                playerMaterial.mainTexture = powerAnimationTextures3[Mathf.RoundToInt(runAnimationTextureCount) % 6];
                if (!rollpar.activeSelf)
                    rollpar.SetActive(true);
            }

            // The end of the power clip ends power mode. The player is placed facing right (isLeft
            // false), the shield object comes back if a shield is still held, and the grace period
            // restarts.
            if (!playerAnimations.isPlaying)
            {
                Time.timeScale = 1.0F;
                powerCount = 0;
                showPowerRenders(3);
                thisTransform.localScale = new Vector3(-6, -6, 0.3f);
                isLeft = false;
                if (isShield)
                {
                    shiledObj.SetActive(true);
                }
                isBird = false;
                isSquirrel = false;
                isShuriken = false; rollpar.SetActive(false);
                changepar.SetActive(false);
                nadopar.SetActive(false);
                EndZhaoTime = Time.fixedTime;
            }
            else
            {
                EatBoundGold(false);
            }
            runAudio.Stop();
       
        }
        else if ( Mathf.Pow(thisTransform.position.x, 2) < 72.2f )
        {
            if (!runAudio.isPlaying&&staticSpeed.bSound)
            {
                runAudio.Play();
            }
            playerMaterial.mainTexture = jumpTextures[Mathf.RoundToInt(runAnimationTextureCount) % 6];
            powerwolfAudio.Stop();
            powermonkeyAudio.Stop();
            yingaudio.Stop();
            grayEffect.enabled=false;
        }
        else
        {
            if (!runAudio.isPlaying&&staticSpeed.bSound)
            {
                runAudio.Play();
            }
            // The run textures are indexed by the rounded cursor directly, which the wrap above
            // keeps in range.
            playerMaterial.mainTexture = runTextures[Mathf.RoundToInt(runAnimationTextureCount)];
            powerwolfAudio.Stop();
            powermonkeyAudio.Stop();
            yingaudio.Stop();
            grayEffect.enabled=false;

        }
       

       
        // A tap or Space jumps only when alive, when the pointer ray hits nothing on layer 9, and
        // when no animation is running, so a jump cannot be started mid-jump.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (health != 0)
            {
                Ray ray = cm.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 9);
                if (null != hitt.transform)
                {
                    return;
                }
                if (myAnimation.isPlaying)
                {
                    return;
                }
                if (staticSpeed.bSound)
                {
                    jumpAudio.Play();
                    Invoke("PlayHou", 0.1f);
                }
                // Jumping from the left wall mirrors the sprite to −6, plays the left-to-right
                // clip, and spawns the jump particle as a child 1 unit in front.
                if (isLeft)
                {
                    thisTransform.localScale = new Vector3(-6, -6, 0.3f);
                    playerAnimations.Play("leftToRightJump");
                    isLeft = false;
                    GameObject par = (GameObject)Instantiate(particleEfects[5]);
                    par.transform.parent = transform;
                    par.transform.localPosition = new Vector3(0, 0, -1);
                }
                else
                {

                    playerAnimations.Play("rightToLeftJump");
                    thisTransform.localScale = new Vector3(6, -6, 0.3f);
                    isLeft = true;
					GameObject par=(GameObject)Instantiate(particleEfects[5]);
					par.transform.parent=transform;
					par.transform.localPosition=new Vector3(0,0,-1);
                }
            }
        }
        // Turns the dust emitter to face away from the current wall: yaw 0 on the left wall and
        // 180 on the right.
        if (isLeft)
        {
            if (DustObj.transform.localRotation.eulerAngles.y > 30)
            {
                DustObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
        else
        {
            if (DustObj.transform.localRotation.eulerAngles.y < 30)
            {
                DustObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }
       
    }
  
    void PlayHou()
    {
        jumphouAudio.Play();
    }
    /// <summary>
    /// Sorts trigger hits by object name first and by the enemy tag last, so a name match for a
    /// pickup wins over the tag.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        string objName = c.transform.gameObject.name;
        string tagName = c.transform.gameObject.tag;
        if (objName.Contains("MagnetBao"))
        {
            // The magnet cannot start during power mode; a new pickup restarts its 15-second
            // timer.
            if (powerCount != 2)
            {
                MagnetPar.SetActive(true);
               
                MagnetStartTime = Time.fixedTime;
                bMagnet = true;
            }
        }
        else if (objName.Contains("GoldSp"))
        {
            // The coin plays its own particle and disappearance, and the store counts it for the
            // gold label and the record score.
            Gold coin=(Gold)c.transform.gameObject.GetComponent(typeof(Gold));
            coin.StartPar();
            coin.Dispear();
            MStore.AddGold();
            GoldNum.text = "" + MStore.GetGoldCount();
        }
        else if (objName.Contains("DestroyPick"))
        {
            // The thunder pickup is ignored entirely during power mode and left in place.
            if (powerCount != 2)
            {
                Destroy(c.transform.gameObject);
            if (staticSpeed.bSound)
            {
                roledestroy.Play();
                Invoke("PLayDestroyHou",0.1f);
            }
            bDestroy = true;
            DestroyStartTime = Time.fixedTime;
            DestroyPar.SetActive(true);
            DestroyDisPar.SetActive(false);
            }
        }
        else if (objName.Contains("shield"))
        {
            Destroy(c.transform.gameObject);
            if (staticSpeed.bSound)
            {
                shieldAudio.Play();
                Invoke("PlayeShieldHou",0.1f);
            }
            // A shield picked up during power mode is only flagged, and Update shows its object
            // when power mode ends.
            if (!isShield)
            {
                if (powerCount < 2)
                {
                    shiledObj.SetActive(true);
                }
                isShield = true;
            }
        }
        else if (tagName.Contains("enemy"))
        {
            Destroy(c.transform.gameObject);
            if (powerCount >= 2)
            {


                createEffectBasedOnEnemyName(objName, new Vector3(c.transform.position.x, c.transform.position.y, -10));

            }
            else
            {

                // Damage applies when the player is on a wall (no clip playing) or the enemy is a
                // climbing or tree one, which hits even mid-jump. Thunder blocks it, a shield
                // absorbs it, and otherwise death follows once the grace period is over and the
                // player is alive.
                if (!myAnimation.isPlaying || objName.Contains("Climb") || objName.Contains("tree"))
                {
                    if (bDestroy)
                    {
                    }
                    else
                    {
                        if (isShield)
                        {
                            shiledObj.SetActive(false);
                            isShield = false;
                        }
                        else
                        {
                            if (Time.fixedTime - EndZhaoTime > 3.0f && health != 0)
                                PreOverGame();
                        }
                    }
                }
				// Runs whether or not damage applied, so enemies killed mid-jump still count
				// toward the power streak.
				createEffectBasedOnEnemyName(objName, new Vector3(c.transform.position.x, c.transform.position.y, -10));
            }
        }
    }
    /// <summary>
    /// Plays the kill sound and particle for the enemy kind and updates the streak. Tree and
    /// climbing enemies give no streak. A kill of the same kind as the last raises powerCount, and
    /// a different kind restarts it at 0. For example, from −1 three bees give 0, 1, 2, and at 2
    /// power mode starts.
    /// </summary>
    void createEffectBasedOnEnemyName(string objName, Vector3 effectPosition)
    {
        if (objName.Contains("tree") || objName.Contains("ClimbEnemy"))
        {
            if(staticSpeed.bSound)
            destroytree.Play();
            Destroy(Instantiate(particleEfects[0], effectPosition, Quaternion.identity), 1f);
           
        }
        else if (objName.Contains("bee"))
        {

            if(staticSpeed.bSound)
            {
                beeKillAudio.Play();
                Invoke("PlayBroken", 0.2f);
           
            }
            // The streak is frozen during power mode and during thunder.
            if (powerCount != 2&&!bDestroy)
            {
                if (isBird)
                {
                    powerCount++;
                }
                else
                {
                    powerCount = 0;
                }
                // The icon sprites show the current kind: id 0 for bees, 2 for squirrels, 1 for
                // shurikens.
                setTextureBasedOnID(0);
                showPowerRenders(powerCount);
                isShuriken = false;
                isSquirrel = false;
                isBird = true;
            }
            Destroy(Instantiate(particleEfects[1], effectPosition, Quaternion.Euler(new Vector3(0, 0, -60))), 1f);
        }
        else if (objName.Contains("squaril"))
        {

            if (staticSpeed.bSound)
            {
                sqKillAudio.Play();
                Invoke("PlayBroken", 0.2f);
            }
            if (powerCount != 2 && !bDestroy)
            {
                if (isSquirrel)
                {
                    powerCount++;
                }
                else
                {
                    powerCount = 0;
                }
                setTextureBasedOnID(2);
                showPowerRenders(powerCount);
                isShuriken = false;
                isSquirrel = true;
                isBird = false;
            }
            Destroy(Instantiate(particleEfects[1], effectPosition, Quaternion.Euler(new Vector3(0, 0, -60))), 1f);
        }
        else if (objName.Contains("ninjaShuriken"))
        {
            if (staticSpeed.bSound)
                rolehitbana.Play();
            if (powerCount != 2 && !bDestroy)
            {
                if (isShuriken)
                {
                    powerCount++;
                }
                else
                {
                    powerCount = 0;
                }
                setTextureBasedOnID(1);
                showPowerRenders(powerCount);
                isSquirrel = false;
                isShuriken = true;
                isBird = false;
            }
            Destroy(Instantiate(particleEfects[1], effectPosition, Quaternion.Euler(new Vector3(0, 0, -60))), 1f);
        }
        // Starting power mode plays the kind's power clip, doubles timeScale, and hides the shield
        // object while keeping isShield. Update then handles power mode until the clip ends.
        if (powerCount >= 2)
        {
            if (isBird)
            {
                thisTransform.localScale = new Vector3(32.76F * inverse, -18.2F, 0.3F);
                playerAnimations.Play("powerAnimation1");
            }
            if (isSquirrel)
            {
                playerAnimations.Play("powerAnimation2");
            }
            if (isShuriken)
            {
                playerAnimations.Play("powerAnimation3");
            }
            Time.timeScale = 2.0F;
            if (!isLeft)
            {
                beforePowerPosition = new Vector3(-9.5F, 10, -5);
                
            }
            else
            {
                beforePowerPosition = new Vector3(9.5F, 10, -5);
               
            }

            if (isShield)
            {
                shiledObj.SetActive(false);
            }
        }
    }
    void PlayBroken()
    {
        brokesound.Play();
    }
    public void GoldBuyLife()
    {
    }
    /// <summary>
    /// Every collider within 25 units whose name contains GoldSp is told to fly to the player; bBao
    /// is passed through to the coin as it stands.
    /// </summary>
    public void EatBoundGold(bool bBao)
    {
        Collider[] nearbyObjs = Physics.OverlapSphere(transform.position, 25f);
        for (int i = 0; i < nearbyObjs.Length; i++)
        {
            if (nearbyObjs[i].gameObject.name.Contains("GoldSp"))
            {
                Gold coin = (Gold)nearbyObjs[i].gameObject.GetComponent(typeof(Gold));
                coin.MoveToRole(this.transform.position, bBao);
            }
        }
    }
    /// <summary>
    /// Revives after a death. It restores the UI, the saved scroll speed, and the transform saved
    /// by PreOverGame, and freezes the rigidbody that deadRigidBody unfroze. It resets health and
    /// the death flags and destroys every child of GameController to clear nearby hazards. Then it
    /// does a forced jump. FuhoType 2 also starts bird power mode right away.
    /// </summary>
    public void ResumeGame(int FuhoType)
    {
        fuhuo sceStore = (fuhuo)(GameObject.Find("SceStore").GetComponent(typeof(fuhuo)));

        sceStore.EndAll();
        sceStore.GoldDisDisplay();
        PauseBut.SetActive(true);
        if (GiftBut != null)
        {
            GiftBut.SetActive(true);
        }
        PauseMenu.SetActive(false);
		showPowerRenders(powerCount);
        staticSpeed.scrollingSpeed.Set(savespeed.x, savespeed.y, savespeed.z);
      
        if (staticSpeed.bSound)
        {
            runAudio.Play();
            backmusic.Play();
        }
        GoldNum.text = "" + MStore.GetGoldCount();
        ShildNum.text = "" + MStore.GetTotalSheldCount();
        ThunderNum.text = "" + MStore.GetTotalThunderCount();
        transform.localScale = new Vector3(RoleSaveScale.x, RoleSaveScale.y, RoleSaveScale.z);
        transform.position = new Vector3(RoleSavePos.x, RoleSavePos.y, RoleSavePos.z);
        transform.rotation = new Quaternion(RoleSaveRotate.x, RoleSaveRotate.y, RoleSaveRotate.z, RoleSaveRotate.w);
        // Freezing the constraints undoes the free fall set up for the death launch.
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        renderer.enabled = true;

        ParLightStrike.SetActive(true);
        Invoke("CallStopLight", 4f);
        health = 1;
        isDied = false;
        dieOnce = false;
        SheldBut.SetActive(true);
        ThunderBut.SetActive(true);
        GameObject DisAppear = GameObject.Find("GameController");
        for (int i = 0; i < DisAppear.transform.childCount; i++)
        {
            DestroyObject(DisAppear.transform.GetChild(i).gameObject);
        }
        if (staticSpeed.bSound)
        {
            jumpAudio.Play();
            Invoke("PlayHou", 0.1f);
        }
        if (isLeft)
        {
            thisTransform.localScale = new Vector3(-6, -6, 0.3f);
            playerAnimations.Play("leftToRightJump");
            isLeft = false;
            GameObject par = (GameObject)Instantiate(particleEfects[5]);
            par.transform.parent = transform;
            par.transform.localPosition = new Vector3(0, 0, -1);
        }
        else
        {

            playerAnimations.Play("rightToLeftJump");
            thisTransform.localScale = new Vector3(6, -6, 0.3f);
            isLeft = true;
            GameObject par = (GameObject)Instantiate(particleEfects[5]);
            par.transform.parent = transform;
            par.transform.localPosition = new Vector3(0, 0, -1);
        }
		// The forced power mode follows the same setup as createEffectBasedOnEnemyName when a
		// streak reaches 2.
		if(FuhoType==2){//購買復活，獲得狗腿技能
			isShuriken = false;
			isSquirrel = false;
			isBird = true;
			powerCount=2;
			if (isBird)
			{
				thisTransform.localScale = new Vector3(32.76F * inverse, -18.2F, 0.3F);
				playerAnimations.Play("powerAnimation1");
			}
			Time.timeScale = 2.0F;
			if (!isLeft)
			{
				beforePowerPosition = new Vector3(-9.5F, 10, -5);
				
			}
			else
			{
				beforePowerPosition = new Vector3(9.5F, 10, -5);
				
			}
			
			if (isShield)
			{
				shiledObj.SetActive(false);
			}
		}
    }
    /// <summary>
    /// Called 2 seconds after death: it stops scrolling and sound, then asks the fuhuo component to
    /// start its revive offer, whose result comes back through BuyFinish type 4 or 5.
    /// </summary>
    void DealFuhuo()
    {
        MStore.SetButLay(3);
		staticSpeed.scrollingSpeed =Vector3.zero;
		if (staticSpeed.bSound)
		{
			runAudio.Stop();
		}
		powerwolfAudio.Stop();
		powermonkeyAudio.Stop();
		yingaudio.Stop();
		backmusic.Stop();
        fuhuo sceStore = (fuhuo)(GameObject.Find("SceStore").GetComponent(typeof(fuhuo)));
        sceStore.StarFuho();
    }
    /// <summary>
    /// Starts the death sequence. It saves the transform and scroll speed for a possible revive,
    /// zeroes health and the streak, and launches the body. It then runs a fixed timeline: stopGame
    /// at 1 second and PrestopGameHide at 2 seconds, which leads to the revive offer.
    /// </summary>
    public void PreOverGame()
    {
        RoleSavePos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        RoleSaveRotate = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
        RoleSaveScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        savespeed.Set(staticSpeed.scrollingSpeed.x, staticSpeed.scrollingSpeed.y, staticSpeed.scrollingSpeed.z);
        health = 0;
        powerCount = 0;
        deadRigidBody();
        // During the launch the world scrolls upward at 20 until PrestopGameHide zeroes it.
        staticSpeed.scrollingSpeed = new Vector3(0f, 20, 0);
        Invoke("stopGame", 1f);
        Invoke("PrestopGameHide", 2f);
        PauseBut.SetActive(false);
        if (GiftBut != null)
        {
            GiftBut.SetActive(false);
        }
        showPowerRenders(3);
        if (!isShield)
        {
            shiledObj.SetActive(false);
        }
        if (bMagnet)
        {
            MagnetPar.SetActive(false);
            bMagnet = false;
        }
        if (Rolepe.emit)
        {
            Rolepe.emit = false;
        }
        Instantiate(particleEfects[4]);
        powerwolfAudio.Stop();
        powermonkeyAudio.Stop();
        yingaudio.Stop();
        runAudio.Stop();
        backmusic.Stop();
        if (staticSpeed.bSound)
            deathAudio.Play();
        SheldBut.SetActive(false);
        ThunderBut.SetActive(false);
        fuhuo sceStore = (fuhuo)(GameObject.Find("SceStore").GetComponent(typeof(fuhuo)));
        sceStore.GoldDisDispear();
    }
    /// <summary>
    /// Final game over: it ends the fuhuo flow, shows the final gold count, creates the play-again
    /// menu used by DisplayRate, and asks the camera's gamead component, if present, to show an ad.
    /// </summary>
    public void OverGame()
    {
        fuhuo sceStore = (fuhuo)(GameObject.Find("SceStore").GetComponent(typeof(fuhuo)));
        sceStore.EndAll();
        GoldNum.text = "" + MStore.GetGoldCount();
        PauseBut.SetActive(false);
        if (GiftBut != null)
        {
            GiftBut.SetActive(false);
       }
        gameoverobj = (GameObject)Instantiate(playAgainMenu);
        gamead ad = (gamead)(GameObject.Find("Main Camera").GetComponent(typeof(gamead)));
        if (ad != null)
        {
            ad.CallAdDisplay(3);
        }
    }
    void stopGame()
    {
        health = 0;
        isDied = true;
    }
    /// <summary>
    /// Hides the player and the power icons after the launch, then goes on to the revive offer
    /// through DealFuhuo.
    /// </summary>
    void PrestopGameHide()
    {
        if (staticSpeed.bSound)
            rolefail.Play();
        staticSpeed.scrollingSpeed = new Vector3(0f, 0, 0);
        renderer.enabled = false;
        showPowerRenders(3);
        DealFuhuo();
    }
    /// <summary>
    /// Same hide steps as PrestopGameHide, without the revive offer.
    /// </summary>
    void stopGameHide()
    {
        if (staticSpeed.bSound)
            rolefail.Play();
        staticSpeed.scrollingSpeed = new Vector3(0f, 0, 0);
        renderer.enabled = false;
        showPowerRenders(3);
    }
    /// <summary>
    /// Removes all constraints and pushes the body toward the opposite wall: left when x &gt; 9,
    /// else right. The push is 1800 × deltaTime sideways and 50–70 × deltaTime up, because the
    /// integer Random.Range(5, 8) gives 5 to 7. At deltaTime 0.02 that is a sideways push of 36.
    /// </summary>
    void deadRigidBody()
    {
        rigidbody.constraints = RigidbodyConstraints.None;
        if (transform.position.x > 9f)
        {
            rigidbody.AddForce(new Vector3(-1800f, Random.Range(5, 8) * 10, 0) * Time.deltaTime, ForceMode.VelocityChange);
        }
        else
        {
            rigidbody.AddForce(new Vector3(1800f, Random.Range(5, 8) * 10, 0) * Time.deltaTime, ForceMode.VelocityChange);
        }
    }
    /// <summary>
    /// Sets all three power icons to the sprite for the enemy kind the streak is counting.
    /// </summary>
    public void setTextureBasedOnID(int id)
    {
        switch (id)
        {
            case 0:
                for (int i = 0; i < powerObjs.Length; i++)
                {
                    exSprite gspt=(exSprite)powerObjs[i].GetComponent(typeof(exSprite));
                    gspt.SetSprite(gspt.atlas,gspt.atlas.GetIndexByName("s_items_hawk"),true);
                }
                break;
            case 1:
                for (int i = 0; i < powerObjs.Length; i++)
                {

                    exSprite gspt = (exSprite)powerObjs[i].GetComponent(typeof(exSprite));
                    gspt.SetSprite(gspt.atlas, gspt.atlas.GetIndexByName("s_items_gorilla"), true);
                }
                break;
            case 2:
                for (int i = 0; i < powerObjs.Length; i++)
                {
                    exSprite gspt = (exSprite)powerObjs[i].GetComponent(typeof(exSprite));
                    gspt.SetSprite(gspt.atlas, gspt.atlas.GetIndexByName("s_items_wolf"), true);
                }
                break;
        }
    }
    /// <summary>
    /// Shows id + 1 power icons for id 0–2 and hides all three for id 3. Ids above 3 return early,
    /// and negative ids match no case, so nothing changes.
    /// </summary>
    public void showPowerRenders(int id)
    {
        if (id > 3)
        {
            return;
        }
        switch (id)
        {
            case 0:
                powerObjs[0].SetActive(true);
                powerObjs[1].SetActive(false);
                powerObjs[2].SetActive(false);
                break;
            case 1:
                powerObjs[0].SetActive(true);
                powerObjs[1].SetActive(true);
                powerObjs[2].SetActive(false);
                break;
            case 2:
                powerObjs[0].SetActive(true);
                powerObjs[1].SetActive(true);
                powerObjs[2].SetActive(true);

                break;
            case 3:
                powerObjs[0].SetActive(false);
                powerObjs[1].SetActive(false);
                powerObjs[2].SetActive(false);
                break;

        }
    }
    /// <summary>
    /// Hides the icons and sets the streak to −1, so the next enemy kill starts it at 0. Power mode
    /// is left as it is.
    /// </summary>
    public void switchOffPowerRenderes()
    {
        if (powerCount == 2)
        {
            return;
        }
        powerObjs[0].SetActive(false);
        powerObjs[1].SetActive(false);
        powerObjs[2].SetActive(false);
        powerCount = -1;
    }
}
