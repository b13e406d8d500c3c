/*
 * Forwards a named sound effect to the shared AudioController instance.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public void PlaySoundFx(string name)
    {
        AudioController.instance.PlaySFX(name);
    }
}
