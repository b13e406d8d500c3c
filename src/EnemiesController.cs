/*
 * Runs the sequence of enemies, using the Enemies list as a queue whose front prefab is the next
 * one spawned. ChangeEnemy either shows the win ending once all rounds are used, or plays the
 * current enemy's death and then spawns the next. enemyappearing stays true while a new enemy's
 * appear animation runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemiesController : MonoBehaviour
{
    public List<GameObject> Enemies;
    public GameObject enemyOnStage;
    string[] enemiesSoundtracks = new string[3];
    private int amountOfRounds;

    private int round = 1;
    [SerializeField] private bool enemyFading = false;

    private float waitTime = 2;

    private static string ENEMY_DEAD = "Enemy_Dead";
    private static string ENEMY_DMG = "Enemy_Dmg";
    private static string ENEMY_APPEAR = "Enemy_Appear";

    public bool enemyappearing = false;

    [SerializeField] private GameStatus gameStatus;

    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        enemiesSoundtracks[0] = "Grandpa_Theme";
        enemiesSoundtracks[1] = "Girl_Theme";
        enemiesSoundtracks[2] = "Devil_Theme";

        // The number of rounds is fixed from the list size at Start, before any removal shrinks
        // the list.
        amountOfRounds = Enemies.Count;
    }

    void Update()
    {
        
    }
    public void ChangeEnemy()
    {
        // round starts at 1. With three enemies, calls in rounds 1 and 2 bring in the next enemy,
        // and the call in round 3 shows the win ending.
        if(round < amountOfRounds)
        {
            StartCoroutine(EnemyFading());
        } else
        {
            gameStatus.ShowWinEnding();
        }
        
    }

    public void DealDmgAnimation()
    {
        enemyOnStage.GetComponent<AnimationController>().PlayOneTime(ENEMY_DMG);
    }

    private IEnumerator EnemyFading()
    {
        AudioController.instance.PlaySFX(ENEMY_DEAD);

        AnimationController _animator = enemyOnStage.GetComponent<AnimationController>();
        _animator.PlayOneTime(ENEMY_DEAD);
        do
        {
            Debug.Log("Fading");
            yield return null;
        } while(_animator.isAnimationPlaying(_animator._animator, ENEMY_DEAD));
        // Drops the front prefab, so Enemies[0] becomes the next one that EnemyAppear spawns.
        Enemies.RemoveAt(0);
        Destroy(enemyOnStage);
        enemyOnStage = null;
        round++;
        StartCoroutine(EnemyAppear());
        Debug.Log("Dead");
    }

    public IEnumerator EnemyAppear()
    {
        enemyappearing = true;

        Debug.Log("NewEnemy");
        enemyOnStage = Instantiate(Enemies[0], transform);
        // Switches music to the theme named on the new enemy's asset. Once music has played, this
        // goes through the fade.
        AudioController.instance.PlayMusic(enemyOnStage.GetComponent<EnemyScript>().enemy.musicTheme);
        AnimationController _animator = enemyOnStage.GetComponent<AnimationController>();
        _animator.PlayOneTime(ENEMY_APPEAR);
        // The do-while yields at least one frame before it checks, so the new state has a chance
        // to start.
        do
        {
            Debug.Log("Appearing");
            yield return null;
        } while (_animator.isAnimationPlaying(_animator._animator, ENEMY_APPEAR));

        enemyappearing = false;
    }
}
