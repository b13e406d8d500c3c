using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Klasa zawiera listy obiektów w hierarchy w których znajdują się itemy w grze. Służy do trzymania w freezeAll oraz przerzucania ich w zależności od ich typu. 
/// Zawiera takżę funkcje GetItem i SetItem
/// </summary>
public class ItemHolder : MonoBehaviour
{
    public GameObject DraggedItemHolder;
    public GameObject Hand;

    private GameplayController gameplayController;

    public List<GameObject> itemHolders;

    public List<GameObject> SoundItems;
    public List<GameObject> TalkItems;
    public List<GameObject> MoveItems;

    private GameObject selectedItem;

    

    private void Start()
    {
        gameplayController = GameObject.Find("GameplayController").GetComponent<GameplayController>();
    }

    /// <summary>
    /// Removes amount copies of the joke, each the first match in the type's list.
    /// </summary>
    public void DestroyItems(TypeOfJokes type, Jokes joke, int amount)
    {
        List<GameObject> categoryList;

        switch (type)
        {
            case TypeOfJokes.SoundCom:
                categoryList = SoundItems;
                break;

            case TypeOfJokes.TalkCom:
                categoryList = TalkItems;
                break;

            case TypeOfJokes.MoveCom:
                categoryList = MoveItems;
                break;

            default:
                Debug.LogError("Error: zły type przekazany do GetItems");
                return;
        }

        int index;

        // Each pass searches again because RemoveAt shifts later indices.
        for (int i = 0; i < amount; i++)
        {
            index = FindJoke(categoryList, joke);
            Destroy(categoryList[index]);
            categoryList.RemoveAt(index);
        }
    }


    /// <summary>
    /// Używana dla itemów w talii, gdy dane żarty zostają umieszczone w slocie. Szuka odpowiedniego żartu w danej kategorii i zwraca go.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="joke"></param>
    /// <param name="count"></param>
    /// <returns>Zwraca obiekt gry o nazwie selectedItem</returns>
    public GameObject GetItems(TypeOfJokes type, Jokes joke, int count, Transform parentAfterDrag)
    {
        selectedItem = null;

        int index;

        switch (type)
        {
            case TypeOfJokes.SoundCom:
                index = FindJoke(SoundItems, joke);

                selectedItem = SoundItems[index];
                SoundItems.RemoveAt(index);

                break;

            case TypeOfJokes.TalkCom:
                index = FindJoke(TalkItems, joke);

                selectedItem = TalkItems[index];
                TalkItems.RemoveAt(index);

                break;

            case TypeOfJokes.MoveCom:
                index = FindJoke(MoveItems, joke);

                selectedItem = MoveItems[index];
                MoveItems.RemoveAt(index);

                break;

            default:
                Debug.LogError("Error: zły type przekazany do GetItems");
                return null;
        }

        // Deck copies are inactive while stored, so this one is shown again.
        selectedItem.SetActive(true);

        InventorySlott slot = parentAfterDrag.GetComponent<InventorySlott>();
        InventoryItem selectedItemScript = selectedItem.GetComponent<InventoryItem>();

        slot.itemInSlot = selectedItemScript;
        slot.isItemPlaced = true; 

        selectedItemScript.count = count;
        selectedItemScript.SubtractCount();

        selectedItemScript.parentAfterDrag = parentAfterDrag;
        selectedItemScript.transform.SetParent(parentAfterDrag);
        selectedItemScript.image.raycastTarget = true;

        selectedItemScript.placed = true;

        gameplayController.UpdateValues(slot);

        return selectedItem;
    }

    /// <summary>
    /// Używana dla itemów w talii. Gdy przenosi się 1 item z danej kategorii do drugiej to uruchamiana jest ta funkcja. 
    /// </summary>
    /// <param name="itemScript"></param>
    public void SetItems(GameObject item, InventoryItem itemScript)
    {
        // Relies on TypeOfJokes order: SoundCom=1 maps to itemHolders[0].
        itemScript.parentAfterDrag = itemHolders[(int)(itemScript.item.type) - 1].transform;
        itemScript.transform.SetParent(itemScript.parentAfterDrag);
        

        switch (itemScript.item.type)
        {
            case TypeOfJokes.SoundCom:
                CorrectList(SoundItems, item);
                break;

            case TypeOfJokes.TalkCom:
                CorrectList(TalkItems, item);
                break;

            case TypeOfJokes.MoveCom:
                CorrectList(MoveItems, item);
                break;

            default:
                Debug.LogError("Error: zły type przekazany do SetItem");
                break;
        }

        item.SetActive(false);

    }

    /// <summary>
    /// Sprawdza czy dany item istnieje na danej liście. Jak istnieje to usuwa i dodaje na koniec. Jak nie istnieje to dodaje na koniec
    /// </summary>
    /// <param name="list">Lista danej kategorii</param>
    /// <param name="item">Item który chcemy zmienić miejsce</param>
    public void CorrectList(List<GameObject> list, GameObject item)
    {

        if (list.Contains(item))
        {
            list.Remove(item);
        }

        list.Add(item);

    }


    /// <summary>
    /// Znajduje pozycję żartu w danej liście.
    /// </summary>
    /// <param name="list">Lista danej kategorii</param>
    /// <param name="joke">Szukany żart</param>
    /// <returns>Zwraca index żartu. Jak nie znajdzie to zwraca wartość większą niż index listy (list.Count)</returns>
    private int FindJoke(List<GameObject> list, Jokes joke)
    {
        for (int i = 0; i < list.Count; i++) 
        {
            if(list[i].GetComponent<InventoryItem>().item.joke == joke)
            {
                return i;
            }
        }

        return list.Count; // Nie znaleziono żartu
    }

    
}
