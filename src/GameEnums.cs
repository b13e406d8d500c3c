using UnityEngine;

public enum Enemies
{
    Grandpa,
    Girl,
    Devil,
    Calculator,
    Stanczyk
}

public enum Fears
{
    /// <summary>
    /// None is the default value for a field of this enum.
    /// </summary>
    None,
    Rumble,
    Scream,
    Chase
}
