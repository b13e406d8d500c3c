/*
 * Exposes inspector-assigned references to a panel object and item holders. It has no behaviour.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public GameObject Panels;
    public GameObject[] itemHolders;
}
