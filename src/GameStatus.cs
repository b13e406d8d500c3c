/*
 * Drives the start, win and lost panels through one CanvasGroup whose alpha is faded by
 * coroutines. Each Show method reactivates the object, records a status string, clears endOfFading
 * and shows a single panel before starting a fade. When the coroutine sets endOfFading, Update
 * acts once on the status and clears isStatusPlaying. A finished start screen sets startEnd, which
 * GameplayController polls before dealing the first hand. A lost ending advances GameSavedInfo's
 * day and reloads GameScene, so the next Start shows the new day.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameStatus : MonoBehaviour
{
    [SerializeField] GameObject lostEnding;
    [SerializeField] GameObject winEnding;
    [SerializeField] GameObject startScreen;

    [SerializeField] TextMeshProUGUI lostEndingText;
    [SerializeField] TextMeshProUGUI winEndingText;
    [SerializeField] TextMeshProUGUI startScreenText;

    /// <summary>
    /// Seconds each fade takes; the fade coroutines divide elapsed time by this value to get the
    /// lerp factor.
    /// </summary>
    float fadeDuratiuon = 1.8f;

    CanvasGroup groupAlpha;
    bool isStatusPlaying;

    string status;
    bool endOfFading;

    public bool startEnd;
    void Start()
    {
        groupAlpha = GetComponent<CanvasGroup>();
        groupAlpha.alpha = 0;
        ResetActive();
        // Reads GameSavedInfo.instance here, so that instance must already exist when this Start
        // runs.
        ShowStartScreen(GameSavedInfo.instance.day);
    }

    void Update()
    {
        // Both flags are needed, and each case below clears isStatusPlaying, so each status is
        // handled once per Show call rather than on every frame.
        if (isStatusPlaying && endOfFading)
        {
            switch (status)
            {
                case "Lost":
                    // The day is raised before the reload, so losing on day 1 makes the reloaded
                    // scene's start screen read "Day: 2".
                    GameSavedInfo.instance.day++;
                    SceneManager.LoadSceneAsync("GameScene");
                    isStatusPlaying = false;
                    gameObject.SetActive(false);
                    break;

                case "Win":
                    // Freezing scaled time also makes Time.deltaTime read zero, so any fade
                    // coroutine started after this would not advance.
                    Time.timeScale = 0;
                    isStatusPlaying = false;
                    break;

                case "Start":
                    Debug.Log("StartStatus");
                    startEnd = true;
                    isStatusPlaying = false;
                    groupAlpha.alpha = 0f;
                    gameObject.SetActive(false);
                    break;
            }
        }
    }
    public void ShowLostEnding()
    {
        // The object is reactivated first because Unity will not start a coroutine on an inactive
        // object, and the Lost and Start cases deactivate it.
        gameObject.SetActive(true);
        isStatusPlaying = true;
        status = "Lost";

        endOfFading = false;
        ResetActive();

        lostEnding.SetActive(true);

        StartCoroutine(FadingIn(2));
    }

    public void ShowWinEnding()
    {
        gameObject.SetActive(true);
        AudioController.instance.PlayMusic("Theme_HipHop");
        isStatusPlaying = true;
        status = "Win";

        endOfFading = false;
        ResetActive();

        winEnding.SetActive(true);
        Debug.Log(GameSavedInfo.instance.day);
        startScreenText.text = "Your jokes were too much to handle for monsters from your attic. \nThey leave you with peace.\n";
        startScreenText.text += "\nTHE END";
        StartCoroutine(FadingIn(1));
    }
    public void ShowStartScreen(int day)
    {
        gameObject.SetActive(true);
        isStatusPlaying = true;
        status = "Start";

        endOfFading = false;
        ResetActive();

        startScreen.SetActive(true);

        startScreenText.text = "Day: "+day;
        // Starts fully visible, unlike the endings, because StartFading holds for timeBetween
        // seconds and only then fades out.
        groupAlpha.alpha = 1;
        StartCoroutine(StartFading(3));

    }
    void ResetActive()
    {
        lostEnding.SetActive(false);
        winEnding.SetActive(false);
        startScreen.SetActive(false);
    }
    IEnumerator FadingIn(float timeBetween)
    {
        float time = 0;
        do
        {
            time += Time.deltaTime;
            // Mathf.Lerp clamps t to 1, so the last frame still ends at alpha 1 even when time
            // overshoots 1.8 seconds. The do-while runs at least one frame.
            groupAlpha.alpha = Mathf.Lerp(0, 1, time / fadeDuratiuon);
            yield return null;
        }
        while (time < fadeDuratiuon);

        time = 0;
        do{ time += Time.deltaTime; yield return null; }
        while (time < timeBetween);
        
        endOfFading = true;
    }
    IEnumerator FadingInWithFadeOut(float timeBetween)
    {
        float time = 0;
        do
        {
            time += Time.deltaTime;
            groupAlpha.alpha = Mathf.Lerp(0, 1, time / fadeDuratiuon);
            yield return null;
        }
        while (time < fadeDuratiuon);
        time = 0;
        do { time += Time.deltaTime; yield return null; }
        while (time < timeBetween);

        // In this chain the fade out, not this method, sets endOfFading.
        StartCoroutine(FadingOut());
    }
    IEnumerator FadingOut()
    {
        float time = 0;
        do
        {
            Debug.Log("FadingOut");
            time += Time.deltaTime;
            groupAlpha.alpha = Mathf.Lerp(1, 0, time / fadeDuratiuon);
            yield return null;
        }
        while (time < fadeDuratiuon);
        endOfFading = true;
    }
    IEnumerator StartFading(float timeBetween)
    {
        float time = 0;
        do
        { time += Time.deltaTime; yield return null; }
        while (time < timeBetween);
        time = 0;
        do
        {
            time += Time.deltaTime;
            groupAlpha.alpha = Mathf.Lerp(1, 0, time / fadeDuratiuon);
            yield return null;
        }
        while (time < fadeDuratiuon);

        endOfFading = true;
    }
}
