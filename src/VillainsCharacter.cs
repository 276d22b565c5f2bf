/*
 * Runs the fight against one villain at a time: Start builds one Titan or Boss per villain from
 * remote HP and gold values, then each spawn picks a VillainsList entry, setTitan links its stats,
 * and OnDamage drains currentHp until death effects, coins and the next spawn follow.
 * VILLAIN_COUNTER drives the choice: 0 to 7 give a normal villain, and the next step gives a boss
 * that resets it to -1. LeaveBattle and FightBoss swap in a repeating dummy villain or a boss.
 * Kill gold scales with Doom and is split into coins, which go to CoinSaplier after the tutorial
 * coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static LS.LSConfig;
using LS;


public class VillainsCharacter : MonoBehaviour, LS.ICharactorAction
{
    /// <summary>
    /// Set in Awake to the instance that woke; other code reaches the villain through it.
    /// </summary>
    public static VillainsCharacter inst;
   
    public static int Doom = 1; // Power Activate multipliyer


    /// <summary>
    /// When not None, forces every non-boss pick to this LSTitens index instead of a random one;
    /// SetVillainNumberTOContinue writes it at runtime.
    /// </summary>
    [SerializeField] private LSTitens testVillainNo;
    [SerializeField] private LSLevelScreenViewController lsLevelScreenViewController;    

    /// <summary>
    /// villainNumber both selects an entry here and is cast to LSTitens in setTitan, so this order
    /// has to follow that enum; the last two entries are the bosses.
    /// </summary>
    [SerializeField] private List<GameObject> VillainsList;
    /// <summary>
    /// Filled in Start in VillainsList order, and indexed with villainNumber for the shown
    /// villain's triggers.
    /// </summary>
    [SerializeField] private List<Animator> anim;
    private float villainDefualtHp;
    private int remoteBseGold;
    [SerializeField] private GameObject coin;
    private GameObject _coin;
    private int bossNo;
    [SerializeField] private ParticleSystem deathParticle;
    [SerializeField] private VillainFaceChange villainFaceChange;
    [SerializeField] private DpsHandller dpsHandller;

    private int VillainCounter;
    /// <summary>
    /// HP left on the shown villain; set from titan.GetHP() on each spawn and forced to 0 on death.
    /// </summary>
    private double currentHp;
    /// <summary>
    /// Index of the shown villain into VillainsList and anim.
    /// </summary>
    private int villainNumber;
    /// <summary>
    /// Seconds between a death and the next spawn; set per villain in setTitan, and it still holds
    /// the dead villain's value when the delay is scheduled.
    /// </summary>
    float deathTimeDuration = 0;
    /// <summary>
    /// True after LeaveBattle: kills then spawn another non-boss through CreateDummyVillain without
    /// advancing VILLAIN_COUNTER or kill stats; FightBoss clears it.
    /// </summary>
    bool isDummyVillain = false;

    #region All Titan Creator

    #region Normals
    Titan dhaatuRaja;
    Titan rhinoMutant;
    Titan bacteriaMonster;
    Titan barfeelaDanav;
    Titan octoDanav;
    Titan gutterGuru;
    Titan mummy;
    Titan crocoDanav;
    Titan teddy;
    Titan khatarnakMakdi;
    
    Titan lordBoga;
    Titan jangliJoker;
    Titan dangerousFrog;
    Titan kallu;
    Titan skeletonSoldier;
    Titan pugluPuppetiya;
    /// <summary>
    /// Current opponent, assigned by setTitan; every HP and gold lookup reads it.
    /// </summary>
    Titan titan;
    #endregion

    #region Bosses
    Boss dinosaurSkeleton;
    Boss stoneAliens;   
    #endregion

    #endregion
    private LSUIManager lsUIManager;

    public Color dmgTextColor;

    /// <summary>
    /// Chooses between starting the boss kill timer and hiding it.
    /// </summary>
    private bool currentIsBoss;

    void OnEnable()
    {
        Debug.Log("Villain Character Enable call");
        // Doom follows DiamondsEarningHandler's event only while this component is enabled;
        // OnDisable removes the handler again.
        DiamondsEarningHandler.OnDoomActivate += DoomActivate;
    }

    void OnDisable()
    {
        DiamondsEarningHandler.OnDoomActivate -= DoomActivate;
    }

    private void Awake()
    {
        Debug.Log("Villain Character Awake call");
        inst = this;
        currentIsBoss = false;
    }

    void Start()
    {
        Debug.Log("Villain Character Start call");
        dmgTextColor = Color.yellow;

        for (int i = 0; i < VillainsList.Count; i++)
        {
            anim.Add(VillainsList[i].GetComponent<Animator>());
        }

        // Read once here; every Titan below is built from the same HP and gold pair.
        villainDefualtHp = PlayerProgress.Inst.remoteData.VillainDefualtHp;
        remoteBseGold = PlayerProgress.Inst.remoteData.VillainBaseGold;

        print(villainDefualtHp);
        //Create Object to Connact in Action
        GameManager.Inst.ls.action = this;

        // Cached before CreateFirstVillaine, which uses it for the counter text, HP bar and boss
        // timer.
        lsUIManager = LSUIManager.inst;

        #region All Titan
        // These must exist before CreateFirstVillaine, because setTitan only hands out these
        // fields.
        dhaatuRaja = new DhaatuRaja(villainDefualtHp, remoteBseGold);
        rhinoMutant = new RhinoMutant(villainDefualtHp, remoteBseGold);
        bacteriaMonster = new BacteriaMonster(villainDefualtHp, remoteBseGold);
        barfeelaDanav = new BarfeelaDanav(villainDefualtHp, remoteBseGold);
        octoDanav = new OctoDanav(villainDefualtHp, remoteBseGold);
        gutterGuru = new GutterGuru(villainDefualtHp, remoteBseGold);
        mummy = new Mummy(villainDefualtHp, remoteBseGold);
        crocoDanav = new CrocoDanav(villainDefualtHp, remoteBseGold);
        teddy = new Teddy(villainDefualtHp, remoteBseGold);
        khatarnakMakdi = new KhatarnakMakdi(villainDefualtHp, remoteBseGold);
        jangliJoker = new JangliJoker(villainDefualtHp, remoteBseGold);
        dangerousFrog = new DangerousFrog(villainDefualtHp, remoteBseGold);
        kallu = new Kallu(villainDefualtHp, remoteBseGold);
        skeletonSoldier = new SkeletonSoldier(villainDefualtHp, remoteBseGold);
        lordBoga = new LordBoga(villainDefualtHp, remoteBseGold);
        pugluPuppetiya = new PugluPuppetiya(villainDefualtHp, remoteBseGold);
        
        stoneAliens = new StoneAliens(villainDefualtHp, remoteBseGold);
        dinosaurSkeleton = new DinosaurSkeleton(villainDefualtHp, remoteBseGold);
        #endregion

        CreateFirstVillaine();

        // If the tutorial coin was already collected, coins go straight to CoinSaplier from the
        // first kill.
        if (TutorialManager.inst.IsCoinCollected())
        {
            tutorialCoinDone = true;
        }
    }

    /// <summary>
    /// Spawns the first villain from the current VILLAIN_COUNTER without incrementing it. A counter
    /// of -1, or 8 and above, starts with a boss; the UI shows -1 as 8, so -1 shows 8 and 3 shows
    /// 3.
    /// </summary>
    public void CreateFirstVillaine()
    {
        Debug.Log("<color=green> Create First Villain : " + VILLAIN_COUNTER + "</color>");
        lsUIManager.SetVillainCounterText(Mathf.Clamp(VILLAIN_COUNTER == -1 ? 8 : VILLAIN_COUNTER, 0, 8));
    
        // On the first call villainNumber is still 0, so entry 0 is hidden before the chosen
        // villain is shown.
        VillainsList[villainNumber].SetActive(false);
      
        if (VILLAIN_COUNTER >= 0 && VILLAIN_COUNTER < 8)
        {
            
            if (testVillainNo != LSTitens.None)
            {
                villainNumber = (int)testVillainNo;
            }
            else
            {
                // Unity's integer Random.Range excludes the maximum, so with 18 entries this gives
                // 0 to 15 and leaves out the two bosses.
                villainNumber = Random.Range(0, VillainsList.Count - 2);
            }
            
            SoundManager.inst.SetBossSound(false);
            currentIsBoss = false;
        }
        else
        {
            villainFaceChange.ShowBoss();
            // Picks one of the last two entries: with 18 entries, 16 or 17.
            bossNo = Random.Range(VillainsList.Count - 2, VillainsList.Count);
            // The last entry plays the second entry clip, the one before it the first.
            SoundManager.inst.Play_BossEntry(VillainsList.Count == bossNo + 1 ? 0 : 1);
            SoundManager.inst.SetBossSound(true);

            //Last 2 villain is Boss, vil.len - 2
            villainNumber = bossNo;
            // -1 marks the boss step; the next CreateVillaine raises it to 0 and changes the level
            // view.
            VILLAIN_COUNTER = -1;
            currentIsBoss = true;
            lsUIManager.btnLeaveBattle.gameObject.SetActive(true);
        }

        
        setTitan(villainNumber);
        //Deciding hp
        currentHp = titan.GetHP();
        // The bar starts full for the new villain.
        lsUIManager.fillVillainProgresBar(1, currentHp);

        VillainsList[villainNumber].SetActive(true);

        print("First Villain HP : " + currentHp);

        if (currentIsBoss)
        {
            // Only bosses get a kill timer; normal villains hide it.
            lsUIManager.CalculateBossKillTime(currentHp);
        }
        else
        {
            lsUIManager.HideBossTimer();
        }
    }

    /// <summary>
    /// Stores the index as testVillainNo, which pins all later non-boss spawns to that villain
    /// until it is set back to None.
    /// </summary>
    public void SetVillainNumberTOContinue(int idleVillainNumber)
    {
        testVillainNo = (LSTitens)idleVillainNumber;
        print(testVillainNo);
    }

    /// <summary>
    /// Called by name through Invoke from OnDamage after a normal kill, so renaming it breaks the
    /// delayed spawn. Example: counter 7 becomes 8 and gives a boss; after the boss, -1 becomes 0
    /// and the level view changes.
    /// </summary>
    public void CreateVillaine()
    {
        // Lets OnDamage accept hits again.
        isVillainDeath = false;
        VILLAIN_COUNTER++;
        lsUIManager.SetVillainCounterText(Mathf.Clamp(VILLAIN_COUNTER, 0, 8));


        VillainsList[villainNumber].SetActive(false);

        if (VILLAIN_COUNTER == 0)
        {
            lsLevelScreenViewController.ChangeLevelView();
        }


        if (VILLAIN_COUNTER < 8)
        {
            
            if (testVillainNo != LSTitens.None)
            {
                villainNumber = (int)testVillainNo;
            }
            else
            {
                villainNumber = Random.Range(0, VillainsList.Count - 2);
            }
           
            SoundManager.inst.SetBossSound(false);
            currentIsBoss = false;
            // Normal villains hide the leave button; boss spawns show it.
            lsUIManager.btnLeaveBattle.gameObject.SetActive(false);
        }
        else
        {
            
            villainFaceChange.ShowBoss();
            bossNo = Random.Range(VillainsList.Count - 2, VillainsList.Count);
            SoundManager.inst.Play_BossEntry(VillainsList.Count == bossNo + 1 ? 0 : 1);
            SoundManager.inst.SetBossSound(true);

            //Last 2 villain is Boss, vil.len - 2
            villainNumber = bossNo;
            VILLAIN_COUNTER = -1;
            currentIsBoss = true;
            lsUIManager.btnLeaveBattle.gameObject.SetActive(true);
        }

        setTitan(villainNumber);

        //Deciding hp
        currentHp = titan.GetHP();
        //Deciding Background
        lsUIManager.VillainProgresBar.value = 1;
        lsUIManager.fillVillainProgresBar(1, currentHp);
        VillainsList[villainNumber].SetActive(true);

        print("Name - " + (LSTitens)villainNumber + " hp - " + titan.GetHP());

        if (currentIsBoss)
        {
            lsUIManager.CalculateBossKillTime(currentHp);
        }
        else
        {
            lsUIManager.HideBossTimer();
        }
    }

    // on Leave Battle
    public void LeaveBattle()
    {        
        // Ends the boss fight without a kill: the boss plays its death, then a non-boss dummy
        // takes over after the boss's deathTimeDuration, with no gold or kill count, and
        // VILLAIN_COUNTER stays at -1.
        villainFaceChange.ShowVillain();
        // From here on, kills loop through CreateDummyVillain until FightBoss.
        isDummyVillain = true;
        deathParticle.Play();

        SoundManager.inst.Play_DeathSound();

        // Blocks OnDamage until CreateDummyVillain spawns the replacement.
        isVillainDeath = true;
        currentHp = 0;
        anim[villainNumber].SetTrigger("OnDeath");
        StartCoroutine(CreateDummyVillain(false, deathTimeDuration));
    }

    /// <summary>
    /// Leaves the dummy loop: the dummy dies without reward and CreateDummyVillain(true) spawns a
    /// random boss after the delay.
    /// </summary>
    public void FightBoss()
    {
        isDummyVillain = false;
        deathParticle.Play();

        SoundManager.inst.Play_DeathSound();

        isVillainDeath = true;
        currentHp = 0;
        anim[villainNumber].SetTrigger("OnDeath");
        StartCoroutine(CreateDummyVillain(true, deathTimeDuration));
    }

    /// <summary>
    /// Spawns a dummy or a boss after wait seconds, with the same selection steps as CreateVillaine
    /// but never incrementing VILLAIN_COUNTER. The boss branch sets it to -1, so killing that boss
    /// leads to 0 and a level view change in CreateVillaine.
    /// </summary>
    IEnumerator CreateDummyVillain(bool isBoss, float wait)
    {
        yield return new WaitForSeconds(wait);

        isVillainDeath = false;

        VillainsList[villainNumber].SetActive(false);

        if (!isBoss)
        {
            if (testVillainNo != LSTitens.None)
            {
                villainNumber = (int)testVillainNo;
            }
            else
            {
                villainNumber = Random.Range(0, VillainsList.Count - 2);
            }
           
            SoundManager.inst.SetBossSound(false);
            currentIsBoss = false;
        }
        else
        {
            villainFaceChange.ShowBoss();
            bossNo = Random.Range(VillainsList.Count - 2, VillainsList.Count);
            SoundManager.inst.Play_BossEntry(VillainsList.Count == bossNo + 1 ? 0 : 1);
            SoundManager.inst.SetBossSound(true);

            //Last 2 villain is Boss, vil.len - 2
            villainNumber = bossNo;
            VILLAIN_COUNTER = -1;
            currentIsBoss = true;
        }
    

        setTitan(villainNumber);

        //Deciding hp
        currentHp = titan.GetHP();
        //Deciding Background
        lsUIManager.VillainProgresBar.value = 1;
        lsUIManager.fillVillainProgresBar(1, currentHp);
        VillainsList[villainNumber].SetActive(true);

        print("Dummy Villain Name - " + (LSTitens)villainNumber + " hp - " + titan.GetHP());

        // Both buttons are re-enabled, then only the one that leaves the current state is shown:
        // leave for a boss, fight for a dummy.
        lsUIManager.btnLeaveBattle.interactable = lsUIManager.btnFightBoss.interactable = true;
        if (isBoss)
        {            
            lsUIManager.btnLeaveBattle.gameObject.SetActive(true);
            lsUIManager.CalculateBossKillTime(currentHp);
        }
        else
        {         
            lsUIManager.btnFightBoss.gameObject.SetActive(true);
            lsUIManager.HideBossTimer();
        }
    }

    /// <summary>
    /// Leaves only while the boss has more than 0.4 HP, the same threshold OnDamage treats as dead,
    /// so a boss already killed is not left again.
    /// </summary>
    public void BossIsLive()
    {
        if (currentHp > 0.4f)
        {
            LeaveBattle();
        }
    }

    public void KillVillainQuick()
    {
        print("=====>> Villain Kill Quick <<==========");
        // Deals exactly the remaining HP, so the normal death path in OnDamage runs; ignored while
        // isVillainDeath is set.
        OnDamage(currentHp);
    }


    /// <summary>
    /// Maps rawValue to a fraction of the range, e.g. (50, 0, 200) gives 0.25; OnDamage uses min 0
    /// and the villain's full HP.
    /// </summary>
    public static double NormalizedValue(double rawValue, double min, double max)
    {
        return (rawValue - min) / (max - min);
    }

    /// <summary>
    /// Doom is 2 while the event reports on and 1 otherwise; it is static, so every later gold
    /// calculation sees the change.
    /// </summary>
    void DoomActivate(bool ison)
    {
        if (ison)
        {
            Doom = 2;
        }
        else
        {
            Doom = 1;
        }
        print(Doom);
    }


    /// <summary>
    /// Gold for the current villain under the active Doom multiplier.
    /// </summary>
    public double GetTitalGold()
    {
        return (titan.Gold * Doom);
    }

    /// <summary>
    /// Links the Titan for index val and its death delay; the int is cast to LSTitens. An index
    /// with no case leaves titan and deathTimeDuration unchanged.
    /// </summary>
    void setTitan(int val)
    {
        switch ((LSTitens)val)
        {
            case LSTitens.DhaatuRaja:
                titan = dhaatuRaja;
                deathTimeDuration = 1f;
                break;
            case LSTitens.RhinoMutant:
                titan = rhinoMutant;
                deathTimeDuration = 1.1f;
                break;
            case LSTitens.BacteriaMonster:
                titan = bacteriaMonster;
                deathTimeDuration = 1f;
                break;
            case LSTitens.BarfeelaDanav:
                titan = barfeelaDanav;
                deathTimeDuration = 1f;
                break;
            case LSTitens.OctoDanav:
                titan = octoDanav;
                deathTimeDuration = 1.4f;
                break;
            case LSTitens.GutterGuru:
                titan = gutterGuru;
                deathTimeDuration = 1f;
                break;
            case LSTitens.Mummy:
                titan = mummy;
                deathTimeDuration = 1f;
                break;
            case LSTitens.CrocoDanav:
                titan = crocoDanav;
                deathTimeDuration = 1f;
                break;
            case LSTitens.Teddy:
                titan = teddy;
                deathTimeDuration = 1f;
                break;
            case LSTitens.KhatarnakMakdi:
                titan = khatarnakMakdi;
                deathTimeDuration = 2.25f;
                break;
            case LSTitens.LordBoga:
                titan = lordBoga;
                deathTimeDuration = 1f;
                break;
            case LSTitens.JangliJoker:
                titan = jangliJoker;
                deathTimeDuration = 1f;
                break;
            case LSTitens.DangerousFrog:
                titan = dangerousFrog;
                deathTimeDuration = 1f;
                break;
            case LSTitens.Kallu:
                titan = kallu;
                deathTimeDuration = 1f;
                break;
            case LSTitens.SkeletonSoldier:
                titan = skeletonSoldier;
                deathTimeDuration = 1f;
                break;
            case LSTitens.PugluPuppetiya:
                titan = pugluPuppetiya;
                deathTimeDuration = 1f;
                break;           
            case LSTitens.StoneAliens:
                titan = stoneAliens;
                deathTimeDuration = 1.1f;
                break;
            case LSTitens.DinosaurSkeleton:
                titan = dinosaurSkeleton;
                deathTimeDuration = 1f;
                break;
            default:
                break;
        }
    }

    #region Action
    /// <summary>
    /// Set on death and cleared when a new villain spawns; while true, OnDamage ignores hits.
    /// </summary>
    bool isVillainDeath = false;

    int goldVal;
    int numberOfCoin;
    Rigidbody coinRB;
    Vector2 coinPos;

    /// <summary>
    /// Applies a hit to the shown villain. Example: full HP 200, currentHp 50, hit 50 gives 0, the
    /// bar at 0 and a death: one gold drop, then CreateVillaine after deathTimeDuration, or a new
    /// dummy when isDummyVillain is set.
    /// </summary>
    public void OnDamage(double damage)
    {
        if (!isVillainDeath)
        {
            currentHp -= damage;
            lsUIManager.fillVillainProgresBar(NormalizedValue(currentHp, 0, titan.GetHP()), currentHp);

            if (PlayerProgress.Inst.Info.DamageTextAnimation)
            {
                lsUIManager.TG.PlayTextAnimation(new Vector2(Random.Range(-2f, 2f), Random.Range(0.8f, 2f)), damage.ToString("0"), dmgTextColor);
            }

            // Any HP at or below 0.4 counts as dead, so a fractional remainder does not leave the
            // villain alive.
            if (currentHp <= 0.4f)
            {
                print("Villain Death call..");

                deathParticle.Play();
                SoundManager.inst.Play_DeathSound();

                isVillainDeath = true;
                currentHp = 0;
                // Coins burst from a point above the villain with multiplier 1; this reads titan
                // before the next spawn replaces it.
                GenrateGold(new Vector2(0, 1.2f), 1);
                anim[villainNumber].SetTrigger("OnDeath");

                if (!isDummyVillain)
                {
                    // Invoke looks up CreateVillaine by name after the delay.
                    Invoke("CreateVillaine", deathTimeDuration);
                    // Only real kills count toward stats and diamonds; dummy kills skip both.
                    PlayerProgress.Inst.Info.TotalVillainKill++;
                    DiamondsEarningHandler.inst.VillainKill();
                }
                else
                {
                    StartCoroutine(CreateDummyVillain(false, deathTimeDuration));
                }
            }
            // Runs on every accepted hit, including the killing one after OnDeath.
            anim[villainNumber].SetTrigger("OnDamage");
        }
    }

    /// <summary>
    /// Plays the hit reaction and a green number without changing HP.
    /// </summary>
    public void PlayDamageAnimation(double dmg)
    {
        anim[villainNumber].SetTrigger("OnDamage");
        if (PlayerProgress.Inst.Info.DamageTextAnimation)
        {
            lsUIManager.TG.PlayTextAnimation(new Vector2(Random.Range(-2f, 2f), Random.Range(0.8f, 2f)), dmg.ToString("0"), Color.green);
        }
    }

    /// <summary>
    /// Same gold rule as GenrateGold, but with a float multiplier and returned instead of dropped.
    /// Example: Gold 12.4 and Doom 2 give 25, and mul 1.5 gives 37.5; never below 1.
    /// </summary>
    public double GetFairyCoin(float mul)
    {
        return Mathf.Max(1, Mathf.RoundToInt((float)titan.Gold * Doom) * mul);
    }

    /// <summary>
    /// Rounds gold times Doom to an int, multiplies by coinMultipliyer and keeps at least 1, e.g.
    /// Gold 3.6, Doom 1 and multiplier 1 give 4. coinPos is stored for CreateCoin.
    /// </summary>
    public void GenrateGold(Vector2 pos, int coinMultipliyer)
    {
        coinPos = pos;       
        goldVal = Mathf.Max(1, Mathf.RoundToInt((float)titan.Gold * Doom) * coinMultipliyer);
       
        CoinConfigure(goldVal);
    }

    /// <summary>
    /// Splits gVal into coins whose amounts sum to gVal. Up to 20 gives one coin per unit. Above
    /// that, the chunk is ceil(gVal / r) with r from GetRNumber: gVal 100 and r 7 give chunk 15,
    /// six coins of 15 (90), then one of 10.
    /// </summary>
    void CoinConfigure(int gVal)
    {
        if (gVal <= 20)
        {
            numberOfCoin = gVal;
            for (int i = 0; i < gVal; i++)
            {
                CreateCoin(1);
            }
        }
        else
        {
            float random = GetRNumber();

            // Float division, because random is a float.
            int tempVal = Mathf.CeilToInt(gVal / random);               

            int m = 0;

            // Adds chunks while the running total stays within gVal; m overshoots by one chunk
            // when the loop breaks.
            while (true)
            {
                m += tempVal;
                if (m > gVal)
                {
                    break;
                }

                CreateCoin(tempVal);
            }

            // Steps back to the amount already created.
            m -= tempVal;

            // Remainder coin. When the chunks divide gVal exactly, e.g. gVal 100 and r 10, this is
            // 0 and CreateCoin skips it.
            CreateCoin(gVal - m);
        }
    }

    /// <summary>
    /// Spawns one coin worth coinAmount at coinPos with an upward push of 150–299 and a sideways
    /// push of 30–49. The side is left for Random.Range(0, 11) values 0–5 and right for 6–10.
    /// </summary>
    void CreateCoin(int coinAmount)
    {
        // Zero or negative amounts create nothing, which absorbs the empty remainder from
        // CoinConfigure.
        if (coinAmount < 1) return;

        // Once tutorialCoinDone is true, coins come from CoinSaplier instead. Before that, coins are
        // instantiated directly so the tutorial can catch one.
        if (tutorialCoinDone)
        {
            CoinSaplier.Inst.CoinSelection(coinPos, new Vector2((Random.Range(0, 11) <= 5 ? -1 : 1) * Random.Range(30, 50), Random.Range(150, 300)), coinAmount);
        }
        else
        {
            Debug.LogError("Tutorial coin.");
            _coin = Instantiate(coin, coinPos, Quaternion.identity);
            // Parented to the runtime environment, then pushed with two ForceMode.Force calls.
            _coin.transform.SetParent(GameManager.Inst.runtimeEnvironment.transform);
            coinRB = _coin.GetComponent<Rigidbody>();
            coinRB.AddForce(Vector2.up * Random.Range(150, 300), ForceMode.Force);
            coinRB.AddForce((Random.Range(0, 11) <= 5 ? Vector2.left : Vector2.right) * Random.Range(30, 50), ForceMode.Force);

            _coin.GetComponent<CoinCollectionAnimation>().coinAmount = coinAmount;
            // Passed on so the tutorial can claim the first eligible coin.
            TutorialCoinCollecte(_coin);            
        }     
    }       


    #endregion

    //===========================Custome Method for Script==================================

    private int GetRNumber()
    {        
            // Divisor for CoinConfigure chosen by LEVEL: 5–19 up to level 30, 15–24 up to 50, and
            // 25–39 beyond, since the integer Random.Range excludes its maximum. Higher levels
            // split large drops into more, smaller coins.
            if (LEVEL <= 30)
            {
                return Random.Range(5, 20);
            }
            else if (LEVEL <= 50)
            {
                return Random.Range(15, 25);
            }
            else
            {
                return Random.Range(25, 40);
            }        
    }

    // Tutorial

    bool isTutorial = true;

    /// <summary>
    /// Once true, CreateCoin routes every coin to CoinSaplier. It is set in Start when the coin
    /// step was already done, or in TutorialCoinCollecte on the first tutorial coin.
    /// </summary>
    bool tutorialCoinDone;

    /// <summary>
    /// Claims the first coin made after the tap step while the tutorial runs and the coin step is
    /// not yet done; the flag makes later coins skip this.
    /// </summary>
    void TutorialCoinCollecte(GameObject _coinObj)
    {
        if (!TutorialManager.inst.IsTutorial)
        {
            return;
        }

        if (TutorialManager.inst.IsTapTapClicked() && !TutorialManager.inst.IsCoinCollected() && !tutorialCoinDone)
        {
            tutorialCoinDone = true;

            _coinObj.transform.name = "TutorialCoin";
            _coinObj.GetComponent<Rigidbody>().velocity = Vector3.zero; // To Stop Coin
            _coinObj.GetComponent<SpriteRenderer>().sortingLayerName = "TapEffect";
            _coinObj.GetComponent<SpriteRenderer>().sortingOrder = 0;  // For overlay Flash  

            _coinObj.GetComponent<CoinCollectionAnimation>().TutorialCoinCancle();

            // Waits 1.3 seconds before switching the tutorial to Coin_Collect.
            StartCoroutine(OpackOn(_coinObj.transform));
        }
    }

    /// <summary>
    /// After the delay, sets the tutorial state and reparents the first child of the lesson's
    /// OtherObj under the coin, so it moves with the coin.
    /// </summary>
    IEnumerator OpackOn(Transform obj)
    {
        yield return new WaitForSeconds(1.3f);
        
        TutorialManager.inst.SetState(TutorialState.Coin_Collect);

        TutorialManager.inst.currLesson.OtherObj.transform.GetChild(0).transform.SetParent(obj);
    }

}
