/*
 * Loads GameScene once, when introEnded is set or Escape is pressed, then disables itself so
 * Update stops requesting the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroScript : MonoBehaviour
{
    public bool introEnded;
    void Update()
    {
        if(introEnded)
        {
            SceneManager.LoadSceneAsync("GameScene");
            introEnded = false;
            enabled = false;
        }
        else if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadSceneAsync("GameScene");
            enabled = false;
        }
    }
}
