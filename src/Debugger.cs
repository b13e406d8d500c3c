/*
 * Feeds a debug panel with three text views: joke counts per inventory slot, the last few attack
 * impacts, and details of the latest drag. UpdateDictionary, UpdateImpact and ItemInfo rebuild
 * their text when called. Each button handler hides all views first and then enables its own, so
 * at most one view is visible at a time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Debugger : MonoBehaviour
{
    [SerializeField] private GameplayController gameplayController;
    [SerializeField] private GameObject DebugPanel;
    private bool debugActive;

    [SerializeField] private TextMeshProUGUI dictionaryText;

    [SerializeField] private TextMeshProUGUI impactText;
    private int impactCounter = 0;

    [SerializeField] private TextMeshProUGUI itemInfoText;
    private string onBegin;
    private string onDrag;
    private string onEnd;

    private void Start()
    {
        // Records whether the panel started visible.
        debugActive = DebugPanel.activeSelf;
    }

    private void Update()
    {

    }

    public void UpdateDictionary(Dictionary<InventorySlott, Dictionary<TypeOfJokes, int>> itemsSlot)
    {
        dictionaryText.text = "";

        int counter = 0;

        string section = "Player";
        foreach (KeyValuePair<InventorySlott, Dictionary<TypeOfJokes, int>> JokesType in itemsSlot)
        {
            // Entries are labelled by their position in enumeration order. The first three are
            // written as Player, and the rest as Enemy after a blank line.
            if (counter == 3)
            {
                dictionaryText.text += "\n";
                section = "Enemy";
            }
            counter++;
            dictionaryText.text += section + " " + JokesType.Key.name + ": ";
            foreach (KeyValuePair<TypeOfJokes, int> jokeType in JokesType.Value)
            {
                // Only non-zero counts are written. The double lookup reads the same value as
                // jokeType.Value.
                if (itemsSlot[JokesType.Key][jokeType.Key] > 0)
                {
                    dictionaryText.text += jokeType.Key.ToString() + " " + itemsSlot[JokesType.Key][jokeType.Key].ToString();
                }
            }
            dictionaryText.text += "\n";
        }


    }

    public void UpdateImpact(Impacts impact, Turn turn, TypeOfJokes Attacker, TypeOfJokes Defender)
    {
        // The counter cycles through 0, 1 and 2. Calls 1 to 3 append lines, and the 4th resets the
        // counter and clears the text, so at most three impacts are shown.
        if (impactCounter > 2) { impactCounter = 0; }
        if (impactCounter == 0) {impactText.text = "";}
        if (turn == Turn.Attack)
        {
            impactText.text += "Player[ " + Attacker.ToString() + " ] deals " + impact.ToString().ToUpper() + " to Enemy[ " + Defender.ToString() + " ]\n";
        }
        else
        {
            impactText.text += "Enemy[ " + Attacker.ToString() + " ] deals " + impact.ToString().ToUpper() + " to Player[ " + Defender.ToString() + " ]\n";
        }
        impactCounter++;
    }

    public void ItemInfo(GameObject item, Transform parent, Transform savedParent, bool inHand, int count, string func)
    {
        // A new drag clears all three sections. OnDrag and OnEndDrag then overwrite only their own
        // section, so the text shows the latest stage of each.
        if(func == "OnBeginDrag")
        {
            itemInfoText.text = "";
            onBegin = "";
            onDrag = "";
            onEnd = "";
            onBegin = "     ==========    " + func + "    ==========     " + "\n" + "Item: " + item + "\n" + "Parent: " + parent + "\n" + "Saved Parent: " + savedParent + "\n" + "is in Hand?: " + inHand + "\n" + "Count: " + count + "\n";
        }
        if (func == "OnDrag")
        {
            onDrag = "     ==========    " + func + "    ==========     " + "\n" + "Item: " + item + "\n" + "Parent: " + parent + "\n" + "Saved Parent: " + savedParent + "\n" + "is in Hand?: " + inHand + "\n" + "Count: " + count + "\n";
        }
        if (func == "OnEndDrag")
        {
            onEnd = "     ==========    " + func + "    ==========     " + "\n" + "Item: " + item + "\n" + "Parent: " + parent + "\n" + "Saved Parent: " + savedParent + "\n" + "is in Hand?: " + inHand + "\n" + "Count: " + count + "\n";
        }

        // The sections are shown in begin, drag, end order, whichever of them are set.
        itemInfoText.text = onBegin + onDrag + onEnd;
    }
    
    public void DicitionaryButton()
    {
        CloseAllViews();
        // CloseAllViews has just disabled this view, so the toggle always ends with it enabled and
        // the others hidden.
        dictionaryText.enabled = !dictionaryText.enabled;
    }
    public void ImpactButton()
    {
        CloseAllViews();
        impactText.enabled = !impactText.enabled;
    }

    public void ItemInfoButton()
    {
        CloseAllViews();
        // This reads impactText.enabled, which CloseAllViews has just set to false, so the item
        // view ends up enabled.
        itemInfoText.enabled = !impactText.enabled;
    }

    public void CloseAllViews()
    {
        dictionaryText.enabled = false;
        impactText.enabled = false;
        itemInfoText.enabled = false;
    }

}
