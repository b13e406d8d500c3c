/*
 * Asset for one enemy type: its fun pool, a cap on fears per slot, percentage roll chances that
 * EnemyScript draws from, and the name of its music theme.
 */
using JetBrains.Annotations;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable object/Enemy")]
public class Enemy : ScriptableObject
{
    public Enemies TypeOfEnemy;
    public Jokes[] WeakPoints = new Jokes[3];
    public float maxFun;
    public int maxFearsPerSlot;

    [Header("Chances")]
    public float chanceOfNone;
    public float chanceOfRumble;
    public float chanceOfScream;
    public float chanceOfChase;

    public string musicTheme;
}
