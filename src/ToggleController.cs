/*
 * Drives two slider-style switches, one for artifacts and one for damage text. Start copies the
 * saved flags from PlayerProgress.Inst.Info onto the sliders. A click animates the slider toward
 * the other end over 0.4 seconds, and only when the animation finishes are the sprite and saved
 * flag updated. A slider's GameObject name decides which setting it controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleController : MonoBehaviour
{
    [SerializeField] Sprite btnOnImg;
    [SerializeField] Sprite btnOffImg;
    [SerializeField] Image artifactBtnImg;
    [SerializeField] Image damageBtnImg;
    [SerializeField] Slider damageTextSlider;
    [SerializeField] Slider ArtifactSlider;
    /// <summary>
    /// Blocks further clicks until the running slide finishes, which also keeps the shared t and d
    /// fields to one animation.
    /// </summary>
    bool isClicked = false;
    int changeValue;
    [SerializeField] AnimationCurve curve;
    private void Start()
    {
        changeValue = 1;
        isClicked = false;
        // setValue also passes through SetBtnImage, so the sprites match the saved flags from the
        // start.
        setValue(ArtifactSlider, PlayerProgress.Inst.Info.Artifacts);
        setValue(damageTextSlider, PlayerProgress.Inst.Info.DamageTextAnimation);

    }
    void setValue(Slider slider, bool isOn)
    {
        if (isOn)
        {
            slider.value = 1;
        }
        else
        {
            slider.value = 0;
        }
        SetBtnImage(slider);
    }
    public void OnToggleClicked(Slider slider)
    {
        if (!isClicked)
        {
            // changeValue holds the target end: a slider at 1 goes to 0, and any other value goes
            // to 1.
            if (slider.value == 1)
            {
                changeValue = 0;
            }
            else
            {
                changeValue = 1;
            }
            isClicked = true;
            // Started by method name, so the string must match SlideButton.
            StartCoroutine("SlideButton", slider);
        }
    }
    float t, d;
    IEnumerator SlideButton(Slider sliderBtn)
    {
        t = 0;
        d = 0.4f;
        print(sliderBtn.name + "is Click.");
        while (t < d)
        {
            t += Time.deltaTime;
            if (changeValue == 1)
            {
                sliderBtn.value = GameManager.Map(0f, d, 0f, 1f, curve.Evaluate(GameManager.Map(0f, d, 0f, 1f, t / d)));
            }
            else
            {
                sliderBtn.value = GameManager.Map(0f, d, 1f, 0f, curve.Evaluate(GameManager.Map(0f, d, 0f, 1f, t / d)));
            }
            yield return null;
        }

        SetBtnImage(sliderBtn);
        isClicked = false;
    }
    /// <summary>
    /// Only a value of exactly 1 counts as on; any other value saves the setting as off. Sliders
    /// named anything but ArtifactOnOffBtn or DamageTextOnOffBtn change nothing.
    /// </summary>
    void SetBtnImage(Slider sliderBtn)
    {
        if (sliderBtn.name == "ArtifactOnOffBtn")
        {
            if (sliderBtn.value == 1)
            {
                
                artifactBtnImg.sprite = btnOnImg;
                PlayerProgress.Inst.Info.Artifacts = true;
            }
            else
            {
                
                artifactBtnImg.sprite = btnOffImg;
                PlayerProgress.Inst.Info.Artifacts = false;
            }
        }
        else if (sliderBtn.name == "DamageTextOnOffBtn")
        {
            if (sliderBtn.value == 1)
            {
                damageBtnImg.sprite = btnOnImg;
                PlayerProgress.Inst.Info.DamageTextAnimation = true;
            }
            else
            {
                
                damageBtnImg.sprite = btnOffImg;
                PlayerProgress.Inst.Info.DamageTextAnimation = false;
            }
        }
    }
}
