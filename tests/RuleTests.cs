/*
 * Plays seeded fights with a retuned enemy asset, places chosen cards in the player panels and
 * checks the impact lines, damage text, card counts and fear counts that Ready produces. Each seed
 * fixes the hand that is dealt, so a joke named in InHand is known to be there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The fight's rules that the jobs rest on, as Ready resolves them.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Runs 1.2 after Ready, which is less than the 3 that Play.Ready waits, so the asserts see
        /// the resolved round before the next one starts.
        /// </summary>
        static void Resolve()
        {
            Play.Click("Ready");
            EngineHost.Run(1.2f);
        }

        [Fact]
        public void AttackBranchesWeakPointsAndMultipliersLeaveTheRightCounts()
        {
            // The Rumbles setup places one Rumble per slot in the first roll. Setting chanceOfNone
            // to 100 afterwards keeps later rolls empty, so only the rumbles placed so far count.
            Play.Fight(2, Play.Rumbles);
            Play.EnemyAsset(0).chanceOfNone = 100;
            Play.Game.soundPrefabs[0].GetComponent<InventoryItem>().item.valueMultiplier = 2;
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            // Two Farts dragged onto panel 1 stack there. After the resolve that slot holds 1,
            // while panel 3, left empty, resolves as None.
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.Dance).gameObject, "PlayerPanel2");
            Resolve();
            Assert.Equal("Player[ SoundCom ] deals NORMAL to Enemy[ SoundCom ]\nPlayer[ MoveCom ] deals CRITICAL to Enemy[ SoundCom ]\n"
                + "Player[ None ] deals NONE to Enemy[ SoundCom ]\n", Play.Text("ImpactText"));
            Assert.Equal("7", Play.Text("DmgText"));
            Assert.Equal(new[] { 1, 1, 0 }, Play.SlotCounts);
            Assert.Equal(new[] { 0, 0, 1 }, Play.FearCounts);

            // Running 2 on top of Resolve's 1.2 gives 3.2 in total, past the 3 that Play.Ready
            // waits for the next round.
            EngineHost.Run(2);
            Resolve();
            Assert.Equal("-1", Play.Text("DmgText"));
            Assert.Equal(new[] { 1, 1, 0 }, Play.SlotCounts);

            // A fresh fight with seed 1 and the default enemy. The first asserts run between the
            // Ready click and the run, while the slot still shows a Scream count of 2.
            Play.Fight(1);
            Play.Drag(Play.InHand(Jokes.Joke).gameObject, "PlayerPanel1");
            Play.Click("Ready");
            Panel panel = new Panel(1);
            Assert.Equal("2", panel.Count(Fears.Scream));
            EngineHost.Run(1.2f);
            Assert.Equal(1, Play.Fear(1));
            Assert.True(panel.Icon(Fears.Scream).activeSelf);
            // Once the Scream count drops to 1, the icon stays active but shows no number. The
            // Joke card in slot 1 is used up.
            Assert.Equal("", panel.Count(Fears.Scream));
            Assert.Equal(0, Play.SlotCount(1));
        }

        [Fact]
        public void DefenceBranchesLeaveTheRightCounts()
        {
            Play.Fight(18, Play.Rumbles);
            Play.EnemyAsset(0).chanceOfNone = 100;
            // The first Ready is clicked with no cards placed, which only moves the fight on to
            // the defence round these cards answer.
            Play.Ready();
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.SoundFx).gameObject, "PlayerPanel2");
            Play.Drag(Play.InHand(Jokes.Mom).gameObject, "PlayerPanel3");
            Resolve();
            Assert.Equal("Enemy[ SoundCom ] deals NORMAL to Player[ SoundCom ]\nEnemy[ SoundCom ] deals NORMAL to Player[ SoundCom ]\n"
                + "Enemy[ SoundCom ] deals CRITICAL to Player[ TalkCom ]\n", Play.Text("ImpactText"));
            Assert.Equal("-1", Play.Text("DmgText"));
            Assert.Equal(new[] { 1, 0, 0 }, Play.SlotCounts);
            Assert.Equal(new[] { 0, 0, 1 }, Play.FearCounts);
        }

        [Fact]
        public void ThreeOfAKindHealsOrDoublesUnlessASlotCameOutZero()
        {
            Play.Fight(18, Play.Quiet);
            // Fun is lowered by 3 first so that a heal shows in PlayerFunText.
            Play.Game.playerFun.DealDmg(3);
            // Each drag takes a card out of the hand, so Hand()[0] is the next card each time, and
            // seed 18's first three cards fill the three slots.
            foreach (int slot in new[] { 1, 2, 3 }) Play.Drag(Play.Hand()[0].gameObject, "PlayerPanel" + slot);
            Resolve();
            Assert.Equal("+7", Play.Text("DmgText"));
            Assert.Equal(Color.green, Play.Get<Image>("DmgPanel").color);
            EngineHost.Run(5);
            Assert.Equal("50", Play.Text("PlayerFunText"));
            Assert.Equal("3", Play.Text("EnemyFunText"));

            Play.Fight(36, Play.Quiet);
            foreach (int slot in new[] { 1, 2, 3 }) Play.Drag(Play.Hand()[0].gameObject, "PlayerPanel" + slot);
            Resolve();
            Assert.Equal("6", Play.Text("DmgText"));

            // With seed 5, Puns comes out ZERO against SoundCom, so neither the heal nor the
            // doubling applies.
            Play.Fight(5);
            Play.Drag(Play.InHand(Jokes.Puns).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.Mom).gameObject, "PlayerPanel2");
            Play.Drag(Play.InHand(Jokes.Mom).gameObject, "PlayerPanel3");
            Resolve();
            Assert.Contains("Player[ TalkCom ] deals ZERO to Enemy[ SoundCom ]", Play.Text("ImpactText"));
            Assert.Equal("4", Play.Text("DmgText"));
        }

        [Fact]
        public void EachBandRollsItsFearWhichStacksOnlyOnTheSameFear()
        {
            Play.Fight(2, enemy => (enemy.chanceOfNone, enemy.chanceOfRumble, enemy.chanceOfScream, enemy.chanceOfChase, enemy.maxFearsPerSlot) = (0, 0, 100, 0, 1));
            Assert.Equal(new[] { 1, 1, 1 }, Play.FearCounts);
            Assert.All(Play.Enemy.slots.Values, slot => Assert.Equal(1, slot[Fears.Scream]));

            (Play.EnemyAsset(0).chanceOfScream, Play.EnemyAsset(0).chanceOfChase) = (0, 100);
            Play.Ready();
            Assert.Equal(new[] { 1, 1, 1 }, Play.FearCounts);
            Assert.All(Play.Enemy.slots.Values, slot => Assert.Equal(1, slot[Fears.Scream]));

            (Play.EnemyAsset(0).chanceOfScream, Play.EnemyAsset(0).chanceOfChase) = (100, 0);
            Play.Ready();
            // Rolling Scream again stacks on the Screams already there, bringing each slot to 4.
            Assert.Equal(new[] { 4, 4, 4 }, Play.FearCounts);
            // The count is read right after the click, before any run, while slot 2 still shows 4.
            Play.Click("Ready");
            Assert.Equal("4", new Panel(2).Count(Fears.Scream));
        }
    }
}
