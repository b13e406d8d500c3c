/*
 * Drives one enemy slot's UI. The children are per-fear icons in Fears order, each with a count
 * text. The panel tracks which fear is placed and how many. EnemyScript changes that through
 * UpdateItem, DelItems and ResetItem, while ShowPanel and HidePanel swap the sprite and the placed
 * icon's visibility.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemyPanel : MonoBehaviour
{
    public bool isFearPlaced = false;
    public Fears fearPlaced = Fears.None;

    [SerializeField] private GameObject[] fears;

    GameplayController gameplayController;

    [SerializeField] private Sprite emptyPanel;
    [SerializeField] private Sprite showPanel;

    private Image image;

    TextMeshProUGUI[] fearsAmountText = new TextMeshProUGUI[3];

    public int value = 0;
    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();

        // Rebuilds the array from the children, replacing any serialized contents.
        fears = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            fears[i] = transform.GetChild(i).gameObject;
        }

        int counter = 0;
        foreach (GameObject fear in fears) {
            // The text array has three entries, so the panel needs at most three children.
            fearsAmountText[counter] = fear.GetComponentInChildren<TextMeshProUGUI>();
            counter++;
            fear.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateItem(Fears fear, int amount)
    {
        // value is cleared first. A None fear leaves value at 0 and keeps the previous fearPlaced.
        value = 0;
        if (fear != Fears.None)
        {
            isFearPlaced = true;
            fearPlaced = fear;
            value = amount;
            // A count is written only above 1, so a single item shows no number. The icon itself
            // is activated by ShowPanel.
            if (value > 1)
            {
                // Maps each non-None fear to its icon by enum value minus one.
                fearsAmountText[(int)fear - 1].text = value.ToString();
            }
        }
    }

    public void DelItems(int amount)
    {
        if (fearPlaced != Fears.None)
        {
            value = amount;
            // At zero, the icon is hidden and the placement is cleared. Otherwise the count text
            // is updated, and left blank for exactly 1.
            if (value == 0)
            {
                fears[(int)fearPlaced - 1].SetActive(false);
                fearPlaced = Fears.None;
                isFearPlaced = false;
            }
            else
            {
                fearsAmountText[(int)fearPlaced - 1].text = value > 1 ? value.ToString() : "";
            }
        }
    }

    public void ResetItem()
    {
        int counter = 0;
        isFearPlaced = false;
        fearPlaced = Fears.None;
        value = 0;
        foreach (GameObject fear in fears)
        {
            fearsAmountText[counter].text = "";
            fear.SetActive(false);
            counter++;
        }
    }

    public void HidePanel()
    {
        image.sprite = emptyPanel;
        // Hiding keeps fearPlaced and value, so ShowPanel can restore the same icon.
        if (fearPlaced != Fears.None)
        {
            fears[(int)fearPlaced - 1].SetActive(false);
        }
    }

    public void ShowPanel()
    {
        image.sprite = showPanel;
        if (fearPlaced != Fears.None)
        {
            fears[(int)fearPlaced - 1].SetActive(true);
        }
    }
}
