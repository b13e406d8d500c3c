/*
 * A draggable joke card with a stack count, moving between the hand, inventory slots and
 * ItemHolder storage. OnBeginDrag detaches the card from its origin, OnDrag moves it with the
 * pointer, and either InventorySlott.OnDrop places it or OnEndDrag sends it back. parentAfterDrag
 * and savedParentAfterDrag carry the origin and the destination between these handlers, so they
 * only work in that call order. Extra copies in a stack sit in ItemHolder: GetItems pulls one back
 * out and SetItems stores one. Each slot change is followed by gameplayController.UpdateValues.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ItemHolder.SetItems uses (int)type - 1 as an index into itemHolders, so SoundCom maps to holder
/// 0 and None has no holder.
/// </summary>
public enum TypeOfJokes
{
    None,
    SoundCom,
    TalkCom,
    MoveCom

}

public class InventoryItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler,  IPointerClickHandler
{
    [Header("UI")]
    public Image image;
    public TextMeshProUGUI countText;
    public ItemHolder itemHolderScript;
    private GameplayController gameplayController;
    [SerializeField] private HandScript handScript;


    public Item item;
    /// <summary>
    /// How many identical jokes this visible card stands for; extra copies are kept inactive in
    /// ItemHolder.
    /// </summary>
    public int count = 1;
    public Transform savedParentAfterDrag;
    /// <summary>
    /// Set once the card has been dropped; OnBeginDrag only splits or clears a slot when this is
    /// true.
    /// </summary>
    public bool placed = false;

    /// <summary>
    /// False while the card sits in a slot (ConstraintsOn), true in the hand (ConstraintsOff);
    /// right-clicks only act when false.
    /// </summary>
    public bool isOnHand = true;
    public int forceAmount = 500;
    public Rigidbody2D rb2D;
    public int maxSpeed = 500;


    /// <summary>
    /// The parent the card returns to; holds draggedItems during a drag until a slot's OnDrop
    /// replaces it.
    /// </summary>
    public Transform parentAfterDrag;
    /// <summary>
    /// Each axis of the spawn impulse is drawn from -200 to 200.
    /// </summary>
    Vector2 spawningForce = new Vector2(200f, 200f);
    Vector2 savedPosition;
    Transform draggedItems;

    private void Start()
    {
        InitializeItem(item);
        rb2D = GetComponent<Rigidbody2D>();
        itemHolderScript = GameObject.Find("ItemHolders").GetComponent<ItemHolder>();
        gameplayController = GameObject.Find("GameplayController").GetComponent<GameplayController>();

        // Registers the card with the hand under its joke category as soon as it spawns.
        gameplayController.handScript.AddItem(this.gameObject, item.type);
        draggedItems = gameplayController.draggedItems;

        parentAfterDrag = transform.parent;

        Vector2 Force = new Vector2(Random.Range(-spawningForce.x, spawningForce.x), Random.Range(-spawningForce.y, spawningForce.y));

        rb2D.bodyType = RigidbodyType2D.Static;

        rb2D.AddForce(Force, ForceMode2D.Impulse);
    }

    private void FixedUpdate()
    {
        // Clamps speed while keeping direction, e.g. velocity (600, 800) has magnitude 1000 and
        // becomes (300, 400).
        if (rb2D.velocity.magnitude > maxSpeed)
        {
            rb2D.velocity = rb2D.velocity.normalized * maxSpeed;
        }
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        gameplayController.debugger.ItemInfo(this.gameObject, parentAfterDrag, savedParentAfterDrag, isOnHand, count, "OnBeginDrag");
        savedPosition = transform.position;
        savedParentAfterDrag = parentAfterDrag;
        // Stops the dragged image from catching raycasts, so the slot under the pointer can
        // receive OnDrop.
        image.raycastTarget = false;
        rb2D.bodyType = RigidbodyType2D.Dynamic;

        // Dragging from the hand removes the card from HandScript's tracking.
        if (parentAfterDrag == itemHolderScript.Hand.transform)
        {
            itemHolderScript.Hand.GetComponent<HandScript>().TakeItem(this.gameObject);
            parentAfterDrag = draggedItems;
        } else if (count > 1 && placed)
        {
            // Splitting a stack: GetItems puts a stored copy into the slot with count - 1, so for
            // count 3 the slot shows 2 and this card carries 1.
            itemHolderScript.GetItems(item.type, item.joke, count, parentAfterDrag);
            parentAfterDrag = draggedItems;
            count = 1;
            RefreshCount();
        } else if(count == 1 && placed)
        {

            // A lone card leaves its slot empty, so the slot's type and joke are reset before
            // UpdateValues.
            InventorySlott slot = parentAfterDrag.GetComponent<InventorySlott>();
            slot.isItemPlaced = false;

            //Resetowanie
            slot.typeOfItem = TypeOfJokes.None;
            slot.joke = Jokes.None;

            gameplayController.UpdateValues(slot);
            parentAfterDrag = draggedItems;
        }

       
        // Moves the card under the drag layer during the drag.
        transform.SetParent(itemHolderScript.DraggedItemHolder.transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 lastFramePosition = transform.position;
        transform.position = Input.mousePosition;
        // Gives the body a velocity from the pointer movement, e.g. a 10-unit move with
        // forceAmount 500 and deltaTime 0.02 gives a speed of 100.
        rb2D.velocity = (transform.position - lastFramePosition) * forceAmount * Time.deltaTime;


        gameplayController.debugger.ItemInfo(this.gameObject, parentAfterDrag, savedParentAfterDrag, isOnHand, count, "OnDrag");
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
        image.raycastTarget = true;
        placed = true;

        // InventorySlott.OnDrop clears savedParentAfterDrag, so a non-null value means no slot
        // accepted the drop and the card goes back to where the drag began.
        if (savedParentAfterDrag != null)
        {
            if (savedParentAfterDrag == itemHolderScript.Hand.transform)
            {
                rb2D.bodyType = RigidbodyType2D.Static;
                if(!isOnHand)
                {
                    // Restores the position saved in OnBeginDrag when the card is not marked as on
                    // the hand.
                    transform.position = savedPosition;
                }
                transform.SetParent(savedParentAfterDrag);
                parentAfterDrag = savedParentAfterDrag;
                gameplayController.handScript.AddItem(this.gameObject, item.type);
            }

            else if (savedParentAfterDrag.name.Contains("Panel"))
            {
                // The drag began in a slot panel.
                if (isOnHand) rb2D.bodyType = RigidbodyType2D.Static;
                
                if (parentAfterDrag == draggedItems)
                {
                    // A child here is the copy GetItems placed when the stack was split, so this
                    // card merges back into its count and is stored in ItemHolder.
                    if (savedParentAfterDrag.childCount > 0)
                    {
                        savedParentAfterDrag.GetChild(0).GetComponent<InventoryItem>().AddCount();
                        itemHolderScript.SetItems(this.gameObject, this);
                    }
                    else
                    {
                        transform.SetParent(savedParentAfterDrag);
                    }

                    parentAfterDrag = savedParentAfterDrag;


                    InventorySlott slot = savedParentAfterDrag.GetComponent<InventorySlott>();
                    slot.isItemPlaced = true;
                    slot.typeOfItem = item.type;
                    slot.joke = item.joke;
                    gameplayController.UpdateValues(slot);

                }

                parentAfterDrag = savedParentAfterDrag;

            }
        }
        else
        {
            // Accepted drop: parentAfterDrag is whatever OnDrop or SetItems left, either the slot
            // or an ItemHolder category holder.
            transform.SetParent(parentAfterDrag);
        }

        // Clears the drag state so the next OnBeginDrag starts fresh.
        savedParentAfterDrag = null;
        savedPosition = Vector2.zero;

        gameplayController.debugger.ItemInfo(this.gameObject, parentAfterDrag, savedParentAfterDrag, isOnHand, count, "OnEndDrag");
    }


    public void InitializeItem(Item newItem)
    {
        item = newItem;
        image.sprite = newItem.image;

    }

    public void RefreshCount()
    {
        countText.text = count.ToString();
        // The number is shown only for stacks, e.g. 1 is hidden and 2 shows "2".
        bool textActive = count > 1;
        countText.gameObject.SetActive(textActive);
    }

    public void AddCount()
    {
        count++;
        RefreshCount();
    }

    public void SubtractCount()
    {
        count--;
        RefreshCount();
    }

    public void ConstraintsOn()
    {
        isOnHand = false;
        // Marks the card as off the hand and locks its body in place.
        rb2D.constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
    }

    public void ConstraintsOff()
    {
        isOnHand = true;
        rb2D.constraints = RigidbodyConstraints2D.None;
        // The second assignment wins, leaving only rotation frozen.
        rb2D.constraints = RigidbodyConstraints2D.FreezeRotation;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isOnHand) 
        { 
            // Right-click pulls a matching joke from the hand; with LeftShift held it sends one
            // back instead.
            if (eventData.button == PointerEventData.InputButton.Right && !Input.GetKey(KeyCode.LeftShift))
            {
                Debug.Log("PPM");
                GetItemFromBook();

            }
            else if (eventData.button == PointerEventData.InputButton.Right && Input.GetKey(KeyCode.LeftShift))
            {
                Debug.Log("PPM + LShift");
                GetItemToBook();

            }
        }
        
    }

    private void GetItemFromBook()
    {
        // Asks the hand for a card with the same joke; if one is found, it is stored in ItemHolder
        // and this stack grows by one.
        GameObject sameItem = gameplayController.handScript.AutoTakeFromBook(item.joke);

        if (sameItem != null)
        {
            InventoryItem sameItemScript = sameItem.GetComponent<InventoryItem>();
            itemHolderScript.SetItems(sameItem, sameItemScript);

            AddCount();

            // parentAfterDrag is the slot this card sits in.
            InventorySlott slot = parentAfterDrag.GetComponent<InventorySlott>();
            gameplayController.UpdateValues(slot);
        }
    }

    private void GetItemToBook()
    {
        // For a stack, a stored copy takes over the slot with count - 1 and this card goes to the
        // hand as a single, e.g. 4 leaves 3 in the slot.
        if (count > 1)
        {
            itemHolderScript.GetItems(item.type, item.joke, count, parentAfterDrag);

            InventorySlott slot = parentAfterDrag.GetComponent<InventorySlott>();
            gameplayController.UpdateValues(slot);

            rb2D.bodyType = RigidbodyType2D.Static;

            placed = true;
            savedParentAfterDrag = null;

            parentAfterDrag = gameplayController.handScript.transform;
            transform.SetParent(parentAfterDrag);

            gameplayController.handScript.AddItem(this.gameObject, item.type);

            transform.position = gameplayController.handScript.transform.position;

            count = 1;
            isOnHand = true;

            RefreshCount();
        }
        else
        {
            // A single card empties the slot and moves to the hand itself.
            InventorySlott slot = parentAfterDrag.GetComponent<InventorySlott>();
            slot.isItemPlaced = false;

            //Resetowanie
            slot.typeOfItem = TypeOfJokes.None;
            slot.joke = Jokes.None;

            gameplayController.UpdateValues(slot);

            transform.SetParent(gameplayController.handScript.transform);
            transform.position = gameplayController.handScript.transform.position;
            rb2D.bodyType = RigidbodyType2D.Static;

            parentAfterDrag = gameplayController.handScript.transform;
            gameplayController.handScript.AddItem(this.gameObject, item.type);
            isOnHand = true;
        }
    }
}
