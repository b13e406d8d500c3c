/*
 * Tracks the items dropped onto the hand area and keeps a per-type count shown in
 * itemCountersText. A drop makes the item a dynamic physics body parented to the hand, adds it to
 * items and raises its type's counter; TakeItem and AutoTakeFromBook reverse that. Trigger enter
 * and exit toggle constraints on colliders in the item layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
public class HandScript : MonoBehaviour, IDropHandler
{
    public ItemHolder itemHolderScript;
    public List<GameObject> items;
    public Dictionary<TypeOfJokes, int> itemCounters = new Dictionary<TypeOfJokes, int>();
    public LayerMask ItemMask;
    public int ItemsMaskInt;
    public List<TextMeshProUGUI> itemCountersText;
    void Start()
    {
        itemHolderScript = GameObject.Find("ItemHolders").GetComponent<ItemHolder>();
        // Turns a single-layer mask into its layer index, for example mask value 256 gives 8, so
        // it can be compared with gameObject.layer.
        ItemsMaskInt = (int)Mathf.Log(ItemMask.value, 2);
        itemCounters.Add(TypeOfJokes.SoundCom, 0);
        itemCounters.Add(TypeOfJokes.TalkCom, 0);
        itemCounters.Add(TypeOfJokes.MoveCom, 0);
    }
    public void OnDrop(PointerEventData eventData)
    {
        InventoryItem draggedItem = eventData.pointerDrag.GetComponent<InventoryItem>();
        draggedItem.rb2D.bodyType = RigidbodyType2D.Dynamic;
        draggedItem.parentAfterDrag = transform;
        draggedItem.placed = true;
        draggedItem.savedParentAfterDrag = null;
        AddItem(eventData.pointerDrag, draggedItem.item.type);
    }

    public void TakeItem(GameObject item)
    {
        TypeOfJokes type = item.GetComponent<InventoryItem>().item.type;
        itemCounters[type]--;
        UpdateAmountOfItems();
        items.Remove(item);
    }

    public void AddItem(GameObject item, TypeOfJokes type)
    {
        items.Add(item);
        itemCounters[type]++;
        UpdateAmountOfItems();
    }

    void UpdateAmountOfItems()
    {
        int i = 0;
        // Labels are matched to counters by position in the dictionary's enumeration, so
        // itemCountersText needs at least three labels in that order.
        foreach (KeyValuePair<TypeOfJokes, int> pair in itemCounters)
        {
            itemCountersText[i].text = pair.Value.ToString();
            i++;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == ItemsMaskInt)
        {
            collision.GetComponent<InventoryItem>().ConstraintsOff();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == ItemsMaskInt)
        {
            collision.GetComponent<InventoryItem>().ConstraintsOn();
        }
    }
    public GameObject AutoTakeFromBook(Jokes joke)
    {
        // Returns right after the first match because TakeItem removes the item from the list
        // being enumerated.
        foreach(GameObject item in items)
        {
            if(item.GetComponent<InventoryItem>().item.joke == joke)
            {
                TakeItem(item);
                return item;
            }
        }
        return null;
    }

}
