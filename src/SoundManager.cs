/*
 * Plays the game's one-shot effects on one shared AudioSource and runs three looping power-up
 * tracks on their own sources, which fade in or out over one second. Other code reaches it through
 * the static inst set in Awake. Volume settings go through GameManager.Map. The power-up fades use
 * the effect source's volume as their full level, so the effect setting also caps them.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    #region variables
    /// <summary>
    /// Set to whichever instance ran Awake last.
    /// </summary>
    public static SoundManager inst;

    /// <summary>
    /// Carries most one-shot clips; its volume is also the level the power-up fades aim for.
    /// </summary>
    [SerializeField]
    private AudioSource soundAudioSource;
    [SerializeField]
    private AudioSource musicAudioSource;
    /// <summary>
    /// Looped super friends track. It also plays the idle income coin release clip, whose play and
    /// stop methods set this source's volume directly.
    /// </summary>
    [SerializeField]
    private AudioSource superFriendUpsAudioSource;
    [SerializeField]
    private AudioSource superLootUpsAudioSource;
    [SerializeField]
    private AudioSource superSinghamUpsAudioSource;

    [SerializeField]
    private AudioClip tap;
    [SerializeField]
    private AudioClip btnPress;
    [SerializeField]
    private AudioClip villainDeath;
    [SerializeField]
    private AudioClip bossEntry1;
    [SerializeField]
    private AudioClip bossEnter2;
    [SerializeField]
    private AudioClip bossDeath;
    [SerializeField]
    private AudioClip coinCollect;

    [Header("Ls Skills Attack Sound..")]
    [SerializeField]
    private AudioClip ls_PunjaAttack;
    [SerializeField]
    private AudioClip ls_RoarSound;
    [SerializeField]
    private AudioClip ls_SuperStrength;
    [SerializeField]
    private AudioClip ls_SuperTracle;
    [SerializeField]
    private AudioClip ls_Scarf_Strike;

    [Header("Ls Skills Intro Sound..")]
    [SerializeField]
    private AudioClip skill_Intro_punjaAttack;
    [SerializeField]
    private AudioClip skill_Intro_Roar;
    [SerializeField]
    private AudioClip skill_Intro_Strength;
    [SerializeField]
    private AudioClip skill_Intro_tracle;
    [SerializeField]
    private AudioClip skill_Intro_ScarfStrike;

    [Header("Friends Attack Sound..")]
    [SerializeField]
    private AudioClip kavya_Attack;
    [SerializeField]
    private AudioClip havldar_Attack;
    [SerializeField]
    private AudioClip avishkar_Attack;
    [SerializeField]
    private AudioClip lattu_Attack;
    [SerializeField]
    private AudioClip montu_Attack;
    [SerializeField]
    private AudioClip babli_Attack;
    [SerializeField]
    private AudioClip mayor_Attack;

    [Header("Other Sound..")]
    [SerializeField]
    private AudioClip dailyRewardBoxOpen;
    [SerializeField]
    private AudioClip dailyRewardCoinCollecte;
    [SerializeField]
    private AudioClip fairyBoxOpen;
    [SerializeField]
    private AudioClip idleIncomeEnable;
    [SerializeField]
    private AudioClip chikkiEntry;

    [SerializeField]
    private AudioClip diamondCollect;


    [SerializeField]
    private AudioClip idleIncomeCoinRelese;

    [Header("OPowerUps Sound..")]

    [SerializeField]
    private AudioClip diamondEarningInfoPopUp;
    [SerializeField]
    private AudioClip coinShowerSound;
    [SerializeField]
    private AudioClip magicFingerSound;
    [SerializeField]
    private AudioClip superLootSound;
    [SerializeField]
    private AudioClip superLootCoinsRelese;
    [SerializeField]
    private AudioClip missTaraSound;

    [Header("SpinWheel Sound..")]
    [SerializeField]
    private AudioClip spinWheelStartSpin;
    [SerializeField]
    private AudioClip spinFire;
    [SerializeField]
    private AudioClip coinScaleter;

    #endregion
    /// <summary>
    /// Set by SetBossSound; while true, Play_DeathSound plays the boss death clip instead.
    /// </summary>
    private bool isBoss;

    /// <summary>
    /// Elapsed time and duration of the super friends fade. These are shared fields, so only one
    /// fade per source may run, and SetPowerUpSound ensures that by stopping the old one first.
    /// </summary>
    float t = 0;
    float d = 0;
    int target1 = 0;
    int target2 = 0;
    /// <summary>
    /// Same pair for the super Singham fade.
    /// </summary>
    float t1 = 0;
    float d1 = 0;

    /// <summary>
    /// Same pair for the super loot fade.
    /// </summary>
    float t2 = 0;
    float d2 = 0;

    #region unity callback region
    void Awake()
    {
        // Objects whose Awake runs before this one see inst still unset.
        inst = this;
    }

    void Start()
    {

    }
    #endregion

    #region Muting Sounds...
    public void SoundVolumeConfig(int val)
    {
        soundAudioSource.volume = GameManager.Map(0, 3, 0, 1f, val);
        // At level 0 the power-up sources are muted but keep their last volume.
        if (val == 0)
        {
            superFriendUpsAudioSource.mute = true;
            superLootUpsAudioSource.mute = true;
            superSinghamUpsAudioSource.mute = true;
        }
        else
        {
            superFriendUpsAudioSource.mute = false;
            superLootUpsAudioSource.mute = false;
            superSinghamUpsAudioSource.mute = false;

            // Power-up volumes are set only when unmuting; the fades later run them between 0 and
            // this volume.
            superFriendUpsAudioSource.volume = superLootUpsAudioSource.volume = superSinghamUpsAudioSource.volume = GameManager.Map(0, 3, 0, 1f, val);
        }
    }

    public void MusicVolumeConfig(int val)
    {
        // Needs an active object named "bg" with an AudioSource; the search runs on every call.
        GameObject.Find("bg").gameObject.GetComponent<AudioSource>().volume = GameManager.Map(0, 3, 0, 1f, val);
    }
    #endregion

    /// <summary>
    /// One-shots on the shared source overlap one another and follow its volume.
    /// </summary>
    public void Play_TapSound()
    {
        soundAudioSource.PlayOneShot(tap);
    }

    public void Play_ButtonPress()
    {

        soundAudioSource.PlayOneShot(btnPress);
    }

    public void SetBossSound(bool isboss)
    {
        isBoss = isboss;
    }

    public void Play_DeathSound()
    {
        // Only one death clip plays, never both.
        if (isBoss)
        {
            Play_BossDeath();
            return;
        }
        soundAudioSource.PlayOneShot(villainDeath);
    }

    public void Play_BossEntry(int bossNo)
    {
        // Any bossNo other than 1, such as 0 or 3, plays the second entry clip.
        if (bossNo == 1)
            soundAudioSource.PlayOneShot(bossEntry1);
        else
            soundAudioSource.PlayOneShot(bossEnter2);
    }

    public void Play_BossDeath()
    {
        soundAudioSource.PlayOneShot(bossDeath);
    }

    public void Play_CoinCollect()
    {
        soundAudioSource.PlayOneShot(coinCollect);
    }

    public void Play_DiamondCollect()
    {
        soundAudioSource.PlayOneShot(diamondCollect);
    }

    public void PlaySkillIntroSound(LS.LSSkills skill)
    {
        // Any LSSkills value without a case here plays nothing.
        switch (skill)
        {
            case LS.LSSkills.PunjaAttack:
                soundAudioSource.PlayOneShot(skill_Intro_punjaAttack);
                break;
            case LS.LSSkills.SuperStrength:
                soundAudioSource.PlayOneShot(skill_Intro_Strength);
                break;
            case LS.LSSkills.RoarAttack:
                soundAudioSource.PlayOneShot(skill_Intro_Roar);
                break;
            case LS.LSSkills.SuperTackle:
                soundAudioSource.PlayOneShot(skill_Intro_tracle);
                break;
            case LS.LSSkills.ScarfStrike:
                soundAudioSource.PlayOneShot(skill_Intro_ScarfStrike);
                break;
        }
    }

    public void PlaySkillSound(LS.LSSkills skill)
    {
        // Same skills as the intro switch but with the attack clips; unlisted values play nothing.
        switch (skill)
        {
            case LS.LSSkills.PunjaAttack:
                soundAudioSource.PlayOneShot(ls_PunjaAttack);
                break;
            case LS.LSSkills.SuperStrength:
                soundAudioSource.PlayOneShot(ls_SuperStrength);
                break;
            case LS.LSSkills.RoarAttack:
                soundAudioSource.PlayOneShot(ls_RoarSound);
                break;
            case LS.LSSkills.SuperTackle:
                soundAudioSource.PlayOneShot(ls_SuperTracle);
                break;
            case LS.LSSkills.ScarfStrike:
                soundAudioSource.PlayOneShot(ls_Scarf_Strike);
                break;
        }
    }



    public void PlayDailyRewardBoxOpen()
    {
        soundAudioSource.PlayOneShot(dailyRewardBoxOpen);
    }

    public void PlayDailyRewardCoinCollecte()
    {
        soundAudioSource.PlayOneShot(dailyRewardCoinCollecte);
    }


    public void PlayFairyBoxOpen()
    {
        soundAudioSource.PlayOneShot(fairyBoxOpen);
    }



    /// <summary>
    /// Each friend has its own attack clip, and all of them go to the shared effect source.
    /// </summary>
    public void PlayKavyaAttackSound()
    {
        soundAudioSource.PlayOneShot(kavya_Attack);
    }

    public void PlayHavldarAttackSound()
    {
        soundAudioSource.PlayOneShot(havldar_Attack);
    }

    public void PlayAvishkarAttackSound()
    {
        soundAudioSource.PlayOneShot(avishkar_Attack);
    }

    public void PlayLattuAttackSound()
    {
        soundAudioSource.PlayOneShot(lattu_Attack);
    }

    public void PlayMontuAttackSound()
    {
        soundAudioSource.PlayOneShot(montu_Attack);
    }

    public void PlayBabliAttackSound()
    {
        soundAudioSource.PlayOneShot(babli_Attack);
    }

    public void PlayMayorAttackSound()
    {
        soundAudioSource.PlayOneShot(mayor_Attack);
    }

    public void PlayIdleIncomeEnable()
    {
        soundAudioSource.PlayOneShot(idleIncomeEnable);
    }

    public void PlayIdleIncomeCoinReleseSound()
    {
        // Full volume overrides the level the settings gave this source.
        superFriendUpsAudioSource.volume = 1;
        superFriendUpsAudioSource.PlayOneShot(idleIncomeCoinRelese);
    }

    public void StopIdleIncomeCoinReleseSound()
    {
        // Stop also ends the looped super friends track. The zero volume stays until a settings
        // change or a fade sets it again.
        superFriendUpsAudioSource.Stop();
        superFriendUpsAudioSource.volume = 0;
    }

    public void PlayChikkiEntrySound()
    {
        soundAudioSource.PlayOneShot(chikkiEntry);
    }

    public void PlayDiamondsEarningInfoOpenPopUp()
    {
        soundAudioSource.PlayOneShot(diamondEarningInfoPopUp);
    }

    public void PlayCoinShowerSound()
    {
        soundAudioSource.PlayOneShot(coinShowerSound);
    }

    public void PlayMagicFingerSound()
    {
        soundAudioSource.PlayOneShot(magicFingerSound);
    }

    public void PlaySuperLootSound()
    {
        soundAudioSource.PlayOneShot(superLootSound);
    }


    /// <summary>
    /// Only this one-shot plays here, not the looped super loot track.
    /// </summary>
    public void PlaySuperLootCoinReleseSound()
    {
        soundAudioSource.PlayOneShot(superLootCoinsRelese);
    }

    public void PlayMissTaraSound()
    {
        soundAudioSource.PlayOneShot(missTaraSound);
    }

    /// <summary>
    /// powerUp selects the power-up: 2 super friends, 3 super loot, 4 super Singham; other values do
    /// nothing. On always fades in over one second, off always fades out then stops; a fade still
    /// running for the same source is stopped first, so its end cannot stop a restarted loop.
    /// </summary>
    public void SetPowerUpSound(int powerUp, bool isOn)
    {
        switch (powerUp)
        {
            case (int)LS.LSPowerUp.SuperFriends:

                if (isOn)
                {
                    // Play starts at the source's current volume, and the fade overwrites it from
                    // the first frame, beginning near 0.
                    superFriendUpsAudioSource.Play();
                }
                // StopCoroutine with a name only stops coroutines started with that same name, so
                // StartCoroutine uses the name too.
                StopCoroutine("SuperFriendsVolumDown");
                StartCoroutine("SuperFriendsVolumDown", isOn);
                break;

            case (int)LS.LSPowerUp.SuperLoot:
                if (isOn)
                {
                    // The one-shot loot clip plays on the effect source alongside the looped
                    // track.
                    PlaySuperLootSound();
                    superLootUpsAudioSource.Play();
                }
                else
                {
                    // Stopping the effect source also cuts the loot one-shot and any other clip on
                    // it. The diamond clip then plays on that same source.
                    soundAudioSource.Stop();
                    inst.Play_DiamondCollect();
                }
                StopCoroutine("SuperLootVolumDown");
                StartCoroutine("SuperLootVolumDown", isOn);
                break;

            case (int)LS.LSPowerUp.SuperSingham:
                if (isOn)
                {
                    superSinghamUpsAudioSource.Play();
                }
                StopCoroutine("SuperSinghamVolumDown");
                StartCoroutine("SuperSinghamVolumDown", isOn);
                break;
        }
    }

    //----------------- Volume Lerp-----------------//
    IEnumerator SuperFriendsVolumDown(bool isOn)
    {

        // Lerp clamps t/d to 1, so the last frame reaches the sound volume or zero even when
        // deltaTime overshoots.
        t = 0;
        d = 1;
        // At 60 fps each frame adds about 0.017, so a fade lasts about 60 frames. A restart resets
        // t, and the volume jumps back to the new fade's start.
        while (t < d)
        {
            t += Time.deltaTime;
            if (isOn)
            {
                // The target is read every frame, so a settings change mid-fade moves the end
                // level.
                superFriendUpsAudioSource.volume = Mathf.Lerp(0, soundAudioSource.volume, (t / d));
            }
            else
                superFriendUpsAudioSource.volume = Mathf.Lerp(soundAudioSource.volume, 0, (t / d));

            yield return null;
        }
        // Only a fade-out stops the source; a fade-in leaves the loop playing at the effect
        // volume.
        if (!isOn)
            superFriendUpsAudioSource.Stop();
    }

    IEnumerator SuperSinghamVolumDown(bool isOn)
    {
        // Uses its own t1 and d1, so it can run at the same time as the other two fades.
        t1 = 0;
        d1 = 1;
        while (t1 < d1)
        {
            t1 += Time.deltaTime;
            if (isOn)
            {
                superSinghamUpsAudioSource.volume = Mathf.Lerp(0, soundAudioSource.volume, (t1 / d1));
            }
            else
                superSinghamUpsAudioSource.volume = Mathf.Lerp(soundAudioSource.volume, 0, (t1 / d1));
            yield return null;
        }
        if (!isOn)
            superSinghamUpsAudioSource.Stop();
    }

    IEnumerator SuperLootVolumDown(bool isOn)
    {
        // Own t2 and d2, for the same reason as the other two fades.
        t2 = 0;
        d2 = 1;
        while (t2 < d2)
        {
            t2 += Time.deltaTime;
            if (isOn)
            {
                superLootUpsAudioSource.volume = Mathf.Lerp(0, soundAudioSource.volume, (t2 / d2));
            }
            else
                superLootUpsAudioSource.volume = Mathf.Lerp(soundAudioSource.volume, 0, (t2 / d2));
            yield return null;
        }
        if (!isOn)
            superLootUpsAudioSource.Stop();
    }

    /// <summary>
    /// No method stops the spin clips. They end by running out, or when turning super loot off
    /// stops the effect source.
    /// </summary>
    public void PlaySpinStartSound()
    {
        soundAudioSource.PlayOneShot(spinWheelStartSpin);
    }

    public void PlaySpinFireSound()
    {
        soundAudioSource.PlayOneShot(spinFire);
    }

    public void PlayCoinScaleterSound()
    {
        soundAudioSource.PlayOneShot(coinScaleter);
    }
}
