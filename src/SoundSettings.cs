/*
 * Each method passes its slider's current value to AudioController, one for music volume and one
 * for effects volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour
{

    public Slider musicSlider;
    public Slider sfxSlider;


    public void ChangeMusicVolume()
    {
        AudioController.instance.ChangeMusicVolume(musicSlider.value);
    }

    public void ChangeSFXVolume()
    {
        AudioController.instance.ChangeSFXVolume(sfxSlider.value);
    }
}
