/*
 * Runs a turn-based joke duel: the player's three inventory slots are compared slot by slot
 * against the enemy's three slots. The summed result damages the enemy on attack turns and the
 * player on defense turns. LateStart waits for GameStatus to finish the start screen, then deals
 * items into the hand and brings in an enemy. Each Ready call computes impacts and results and
 * flips the turn. WaitForSlotsAnimations then applies damage, resyncs slot counts and starts
 * ShowResult, which deals new items and re-enables the ready button. itemsSlot holds the per-slot
 * counts that Ready reads and UpdateValues writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameplayController : MonoBehaviour
{
    /// <summary>
    /// Maps each player slot to a count per joke type. Awake seeds all four types, so Ready's
    /// lookup by any of those types finds a key.
    /// </summary>
    public Dictionary<InventorySlott, Dictionary<TypeOfJokes, int>> itemsSlot = new Dictionary<InventorySlott, Dictionary<TypeOfJokes, int>>();

    /// <summary>
    /// Indexed as [variant, type]: Awake puts soundPrefabs in column 0, talkPrefabs in column 1 and
    /// movePrefabs in column 2, so the second index picks the joke type.
    /// </summary>
    [SerializeField] private GameObject[,] prefabs = new GameObject[3, 3]; // 1) Sound 2) Talk 3) Move
    [Header("> Main Components")]
    public HandScript handScript;
    public Transform draggedItems;
    public Debugger debugger;
    public ItemHolder itemHolder;
    public FunScript playerFun;
    public FunScript enemyFun;
    public GameObject[] soundPrefabs;
    public GameObject[] talkPrefabs;
    public GameObject[] movePrefabs;
    public GameObject page1;
    public GameObject page2;
    public GameObject page3;
    public GameObject page4;
    public Image turnPanel;
    public Sprite attackTurnImage;
    public Sprite defendTurnImage;
    public Image DmgPanel;
    public TextMeshProUGUI DmgText;
    public EnemiesController enemiesController;
    public GameObject quitPanel;

    [SerializeField] Turn turn;
    [SerializeField] bool mainPage;

    [Header("> Settings")]
    [SerializeField] int amountOfRolls = 3;
    [SerializeField] int amountOfSigns = 3;
    [SerializeField] int amountOfSlots = 3;

    [Header("> Animations")]
    public AnimationController player_Animation;
    public AnimationController enemy_Animation;
    public AnimationController weakPoint_Animation;
    public AnimationController gameStatus_animation;

    const string WEAKPOINT_SHOW = "Weakpoint_Show";
    const string PLAYER_IDLE = "Player_Idle";
    const string PLAYER_WIN = "Player_Win";
    const string PLAYER_LOSE = "Player_Lose";

    [SerializeField] GameStatus gameStatus;
    [SerializeField] Button readyButton;
    bool specialAttack;

    [Header("> Stats Of Game")]
    [SerializeField] int[] resultValue = new int[3];
    [SerializeField] Impacts[] impacts = new Impacts[3];
    int dmg = 0;
    float timeForViewingResults = 1.5f;
    /// <summary>
    /// The Talk special attack multiplies dmg by this, and any positive result that hits a weak
    /// point is multiplied by weakPointMultiplier.
    /// </summary>
    int talkDMGMultiplier = 2;
    int weakPointMultiplier = 3;

    /// <summary>
    /// These two corners bound the rectangle, in itemParents' local space, where dealt items are
    /// placed at random.
    /// </summary>
    [SerializeField] Vector2 handPositionUpCorner = new Vector2(-215, 70);
    [SerializeField] Vector2 handPositionDownCorner = new Vector2(215, -80);

    [Header("> Sounds")]
    [SerializeField] AudioController audioController;
    const string PLAYER_HIT_FX = "Player_Hit";
    const string PLAYER_DMG_FX = "Player_Dmg";

    [Header("> Player")]
    [SerializeField] PlayerScript playerScript;
    [SerializeField] int[] player_attackValue;
    [SerializeField] int[] player_defValue;
    [SerializeField] InventorySlott[] playerSlot;
    [SerializeField] GameObject itemParents;
    [SerializeField] GameObject hand;

    [Header("> Enemy")]
    public int[] enemy_attackValue;
    public int[] enemy_defValue;
    public int[] enemySlotValue = new int[3];
    public TypeOfJokes[] enemySlotType = new TypeOfJokes[3];
    public EnemyScript enemyScript;

    private void Awake()
    {
        // The grid is filled here because Unity does not serialize two-dimensional arrays; each of
        // the three prefab arrays must hold at least three entries.
        for(int i = 0; i < 3; i++)
        {
            prefabs[i,0] = soundPrefabs[i];
            prefabs[i, 1] = talkPrefabs[i];
            prefabs[i, 2] = movePrefabs[i];
        }

        // Every slot in playerSlot must be distinct, since Dictionary.Add throws on a duplicate
        // key.
        foreach (InventorySlott slot in playerSlot)
        {
            itemsSlot.Add(slot, new Dictionary<TypeOfJokes, int>
            {
                { TypeOfJokes.None, 0 },
                { TypeOfJokes.SoundCom, 0 },
                { TypeOfJokes.TalkCom, 0 },
                { TypeOfJokes.MoveCom, 0 }
            });
        }
    }
    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        turn = Turn.Attack;
        mainPage = true;
        StartCoroutine(LateStart());
        // Stays disabled until LateStart has dealt the first hand.
        readyButton.interactable = false;
    }
    IEnumerator LateStart()
    {
        // The do-while waits at least one frame, then keeps waiting until GameStatus sets startEnd
        // at the end of the start-screen fade.
        do 
        {
            yield return null;
        }
        while(gameStatus.startEnd != true);

        for (int i = 0; i < amountOfRolls; i++)
        {
            // The int Random.Range excludes its upper bound, so both rolls are 0, 1 or 2. roll
            // picks the type column and rollWhatToSpawn the variant row.
            int roll = Random.Range(0, 3);
            int rollWhatToSpawn = Random.Range(0, 3);
            GameObject item = Instantiate(prefabs[rollWhatToSpawn,roll], hand.transform.position, hand.transform.rotation, itemParents.transform);
            Vector2 itemRandomPosition = new Vector2(Random.Range(handPositionUpCorner.x, handPositionDownCorner.x), Random.Range(handPositionUpCorner.y, handPositionDownCorner.y));
            item.transform.localPosition = itemRandomPosition;
        }
        StartCoroutine(enemiesController.EnemyAppear());
        readyButton.interactable = true;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quitPanel.SetActive(true);
        }
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void CancelQuit()
    {
        quitPanel.SetActive(false);
    }
    public void Roll()
    {
        // Deals the same way as LateStart. While an enemy is on stage, enemyScript.Roll is called
        // once per dealt item, so amountOfRolls times in total.
        for (int i = 0; i < amountOfRolls; i++)
        {
            int roll = Random.Range(0, 3);
            int rollWhatToSpawn = Random.Range(0, 3);
            GameObject item = Instantiate(prefabs[rollWhatToSpawn, roll], hand.transform.position, hand.transform.rotation, itemParents.transform);
            Vector2 itemRandomPosition = new Vector2(Random.Range(handPositionUpCorner.x, handPositionDownCorner.x), Random.Range(handPositionUpCorner.y, handPositionDownCorner.y));
            item.transform.localPosition = itemRandomPosition;
            if (enemiesController.enemyOnStage != null)
            {
                enemyScript.Roll();
            }
        }
    }
    public void ReadyButton()
    {
    }
    public void Ready()
    {
        // Stays off until ShowResult finishes, so Ready cannot run again while this turn is
        // resolving.
        readyButton.interactable = false;
        ResetResults();
        enemyScript.ShowAllSlots();
        // dmg is summed over the three slots and read later by WaitForSlotsAnimations and
        // ResultText.
        dmg = 0;
        if (turn == Turn.Attack)
        {
            for (int index = 0; index < 3; index++)
            {
                // The player's value is the count stored for the slot's current type. For example,
                // slot 4 against enemy 1 gives a Normal result of 3; a weak point makes it 9, and
                // a valueMultiplier of 2 adds 18 to dmg.
                player_attackValue[index] = itemsSlot[playerSlot[index]][playerSlot[index].typeOfItem];
                enemy_defValue[index] = enemySlotValue[index];

                impacts[index] = CompareItemsImpact(playerSlot[index].typeOfItem, enemySlotType[index]);
                resultValue[index] = ItemsEffects(impacts[index], player_attackValue[index], enemy_defValue[index], playerSlot[index], enemyScript, index);
                if(resultValue[index] > 0)
                {
                    // The weak point check only runs for positive results, so a zero or cancelled
                    // slot never shows the weak-point animation.
                    if (enemyScript.WeakPoints.Contains(playerSlot[index].joke))
                    {
                        ShowWeakPoint();
                        resultValue[index] = resultValue[index] * weakPointMultiplier;
                    }
                }
                if(playerSlot[index].itemInSlot != null)
                {
                    // An empty slot adds its result unmultiplied, which is 0 unless ItemsEffects
                    // returned more.
                    dmg += resultValue[index] * playerSlot[index].itemInSlot.item.valueMultiplier;
                }
                else
                {
                    dmg += resultValue[index];
                }
                

            }
            // The turn flips before damage is applied, so ShowResult's ResultText and ChangeTurn
            // see the next turn, not the one just played.
            turn = Turn.Defense;
            specialAttack = false;
            // A special attack needs all three slots holding the same type other than None, and no
            // slot with a Zero impact.
            if (playerSlot[0].typeOfItem != TypeOfJokes.None)
            {

                if (playerSlot[0].typeOfItem == playerSlot[1].typeOfItem && playerSlot[1].typeOfItem == playerSlot[2].typeOfItem)
                {
                    specialAttack = true;
                    foreach(Impacts impact in impacts)
                    {
                        if(impact == Impacts.Zero)
                        {specialAttack = false;}
                    }
                    if (specialAttack)
                    {
                        switch (playerSlot[0].typeOfItem)
                        {
                            case TypeOfJokes.None:
                                Debug.LogError("What, it should not happen");
                                break;

                            case TypeOfJokes.SoundCom:
                                Debug.Log("Heal");
                                // The Sound special heals the player by the full dmg, and the
                                // enemy still takes that same dmg afterwards.
                                playerFun.Heal(dmg);
                                break;

                            case TypeOfJokes.TalkCom:
                                Debug.Log("DMG");
                                // For example, dmg 6 becomes 12 before it reaches the enemy.
                                dmg *= talkDMGMultiplier;
                                break;

                            case TypeOfJokes.MoveCom:
                                Debug.Log("Vision");
                                break;

                        }
                    }
                }
            }
            StartCoroutine(WaitForSlotsAnimations(enemyFun));
        }
        else
        {
            // On defense the enemy is the attacker in both calls. Weak points and item multipliers
            // do not apply, so dmg is the plain sum of results.
            for (int index = 0; index < 3; index++)
            {
                player_defValue[index] = itemsSlot[playerSlot[index]][playerSlot[index].typeOfItem];
                enemy_attackValue[index] = enemySlotValue[index];

                impacts[index] = CompareItemsImpact(enemySlotType[index], playerSlot[index].typeOfItem);
                resultValue[index] = ItemsEffects(impacts[index], enemy_attackValue[index], player_defValue[index], playerSlot[index], enemyScript, index);
                dmg += resultValue[index];
            }
            turn = Turn.Attack;
            StartCoroutine(WaitForSlotsAnimations(playerFun));
        }
    }
    void ResetResults()
    {
        // Only resultValue is cleared; impacts are overwritten slot by slot in Ready's loops.
        for (int i = 0; i < 3; i++)
        {
            resultValue[i] = 0;
        }
    }
    void ChangeTurn()
    {
        if (turn == Turn.Attack)
        {
            turnPanel.sprite = attackTurnImage;
            turnPanel.color = Color.red;
        }
        else if (turn == Turn.Defense)
        {
            turnPanel.sprite = defendTurnImage;
            turnPanel.color = Color.blue;
        }
    }
    void ResultText(Turn nextturn)
    {
        // The next turn being Attack means the player was just hit, so positive damage is shown
        // with a minus, for example dmg 4 shows "-4".
        if (nextturn.Equals(Turn.Attack))
        {
            if(dmg > 0)
            {
                DmgText.text = "-"+dmg;
            }
            else
            {
                DmgText.text = dmg.ToString();
            }
            DmgPanel.color = Color.blue;
        }
        else if (nextturn.Equals(Turn.Defense))
        {
            // The "+" heal label relies on specialAttack still holding its value from the attack
            // turn; each attack turn clears it before the three-of-a-kind check.
            if(specialAttack && playerSlot[0].typeOfItem == TypeOfJokes.SoundCom)
            {
                DmgText.text = "+" + dmg;
                DmgPanel.color = Color.green;
            }
            else
            {
                DmgText.text = dmg.ToString();
                DmgPanel.color = Color.red;
            }
        }
    }
    IEnumerator ShowResult()
    {
        // This first call labels the finished turn's outcome, because Ready has already flipped
        // turn.
        ResultText(turn);
        // While an enemy is still appearing, the wait lasts until it is done; otherwise the result
        // stays on screen for timeForViewingResults seconds.
        if(enemiesController.enemyappearing)
        {
            do
            {
                yield return null;
            }
            while(enemiesController.enemyappearing);
        }
        else
        {
            yield return new WaitForSeconds(timeForViewingResults);
        }
        if (enemiesController.enemyOnStage != null)
        {
            enemyScript.HideAllSlots();
        }
        // After dealing new items, the turn panel is updated and the label is rewritten with the
        // same turn and dmg.
        Roll();
        ChangeTurn();
        ResultText(turn);
        readyButton.interactable = true;
    }
    IEnumerator WaitForSlotsAnimations(FunScript targetOfDamage)
    {
        // The do-while waits at least one frame, then until the enemy's slot animations finish,
        // before any damage is applied.
        do
        {
            yield return null;
        }
        while(enemyScript.isAnimating);

        if(targetOfDamage == enemyFun)
        {
            // When DealDmg returns true, the enemies controller switches to the next enemy instead
            // of playing the damage animation.
            if(targetOfDamage.DealDmg(dmg))
            {
                enemiesController.ChangeEnemy();
            }
            else
            {
               enemiesController.DealDmgAnimation();
            }

            if(dmg > 0)
            {
                AudioController.instance.PlaySFX(PLAYER_HIT_FX);
                player_Animation.PlayOneTime(PLAYER_WIN);
            }
        }
        else if(targetOfDamage == playerFun)
        {
            if (playerFun.DealDmg(dmg))
            {
                // When DealDmg returns true, the lost ending starts; the hit sound and animation
                // below still play if dmg is positive.
                gameStatus.ShowLostEnding();
            }

            if (dmg > 0)
            {
                AudioController.instance.PlaySFX(PLAYER_DMG_FX);
                player_Animation.PlayOneTime(PLAYER_LOSE);
            }
        }
        // Resyncs itemsSlot with the slot counts that ItemsEffects changed. amountOfSigns must not
        // exceed playerSlot's length.
        for (int i = 0; i < amountOfSigns; i++)
        {
            UpdateValues(playerSlot[i]);
        }
        StartCoroutine(ShowResult());
    }

    void ResetText()
    {
    }

    //_ UPDATE VALUES OF SLOTS AFTER PUTTING ON THEM
    public void UpdateValues(InventorySlott slot)
    {
        if (slot.isItemPlaced)
        {
            // Only the entry for the placed item's type is overwritten; other entries keep earlier
            // values, but Ready reads only the slot's current type.
            TypeOfJokes TypeOfItemInSlot = slot.itemInSlot.item.type;
            if (itemsSlot.ContainsKey(slot) && itemsSlot[slot].ContainsKey(TypeOfItemInSlot))
            {
                itemsSlot[slot][TypeOfItemInSlot] = slot.itemInSlot.count;
            }
            else
            {
                Debug.LogError("No Joke Type in GetValuesOfSlots()1 :(");
            }
        }
        else
        {
            if (itemsSlot.ContainsKey(slot))
            {
                // The None entry is never written, so it stays at the 0 seeded in Awake.
                itemsSlot[slot][TypeOfJokes.SoundCom] = 0;
                itemsSlot[slot][TypeOfJokes.TalkCom] = 0;
                itemsSlot[slot][TypeOfJokes.MoveCom] = 0;
            }
            else
            {
                Debug.LogError("No Joke Type in GetValuesOfSlots()2 :(");
            }
        }
        // Passes the whole updated dictionary to the debugger after every call, whichever branch
        // ran.
        debugger.UpdateDictionary(itemsSlot);
    }

    public void UpdateEnemyValues(Fears[] fear,int[] value)
    {
        // value and fear must each hold at least three entries.
        for(int i = 0; i < 3; i++)
        {
            enemySlotValue[i] = value[i];
            enemySlotType[i] = FearsToJokes(fear[i]);
        }
    }
    public TypeOfJokes FearsToJokes(Fears fear)
    {
        // The cast maps by underlying value, so Fears and TypeOfJokes must declare matching
        // members in the same order; JokesToFears relies on the same order.
        return (TypeOfJokes)fear;
    }
    public Fears JokesToFears(TypeOfJokes joke)
    {
        return (Fears)joke;
    }
    public void MainPage()
    {
        // Each page method activates exactly one of the four pages and hides the rest.
        page1.SetActive(true);
        page2.SetActive(false);
        page3.SetActive(false);
        page4.SetActive(false);
    }
    public void SecondPage()
    {
        page1.SetActive(false);
        page2.SetActive(true);
        page3.SetActive(false);
        page4.SetActive(false);
    }
    public void ThirdPage()
    {
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(true);
        page4.SetActive(false);
    }
    public void ForthPage()
    {
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(false);
        page4.SetActive(true);
    }

    Impacts CompareItemsImpact(TypeOfJokes Attacker, TypeOfJokes Defender)
    {
        // An attacker of None, or two Nones, gives None. Equal types, or any type against None,
        // give Normal.
        Impacts Result = Impacts.None;

        if (Attacker == Defender)
        {
            if (Defender == TypeOfJokes.None)
            {
                Result = Impacts.None;
            }
            else
            {
                Result = Impacts.Normal;
            }
        }

        else if (Attacker == TypeOfJokes.None)
        {
            Result = Impacts.None;
        }
        else if (Defender == TypeOfJokes.None && Attacker != TypeOfJokes.None)
        {
            Result = Impacts.Normal;
        }
        else
        {
            // Different types form a cycle: Sound beats Talk, Talk beats Move, Move beats Sound,
            // each giving Critical. The reverse pairing gives Zero.
            switch (Attacker)
            {
                case TypeOfJokes.SoundCom:
                    if (Defender.Equals(TypeOfJokes.TalkCom)) { Result = Impacts.Critical; }
                    else if (Defender.Equals(TypeOfJokes.MoveCom)) { Result = Impacts.Zero; }
                    break;

                case TypeOfJokes.TalkCom:
                    if (Defender.Equals(TypeOfJokes.MoveCom)) { Result = Impacts.Critical; }
                    else if (Defender.Equals(TypeOfJokes.SoundCom)) { Result = Impacts.Zero; }
                    break;

                case TypeOfJokes.MoveCom:
                    if (Defender.Equals(TypeOfJokes.SoundCom)) { Result = Impacts.Critical; }
                    else if (Defender.Equals(TypeOfJokes.TalkCom)) { Result = Impacts.Zero; }
                    break;
            }
        }
        // The debugger receives the impact together with the current turn, which has not been
        // flipped yet during Ready's loops.
        debugger.UpdateImpact(Result, turn, Attacker, Defender);
        return Result;
    }

    int ItemsEffects(Impacts impact, int attacker, int defender, InventorySlott playerSlot, EnemyScript enemySlot, int slotIndex)
    {
        // The attacker and defender values are counts. The return value is the damage that gets
        // through: 0 for None, Zero and losing Normal cases, the difference for a winning Normal
        // case, and the full attacker value for Critical.
        int result = 0;
        if (turn == Turn.Attack)
        {
            switch (impact)
            {
                case Impacts.None:
                    Debug.Log("None");
                    break;

                case Impacts.Normal:
                    // On attack, a player value of 2 against 5 gives -3: items are removed on both
                    // sides, the player's slot is emptied and the result is clamped to 0.
                    result = attacker - defender;
                    if (result < 0)
                    {
                        if (attacker > 1)
                        {
                            itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, attacker - 1);
                        }
                        if (defender > 1)
                        {
                            enemySlot.DestroyItems(slotIndex, attacker);
                        }
                        if (attacker > 0)
                        {
                            playerSlot.DestroyItemInSlot();
                        }
                        result = 0;
                    }
                    else if (result > 0)
                    {
                        // For example, 5 against 2 gives 3. The enemy's slot gets DestroyItems
                        // with 2, the holder gets defender - 1 = 1, and the slot keeps the
                        // leftover 3.
                        if (attacker > 1)
                        {
                            itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, defender - 1);
                        }
                        if (defender > 0)
                        {
                            enemySlot.DestroyItems(slotIndex, defender);
                        }
                        playerSlot.itemInSlot.count = result;
                        playerSlot.itemInSlot.RefreshCount();
                    }
                    else
                    {
                        // On a tie, the player's slot is emptied and the enemy's slot is reduced
                        // by the same count; result stays 0.
                        if (attacker > 1)
                        {
                            itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, attacker - 1);
                        }
                        if (attacker > 0)
                        {
                            playerSlot.DestroyItemInSlot();
                        }
                        enemySlot.DestroyItems(slotIndex, attacker);
                    }
                    break;

                case Impacts.Critical:
                    // A Critical lets the full player value through and removes the enemy's whole
                    // defending count.
                    result = attacker;
                    enemySlot.DestroyItems(slotIndex, defender);
                    break;

                case Impacts.Zero:
                    // A Zero passes nothing and spends the player's whole slot.
                    result = 0;
                    itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, attacker - 1);
                    playerSlot.DestroyItemInSlot();
                    break;
                default:
                    Debug.LogError("ERROR OF ITEMS_EFFECTS");
                    break;
            }
        }
        else if (turn == Turn.Defense)
        {
            switch (impact)
            {
                case Impacts.None:
                    Debug.Log("None");
                    break;

                case Impacts.Normal:
                    // On defense, attacker is the enemy's value and defender the player's.
                    result = attacker - defender;
                    if (result < 0)
                    {
                        if (attacker > 0)
                        {
                            enemySlot.DestroyItems(slotIndex, attacker);
                        }
                        if (defender > 1)
                        {
                            itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, attacker - 1);
                        }

                        // For example, enemy 2 against player 5 gives -3: the player's slot keeps
                        // 3 and no damage gets through.
                        playerSlot.itemInSlot.count = -result;
                        playerSlot.itemInSlot.RefreshCount();
                        result = 0;
                    }
                    else if (result > 0)
                    {
                        if (attacker > 0)
                        {
                            enemySlot.DestroyItems(slotIndex, defender);
                        }
                        if (defender > 1)
                        {
                            itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, defender - 1);
                        }
                        if (defender > 0)
                        {
                            // When the enemy wins, the player's slot is zeroed and emptied, and
                            // the difference becomes damage.
                            playerSlot.itemInSlot.count = 0;
                            playerSlot.itemInSlot.RefreshCount();
                            playerSlot.DestroyItemInSlot();
                        }
                    }
                    else
                    {
                        if (defender > 1)
                        {
                            itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, attacker - 1);
                        }
                        if (defender > 0)
                        {
                            playerSlot.DestroyItemInSlot();
                        }
                        enemySlot.DestroyItems(slotIndex, attacker);
                    }
                    break;

                case Impacts.Critical:
                    // A Critical by the enemy deals its full value and spends the player's slot.
                    result = attacker;
                    itemHolder.DestroyItems(playerSlot.itemInSlot.item.type, playerSlot.itemInSlot.item.joke, defender - 1);
                    playerSlot.DestroyItemInSlot();
                    break;

                case Impacts.Zero:
                    result = 0;
                    // A Zero for the enemy removes its own items and deals no damage.
                    enemySlot.DestroyItems(slotIndex, attacker);
                    break;
                default:
                    Debug.LogError("ERROR OF ITEMS_EFFECTS");
                    break;
            }
        }
        return result;
    }
    void ShowWeakPoint()
    {
        weakPoint_Animation.PlayOneTime(WEAKPOINT_SHOW);    
    }
    void EndingScreens(string name)
    {
        // Only the exact strings "Win" and "Lost" select an ending; any other name logs an error.
        if(name == "Win")
        {
            gameStatus.ShowWinEnding();
        }
        else if(name == "Lost")
        {
            gameStatus.ShowLostEnding();
        }
        else
        {
            Debug.LogError("Error");
        }
    }
}
