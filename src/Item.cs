/*
 * Asset for an item: joke type, joke and fear for gameplay, a value multiplier, a sprite and
 * range, and a stackable flag for the UI.
 */
using JetBrains.Annotations;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable object/Item")]
public class Item : ScriptableObject
{
    [Header("Only Gameplay")]
    public TypeOfJokes type;
    public Jokes joke;
    public Fears fear;

    public int valueMultiplier;

    [Header("Both")]
    public Sprite image;
    public Vector2Int range = new Vector2Int(5, 4);

    [Header("Only UI")]
    public bool stackable = true;
}
