/*
 * Shows prestige information and, when its button is pressed, resets the player's level to 1 while
 * raising the prestige count and multiplier. Start fills the localized texts, and the click
 * handler calls setInfo again so the shown prestige count stays current. The handler for the
 * level-change event is attached while the object is enabled and detached when it is disabled.
 */
using TMPro;
using LS;
using UnityEngine;

public class PrestigeCell : MonoBehaviour
{
    [SerializeField] TMP_Text txtTitle;
    [SerializeField] TMP_Text txtDescription;
    [SerializeField] TMP_Text txtbtnText;
    [SerializeField] TMP_Text txtNumberOfPrestige;
    [SerializeField] GameObject disableImg;
    [SerializeField] LSLevelScreenViewController lSLevelScreenViewController;

    private void OnEnable()
    {
        // The event is reached through the type, so it is static; removing the handler in
        // OnDisable keeps a disabled cell from staying registered.
        LSLevelScreenViewController.OnChangeLevel += LevelChaker;
    }
    private void OnDisable()
    {
        LSLevelScreenViewController.OnChangeLevel -= LevelChaker;
    }

    void Start()
    {
        setInfo();
    }

    void setInfo()
    {
        txtTitle.text = LocalizationManager.Inst.info.PRESTIGE;
        txtDescription.text = LocalizationManager.Inst.info.ALL_VALUES_RESET;
        // The count comes from saved progress, so this text is correct only if setInfo runs again
        // after that count changes.
        txtNumberOfPrestige.text = LocalizationManager.Inst.info.NUMBER_OF_PRESTIGE + " : " + PlayerProgress.Inst.Info.NumberOfPrestige;
        txtbtnText.text = LocalizationManager.Inst.info.PRESTIGE;
    }

    void LevelChaker(int lvl) {
    }

    public void OnPrestigeBtnClicked() {
        SoundManager.inst.Play_ButtonPress();
        disableImg.SetActive(true);

        print("prestige click");

        // Both the live config and the saved progress are set to level 1, so the two stay in step
        // after the reset.
        LSConfig.LEVEL = 1;
        PlayerProgress.Inst.Info.Level = 1;
        lSLevelScreenViewController.SetStartLevelImage();
        VillainsCharacter.inst.KillVillainQuick();
        PlayerProgress.Inst.Info.NumberOfPrestige++;
        // The multiplier grows by a fixed step each click: a value of 1.0 becomes 1.5, then 2.0.
        PlayerProgress.Inst.Info.PrestigeMul += 0.50f;
        // The new multiplier is copied into the config so gameplay reading LSConfig picks it up at
        // once.
        LSConfig.PRESTIGE_MUL = PlayerProgress.Inst.Info.PrestigeMul;
        setInfo();
    }

}
