/*
 * Keeps one instance holding the day counter across scene loads; it starts at 1, and any later
 * duplicate destroys itself.
 */
using UnityEngine;

public class GameSavedInfo : MonoBehaviour
{
    public int day;

    public static GameSavedInfo instance;
    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        day = 1;
    }
}
