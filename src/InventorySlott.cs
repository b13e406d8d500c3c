/*
 * A drop target holding at most one visible joke card, plus the type and joke used to accept more
 * of the same. An empty slot adopts whatever is dropped on it. An occupied slot only accepts the
 * same type and joke, stacking the new card by storing it in ItemHolder and raising the visible
 * card's count. It calls gameplayController.UpdateValues after every change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum TypeOfSlot
{
    Player_attack,
    Player_defense,
    Enemy_attack,
    Enemy_defense
}

public class InventorySlott : MonoBehaviour, IDropHandler, IPointerClickHandler
{
    public ItemHolder itemHolderScript;
    private GameplayController gameplayController;
    public InventoryItem itemInSlot;
    public bool isItemPlaced;
    


    public TypeOfJokes typeOfItem;
    public Jokes joke;
    public TypeOfSlot typeOfSlot;

    private void Start()
    {
        itemHolderScript = GameObject.Find("ItemHolders").GetComponent<ItemHolder>();
        gameplayController = GameObject.Find("GameplayController").GetComponent<GameplayController>();
    }


    public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerDrag.tag == "Item")
        {
            
            InventoryItem draggedItem = eventData.pointerDrag.GetComponent<InventoryItem>();

            // A drop with a different type or joke is ignored, which leaves savedParentAfterDrag
            // set so OnEndDrag returns the card.
            if (isItemPlaced) // Gdy jest już item w slocie -> jak można dodać żarty
            {
                if (typeOfItem != draggedItem.item.type || joke != draggedItem.item.joke) return;

                draggedItem.placed = true;
                draggedItem.parentAfterDrag = transform;

                itemHolderScript.SetItems(draggedItem.gameObject, draggedItem);

                // The visible card is taken to be the slot's first child.
                InventoryItem itemInChild = transform.GetChild(0).GetComponent<InventoryItem>();
                itemInChild.AddCount();

                itemInSlot = itemInChild;

            }
            else    // Gdy nie ma itema w slocie
            {
                // An empty slot takes the dropped card's type and joke as its own.
                typeOfItem = draggedItem.item.type;
                joke = draggedItem.item.joke;

                isItemPlaced = true;

                draggedItem.parentAfterDrag = transform;
                draggedItem.placed = true;

                itemInSlot = draggedItem;
                

            }

            gameplayController.UpdateValues(this);
            // Clearing this tells InventoryItem.OnEndDrag that the drop was handled.
            draggedItem.savedParentAfterDrag = null;
            gameplayController.debugger.ItemInfo(this.gameObject, draggedItem.parentAfterDrag, draggedItem.savedParentAfterDrag, draggedItem.isOnHand,
                                                draggedItem.count, "OnEndDrag");
        }
    }

    public void DestroyItemInSlot()
    {
        isItemPlaced = false;
        Destroy(itemInSlot.gameObject);
        itemInSlot = null;
        // UpdateValues runs with isItemPlaced already false but typeOfItem and joke still set;
        // those are reset afterwards.
        gameplayController.UpdateValues(this);

        typeOfItem = TypeOfJokes.None;
        joke = Jokes.None;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("Clicked");
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            Debug.Log("PPM");
            
        }
    }
}
