/*
 * Manages the enemy's three fear slots. Start registers this enemy with GameplayController, zeroes
 * the enemy values held there, builds a count dictionary per slot, and rolls one frame later. Roll
 * draws a fear per slot from the Enemy chances, stacks it onto a matching fear or fills an empty
 * slot, and reports the types and counts. DestroyItems subtracts counts and, when damage is above
 * zero, plays the explode animation before refreshing the panel. Update folds the per-slot
 * animation flags into isAnimating.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    [SerializeField] public Enemy enemy;
    [HideInInspector] public List<Jokes> WeakPoints;

    [HideInInspector] public Dictionary<int, Dictionary<Fears, int>> slots = new Dictionary<int, Dictionary<Fears, int>>();

    private Fears[] typeOfFearsInSlots = new Fears[3];
    [SerializeField] private EnemyPanel[] enemyPanel;

    GameplayController gameplayController;

    [SerializeField] private FunScript funScript;

    public bool[] isSlotAnimating = new bool[3];
    public bool isAnimating = false;

    [SerializeField] private AnimationController[] animationController;


    private static string ITEM_EXPLODE = "Item_Explode";

    void Awake()
    {
        // Set in Awake so the value is in place before FunScript.Start copies maxFun into fun.
        funScript.maxFun = enemy.maxFun;
    }

    void Start()
    {
        // GameplayController is found by GameObject name.
        gameplayController = GameObject.Find("GameplayController").GetComponent<GameplayController>();
        gameplayController.enemyFun = funScript;
        gameplayController.enemyScript = this;

        for (int i = 0; i < 3; i++)
        {
            gameplayController.enemy_attackValue[i] = 0;
            gameplayController.enemy_defValue[i] = 0;
            gameplayController.enemySlotValue[i] = 0;
            gameplayController.enemySlotType[i] = TypeOfJokes.None;
        }

        foreach (Jokes joke in enemy.WeakPoints) {
            WeakPoints.Add(joke);
        }

        for (int i = 0; i < 3; i++) {
            slots.Add(i, new Dictionary<Fears, int>{

            { Fears.None, 0 },
            { Fears.Rumble, 0 },
            { Fears.Scream, 0 },
            { Fears.Chase, 0 }});
            typeOfFearsInSlots[i] = Fears.None;
        }
        // Roll waits a frame so the panels' Start methods, which build their icon arrays, have run
        // before it writes to them.
        StartCoroutine(LateStart());

        
    }

    IEnumerator LateStart()
    {
        yield return null;
        Roll(); 
    }

    // Update is called once per frame
    void Update()
    {
        // isAnimating is false only when all three slot flags are false.
        if(isSlotAnimating[0] == isSlotAnimating[1] && isSlotAnimating[1] == isSlotAnimating[2] && !isSlotAnimating[2]) { isAnimating = false; } else { isAnimating = true; }
    }

    public void Roll()
    {
        int fearAmount;
        int[] newValues = new int[3];
        for (int i = 0; i < 3; i++)
        {
            fearAmount = 0;
            Fears generatedFear = RandomExpansion();
            
            if (generatedFear != Fears.None)
            {
                // Random.Range excludes the int maximum, so the amount is 1 to maxFearsPerSlot.
                fearAmount = Random.Range(1, enemy.maxFearsPerSlot + 1);
                // A matching fear stacks onto the slot and an empty slot takes the new fear. A
                // slot that holds a different fear ignores this roll.
                if (enemyPanel[i].fearPlaced == generatedFear)
                {
                    slots[i][generatedFear] += fearAmount;
                    enemyPanel[i].UpdateItem(generatedFear, slots[i][generatedFear]);
                    typeOfFearsInSlots[i] = generatedFear;
                    // Zeroes every other fear's count in this slot, so only one fear per slot
                    // holds a count.
                    UpdateSlots(generatedFear, i);
                } else if (enemyPanel[i].fearPlaced != generatedFear && enemyPanel[i].fearPlaced == Fears.None)
                {
                    slots[i][generatedFear] = fearAmount;
                    enemyPanel[i].UpdateItem(generatedFear, slots[i][generatedFear]);
                    typeOfFearsInSlots[i] = generatedFear;
                    UpdateSlots(generatedFear, i);
                }
            }
            // Reads the count for whatever fear the panel holds. An empty slot reads the
            // Fears.None entry, which stays 0.
            newValues[i] = slots[i][enemyPanel[i].fearPlaced];
        }
        gameplayController.UpdateEnemyValues(typeOfFearsInSlots, newValues);
    }
    private void UpdateSlots(Fears slot_fear, int slot_index)
    {
        foreach( Fears key in slots[slot_index].Keys.ToList()) {
            if (key != slot_fear)
            {
                slots[slot_index][key] = 0;
            }
        }
    }

    private Fears RandomExpansion()
    {
        // Cumulative bands on 0 to 100. With None 40, Rumble 30 and Scream 20: under 40 is None,
        // 40 to 70 Rumble, 70 to 90 Scream. Chase takes whatever remains up to 100, whatever
        // chanceOfChase holds.
        float random = Random.Range(0f, 100f);
        Fears fear = Fears.None ;
        if (random >= 0f && random < enemy.chanceOfNone)
        {
            fear = Fears.None;
        } else if (random >= enemy.chanceOfNone && random < enemy.chanceOfNone + enemy.chanceOfRumble) {
            fear = Fears.Rumble;
        }
        else if (random >= enemy.chanceOfNone + enemy.chanceOfRumble && random < enemy.chanceOfNone + enemy.chanceOfRumble + enemy.chanceOfScream)
        {
            fear = Fears.Scream;
        }
        else if (random >= enemy.chanceOfNone + enemy.chanceOfRumble + enemy.chanceOfScream && random <= 100f)
        {
            fear = Fears.Chase;
        } else
        {
            Debug.LogError("Error w RandomExpension");
        }
        return fear;
    }
    public void DestroyItems(int indexOfSlots, int amountToDeal)
    {
        Fears type = enemyPanel[indexOfSlots].fearPlaced;
        // Subtracts from the count of the fear currently on the panel.
        int result = slots[indexOfSlots][type] - amountToDeal;
        slots[indexOfSlots][type] = result;

        // Zero damage skips the animation but still refreshes the panel with the unchanged count.
        if(amountToDeal > 0) 
        { 
        isSlotAnimating[indexOfSlots] = true;
        StartCoroutine(PlayDestroyAnimation(indexOfSlots, result, type));
        } else { UpdateItemsinSlots(indexOfSlots, result); }
    }

    IEnumerator PlayDestroyAnimation(int indexOfSlots, int result, Fears fear)
    {
        // Controllers are laid out three per slot in fear order. Slot 1 with Scream (2) gives
        // index 3 + 2 - 1 = 4.
        AnimationController animation = animationController[3 * indexOfSlots + ((int)fear) -1];
        animation.PlayOneTime(ITEM_EXPLODE);
        
        do { yield return null; } while (animation.isAnimationPlaying(animation._animator, ITEM_EXPLODE));
        isSlotAnimating[indexOfSlots] = false;

        UpdateItemsinSlots(indexOfSlots, result);
    }

    private void UpdateItemsinSlots(int indexOfSlots, int result)
    {
        // A result of 0 clears the slot's type and resets the panel. Any other result updates the
        // displayed count.
        if (result < 2)
        {
            if (result == 0)
            {
                typeOfFearsInSlots[indexOfSlots] = Fears.None;
                enemyPanel[indexOfSlots].ResetItem();
            }
            else
            {
                enemyPanel[indexOfSlots].DelItems(result);
            }
        }
        else
        {
            enemyPanel[indexOfSlots].DelItems(result);
        }
    }

    public void ShowAllSlots()
    {
        for(int i = 0; i < 3; i++)
        {
            enemyPanel[i].ShowPanel();
        }
    }

    public void HideAllSlots()
    {
        for( int i = 0; i < 3; i++)
        {
            enemyPanel[i].HidePanel();
        }
    }
}
