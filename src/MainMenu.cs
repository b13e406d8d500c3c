/*
 * Runs the main menu: StartGame loads the Intro scene asynchronously, Exit quits, and setting
 * changeMusic starts the hip-hop theme.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Animator mainMenu_Animator;
    public Animator monsters_Animator;

    public bool changeMusic = false;

    public AudioController audioController;

    private void Start()
    {
    }

    private void Update()
    {
        // The flag resets after playing, so each time it is set the track starts only once.
        if (changeMusic)
        {
            audioController.PlayMusic("Theme_HipHop");
            changeMusic = false;
        }
    }



    public void StartGame()
    {
        
        SceneManager.LoadSceneAsync("Intro");

    }

    public void Exit()
    {
        Application.Quit();
    }
}
