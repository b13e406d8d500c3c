/*
 * Enumerations shared across the game for enemies, fears, turns, jokes and impacts. Fears, Jokes
 * and Impacts start with None.
 */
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
    None,
    Rumble,
    Scream,
    Chase
}

public enum Turn
{
    Attack,
    Defense
}

public enum Jokes
{
    None,
    Fart,
    Laugh,
    SoundFx,
    Mom,
    Joke,
    Puns,
    PantsDown,
    Dance,
    Impersonification,
}

public enum Impacts : int
{
    None,
    Normal,
    Critical,
    Zero
}
