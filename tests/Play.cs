/*
 * Drives the game's scenes from tests through the static EngineHost calls, then reads the results
 * back by looking up scene objects by name. Every test starts with MainMenu, which resets the
 * host, registers the scenes and seeds Unity's Random, so a seed always yields the same deal and
 * fear rolls. Fight and ToFight go on from the menu to the first attack turn, letting a caller
 * retune the first enemy's asset before its fear is rolled. Later lookups such as Enemy, Game and
 * InSlot resolve their objects again on each call, so they follow whatever is on stage at that
 * moment.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Plays the example's scenes through the stand-in's host calls, as a player would.</summary>
    static class Play
    {
        /// <summary>
        /// Reset must run before Register and the scene load so no objects or state carry over from
        /// an earlier test. That shared static host is why the assembly turns off test
        /// parallelization.
        /// </summary>
        public static void MainMenu(int seed = 1)
        {
            EngineHost.Reset();
            Scenes.Register();
            Random.InitState(seed);
            EngineHost.LoadScene("MainMenu");
            EngineHost.Frame();
        }

        /// <summary>From the main menu to the first attack turn: the day title is gone, the cards dealt and the enemy in.</summary>
        public static void Fight(int seed, System.Action<Enemy> setEnemy = null)
        {
            MainMenu(seed);
            ToFight(setEnemy);
        }

        /// <summary>
        /// setEnemy runs after Escape and one frame but before Run(7), so its edits to the asset
        /// are in place when the first fears are rolled.
        /// </summary>
        public static void ToFight(System.Action<Enemy> setEnemy = null)
        {
            Click("Start");
            EngineHost.Key(KeyCode.Escape);
            EngineHost.Frame();
            if (setEnemy != null) setEnemy(EnemyAsset(0));
            EngineHost.Run(7);
        }

        /// <summary>Every roll puts one Rumble in each slot.</summary>
        public static void Rumbles(Enemy enemy) =>
            (enemy.chanceOfNone, enemy.chanceOfRumble, enemy.chanceOfScream, enemy.chanceOfChase, enemy.maxFearsPerSlot) = (0, 100, 0, 0, 1);

        /// <summary>Rolls bring no fear.</summary>
        public static void Quiet(Enemy enemy) => enemy.chanceOfNone = 100;

        /// <summary>
        /// Gives the asset object held by the first enemy prefab's EnemyScript. Tests edit it
        /// directly, and the enemy on stage reads those edits on later rolls.
        /// </summary>
        public static Enemy EnemyAsset(int index) => Get<EnemiesController>("EnemiesController").Enemies[index].GetComponent<EnemyScript>().enemy;

        public static GameObject Find(string name) => EngineHost.Find(name);

        public static T Get<T>(string name) => Find(name).GetComponent<T>();

        public static string Text(string name) => Get<TextMeshProUGUI>(name).text;

        /// <summary>
        /// Looks the object up by name, then clicks it and runs one frame so the click's effects
        /// show before the next assert.
        /// </summary>
        public static void Click(string name, bool right = false, bool shift = false) => Click(Find(name), right, shift);

        public static void Click(GameObject target, bool right = false, bool shift = false)
        {
            EngineHost.Click(target, right, shift);
            EngineHost.Frame();
        }

        /// <summary>
        /// A null target passes null to the host drag rather than failing in Find.
        /// </summary>
        public static void Drag(GameObject card, string target)
        {
            EngineHost.Drag(card, target == null ? null : Find(target));
            EngineHost.Frame();
        }

        /// <summary>Clicks Ready and waits for the result and the next round.</summary>
        public static void Ready()
        {
            Click("Ready");
            EngineHost.Run(3);
        }

        public static List<InventoryItem> Hand() =>
            Find("Hand").GetComponentsInChildrenOf<InventoryItem>();

        /// <summary>
        /// First throws InvalidOperationException when no card of that joke is in the hand.
        /// </summary>
        public static InventoryItem InHand(Jokes joke) => Hand().First(card => card.item.joke == joke);

        /// <summary>
        /// Returns the InventoryItem of the panel's first child, or null when the panel has no
        /// children.
        /// </summary>
        public static InventoryItem InSlot(int slot) =>
            Find("PlayerPanel" + slot).transform.childCount > 0 ? Find("PlayerPanel" + slot).transform.GetChild(0).GetComponent<InventoryItem>() : null;

        /// <summary>
        /// Looks only at direct children and skips those without a T, unlike Unity's
        /// GetComponentsInChildren, which also searches deeper and includes the parent itself.
        /// </summary>
        static List<T> GetComponentsInChildrenOf<T>(this GameObject parent) =>
            Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).GetComponent<T>()).Where(c => c != null).ToList();

        /// <summary>The count of the fear in an enemy slot (1-3), 0 when it is empty.</summary>
        public static int Fear(int slot) => Enemy.slots[slot - 1].Values.Sum();

        /// <summary>
        /// Listed in slot order 1, 2, 3. For example {0, 0, 1} means only slot 3 holds fear.
        /// </summary>
        public static int[] FearCounts => new[] { 1, 2, 3 }.Select(Fear).ToArray();

        public static int[] SlotCounts => new[] { 1, 2, 3 }.Select(SlotCount).ToArray();

        /// <summary>
        /// Reads the card's count only when the panel reports an item placed, so an empty panel
        /// gives 0 instead of a null dereference.
        /// </summary>
        public static int SlotCount(int slot) => Get<InventorySlott>("PlayerPanel" + slot).isItemPlaced ? InSlot(slot).count : 0;

        public static GameplayController Game => Get<GameplayController>("GameplayController");

        public static EnemyScript Enemy => Get<EnemiesController>("EnemiesController").enemyOnStage.GetComponent<EnemyScript>();

        public static bool Playing(string sound) => Source(sound).isPlaying;

        public static float Volume(string sound) => Source(sound).volume;

        /// <summary>
        /// Array.Find returns null for an unknown sound name, so reading .source then throws
        /// NullReferenceException.
        /// </summary>
        static AudioSource Source(string sound) => System.Array.Find(AudioController.instance.sounds, s => s.name == sound).source;

        public static bool ReadyEnabled => Get<Button>("Ready").interactable;
    }

    /// <summary>An enemy slot of the enemy on stage.</summary>
    sealed class Panel
    {
        /// <summary>
        /// Captured once in the constructor, so a Panel stays bound to the enemy that was on stage
        /// when it was made.
        /// </summary>
        readonly Transform transform;

        public Panel(int slot) { transform = Play.Enemy.transform.GetChild(slot - 1); }

        public Image Image => transform.GetComponent<Image>();

        /// <summary>
        /// Takes child (int)fear - 1, so the Fears values are expected to begin at 1 and follow the
        /// order of the icon children.
        /// </summary>
        public GameObject Icon(Fears fear) => transform.GetChild((int)fear - 1).gameObject;

        public string Count(Fears fear) => Icon(fear).GetComponentInChildren<TextMeshProUGUI>().text;
    }
}
