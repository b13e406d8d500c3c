/*
 * Drives the game end to end through the Play and EngineHost helpers, with one xUnit test per job.
 * Each test starts from a menu or fight scene that Play builds, then acts as a player would with
 * clicks, drags, keys and slider moves. It advances simulated time with EngineHost.Run or Frame
 * and then asserts on what the game shows and plays. That state is read back by object name:
 * texts, animator states, sounds and their volumes, slot and fear counts, and whether an object
 * can be found. Run durations are chosen in pairs around a game timing, so one assertion checks
 * that something has not happened yet and the next that it happened shortly after.
 */
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>One test a job of the game, from what starts it to what must come of it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Reads layer 0 of the named object's Animator, so a test can tell which animation the
        /// game switched to without knowing how it did so.
        /// </summary>
        static bool Shows(string state, string name) => Play.Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName(state);

        [Fact]
        public void MainMenuPlaysTheEntryThemeThenFadesToHipHop()
        {
            // The three phases sit at 0 s, 3.5 s and 5.5 s. Midway the entry theme is between 0.4
            // and 0.6 volume and the hip-hop theme is still silent; by the end the entry theme has
            // stopped and hip-hop plays at full volume, checked to 3 decimals.
            Play.MainMenu();
            Assert.True(Play.Playing("Theme_Entry"));

            EngineHost.Run(3.5f);
            Assert.InRange(Play.Volume("Theme_Entry"), 0.4f, 0.6f);
            Assert.False(Play.Playing("Theme_HipHop"));

            EngineHost.Run(2);
            Assert.False(Play.Playing("Theme_Entry"));
            Assert.True(Play.Playing("Theme_HipHop"));
            Assert.Equal(1f, Play.Volume("Theme_HipHop"), 3);
        }

        [Fact]
        public void StartLoadsTheIntroAndExitQuits()
        {
            Play.MainMenu();
            Play.Click("Start");
            Assert.NotNull(Play.Find("Intro"));
            Assert.Null(Play.Find("MainMenu"));
            // The entry theme must keep playing after the menu is replaced by the intro. The exit
            // check below needs a fresh menu, because the first one is gone.
            Assert.True(Play.Playing("Theme_Entry"));

            Play.MainMenu();
            Play.Click("Exit");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void SlidersSetTheMusicAndTheEffectsVolume()
        {
            Play.MainMenu(2);
            EngineHost.Slide(Play.Get<Slider>("MusicSlider"), 0.4f);
            // Assert.Equal without a tolerance, so the slider value must reach the music volume
            // unchanged.
            Assert.Equal(0.4f, Play.Volume("Theme_Entry"));

            EngineHost.Slide(Play.Get<Slider>("SFXSlider"), 0.3f);
            // The effects volume is set on the menu but checked in the fight, so the setting must
            // outlast the scene change; one card and Ready are enough to make the hit sound play
            // within 0.1 s.
            Play.ToFight(Play.Quiet);
            Play.Drag(Play.Hand()[0].gameObject, "PlayerPanel1");
            Play.Click("Ready");
            EngineHost.Run(0.1f);
            Assert.True(Play.Playing("Player_Hit"));
            Assert.Equal(0.3f, Play.Volume("Player_Hit"));
        }

        [Fact]
        public void TheIntroLoadsTheGameAtItsEndOrOnEscape()
        {
            Play.MainMenu();
            Play.Click("Start");
            // 9.8 s and then 0.3 s more bracket the end of the intro: the gameplay scene must be
            // absent at 9.8 s and present by 10.1 s.
            EngineHost.Run(9.8f);
            Assert.Null(Play.Find("GameplayController"));
            EngineHost.Run(0.3f);
            Assert.NotNull(Play.Find("GameplayController"));

            Play.MainMenu();
            Play.Click("Start");
            // No Run call follows Escape, so skipping the intro must load the game at once, not at
            // the intro's end.
            EngineHost.Key(KeyCode.Escape);
            Assert.NotNull(Play.Find("GameplayController"));
        }

        [Fact]
        public void TheDayTitleShowsHoldsAndFadesBeforeTheFight()
        {
            Play.MainMenu();
            Play.Click("Start");
            EngineHost.Key(KeyCode.Escape);
            // One frame after the game loads, the day title must already show "Day: 1" at full
            // opacity.
            EngineHost.Frame();
            GameStatus status = Play.Get<GameStatus>("GameStatus");
            Assert.Equal("Day: 1", Play.Text("StartScreenText"));
            Assert.Equal(1f, Play.Get<CanvasGroup>("GameStatus").alpha);

            // At 3.5 s the title is partly faded, and the fight has not begun: startEnd is false
            // and Ready is off. By 5 s startEnd is true and the title object is gone.
            EngineHost.Run(3.5f);
            Assert.InRange(Play.Get<CanvasGroup>("GameStatus").alpha, 0.1f, 0.9f);
            Assert.False(status.startEnd);
            Assert.False(Play.ReadyEnabled);

            EngineHost.Run(1.5f);
            Assert.True(status.startEnd);
            Assert.Null(Play.Find("GameStatus"));
        }

        [Fact]
        public void TheFightDealsThreeCardsAndBringsTheFirstEnemy()
        {
            Play.MainMenu(2);
            Play.Click("Start");
            EngineHost.Key(KeyCode.Escape);
            EngineHost.Run(5);

            // The counters agree with this hand. The two Fart cards count as sound and the Dance
            // card as move, the same kinds the slot test below finds.
            Assert.Equal(new[] { Jokes.Dance, Jokes.Fart, Jokes.Fart }, Play.Hand().Select(card => card.item.joke));
            Assert.Equal(new[] { "2", "0", "1" }, new[] { "SoundCounter", "TalkCounter", "MoveCounter" }.Select(Play.Text));
            Assert.True(Shows("Enemy_Appear", "Grandpa(Clone)"));
            Assert.True(Play.ReadyEnabled);

            // Two seconds later the first enemy's theme plays, its first fear shows a count of 1,
            // and the enemy panel still hides its choice: hidden sprite, scream icon off.
            EngineHost.Run(2);
            Assert.True(Play.Playing("Grandpa_Theme"));
            Assert.Equal(1, Play.Fear(1));
            Panel panel = new Panel(1);
            Assert.Equal("EnemySlotHidden", panel.Image.sprite.name);
            Assert.False(panel.Icon(Fears.Scream).activeSelf);
        }

        [Fact]
        public void CardsGoIntoSlotsStackAndComeBack()
        {
            Play.Fight(2);
            InventoryItem[] cards = Play.Hand().ToArray();
            // A Fart card turns the empty slot into a sound slot, so the sound counter drops from
            // 2 to 1 and the debug dictionary lists the slot with count 1.
            Play.Drag(cards[1].gameObject, "PlayerPanel1");
            InventorySlott slot = Play.Get<InventorySlott>("PlayerPanel1");
            Assert.Equal((TypeOfJokes.SoundCom, Jokes.Fart), (slot.typeOfItem, slot.joke));
            Assert.Equal("1", Play.Text("SoundCounter"));
            Assert.Contains("PlayerPanel1: SoundCom 1", Play.Text("DictionaryText"));

            // A second card of the same kind stacks: the slot count becomes 2 and the top card's
            // own counter text reads "2".
            Play.Drag(cards[2].gameObject, "PlayerPanel1");
            Assert.Equal(2, Play.SlotCount(1));
            Assert.Equal("2", Play.InSlot(1).countText.text);
            Assert.Contains("PlayerPanel1: SoundCom 2", Play.Text("DictionaryText"));

            // The Dance card is a move card and is refused by a sound slot. It goes back to the
            // hand, and neither the move counter nor the stack size changes.
            Play.Drag(cards[0].gameObject, "PlayerPanel1");
            Assert.Contains(cards[0], Play.Hand());
            Assert.Equal("1", Play.Text("MoveCounter"));
            Assert.Equal(2, Play.SlotCount(1));

            InventoryItem top = Play.InSlot(1);
            // Dragging the top card back to the hand undoes one stacking step: slot count 1, sound
            // counter 1, dictionary count 1.
            Play.Drag(top.gameObject, "Hand");
            Assert.Contains(top, Play.Hand());
            Assert.Equal(1, Play.SlotCount(1));
            Assert.Equal("1", Play.Text("SoundCounter"));
            Assert.Contains("PlayerPanel1: SoundCom 1", Play.Text("DictionaryText"));

            InventoryItem last = Play.InSlot(1);
            // A release with no target leaves the last card where it was. The slot stays placed,
            // and the end of the drag is logged in the item info view.
            Play.Drag(last.gameObject, null);
            Assert.Same(last, Play.InSlot(1));
            Assert.True(slot.isItemPlaced);
            Assert.Contains("PlayerPanel1: SoundCom 1", Play.Text("DictionaryText"));
            Assert.Contains("OnEndDrag", Play.Text("ItemInfoText"));

            // Released over a bare spot of the hand area, where no drop target lies.
            new GameObject("HandArea").transform.position = Play.Find("Hand").transform.position + new Vector3(100, 0);
            // A drop on empty space near the hand must also return the card to the hand without
            // changing the move counter.
            Play.Drag(cards[0].gameObject, "HandArea");
            Assert.Contains(cards[0], Play.Hand());
            Assert.Equal("1", Play.Text("MoveCounter"));
        }

        [Fact]
        public void RightClicksMoveOneCardBetweenTheHandAndTheStack()
        {
            Play.Fight(2);
            // This leaves one Fart in slot 1 and one in the hand, with the sound counter at 1.
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            EngineHost.Run(0.1f);

            // A plain right click on the stack pulls the remaining hand card onto it: stack 2,
            // sound counter 0.
            Play.Click(Play.InSlot(1).gameObject, right: true);
            Assert.Equal(2, Play.SlotCount(1));
            Assert.Equal("0", Play.Text("SoundCounter"));

            // A shift right click sends one card back: stack 1, counter 1. On the last card the
            // slot empties, and that card is found in the hand with the counter at 2.
            Play.Click(Play.InSlot(1).gameObject, right: true, shift: true);
            EngineHost.Run(0.1f);
            Assert.Equal(1, Play.SlotCount(1));
            Assert.Equal("1", Play.Text("SoundCounter"));

            InventoryItem single = Play.InSlot(1);
            Play.Click(single.gameObject, right: true, shift: true);
            Assert.Equal(0, Play.SlotCount(1));
            Assert.Contains(single, Play.Hand());
            Assert.Equal("2", Play.Text("SoundCounter"));
        }

        [Fact]
        public void AnAttackResolvesEachSlotAndHitsTheEnemy()
        {
            Play.Fight(19, Play.Rumbles);
            // The first enemy asset's chanceOfNone is set to 100 before the fight. The expected
            // lines then show every player slot facing a sound fear.
            Play.EnemyAsset(0).chanceOfNone = 100;
            Play.Drag(Play.InHand(Jokes.Joke).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.PantsDown).gameObject, "PlayerPanel2");
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel3");
            Play.Click("Ready");
            Assert.Equal("EnemySlotShown", new Panel(1).Image.sprite.name);
            // The three lines come in slot order and carry one outcome each: talk deals ZERO, move
            // deals CRITICAL, sound deals NORMAL.
            Assert.Equal("Player[ TalkCom ] deals ZERO to Enemy[ SoundCom ]\nPlayer[ MoveCom ] deals CRITICAL to Enemy[ SoundCom ]\n"
                + "Player[ SoundCom ] deals NORMAL to Enemy[ SoundCom ]\n", Play.Text("ImpactText"));
            Assert.True(Shows("Weakpoint_Show", "Weakpoint"));

            // After 1.2 s only slot 2 still holds a card and only the first fear count is left at
            // 1. The hit shows as a red "3", with the enemy's hurt and the player's win animations
            // and the hit sound; two seconds later the enemy's fun reads 7.
            EngineHost.Run(1.2f);
            Assert.Equal(new[] { 0, 1, 0 }, Play.SlotCounts);
            Assert.Equal(new[] { 1, 0, 0 }, Play.FearCounts);
            Assert.Equal("3", Play.Text("DmgText"));
            Assert.Equal(Color.red, Play.Get<Image>("DmgPanel").color);
            Assert.True(Shows("Enemy_Dmg", "Grandpa(Clone)"));
            Assert.True(Shows("Player_Win", "Player"));
            Assert.True(Play.Playing("Player_Hit"));
            EngineHost.Run(2);
            Assert.Equal("7", Play.Text("EnemyFunText"));
        }

        [Fact]
        public void ADefenceLetsTheFearsHitThePlayer()
        {
            Play.Fight(2, Play.Rumbles);
            // Play.Ready leads into the defence turn, where each of the three fears shows a count
            // of 4.
            Play.Ready();
            Assert.Equal(new[] { 4, 4, 4 }, Play.FearCounts);
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.Fart).gameObject, "PlayerPanel1");
            Play.Drag(Play.InHand(Jokes.Dance).gameObject, "PlayerPanel2");

            Play.Click("Ready");
            // The expected line pairs the enemy's sound fear with the player's move slot, which
            // holds the Dance card, and the outcome is ZERO.
            Assert.Contains("Enemy[ SoundCom ] deals ZERO to Player[ MoveCom ]", Play.Text("ImpactText"));
            EngineHost.Run(1.2f);
            Assert.Equal(new[] { 0, 1, 0 }, Play.SlotCounts);
            // Slot 1 used up both Fart cards, so the first fear drops from 4 to 2 and no sound
            // cards are left. The second fear is cleared and the third stays at 4.
            Assert.Equal(new[] { 2, 0, 4 }, Play.FearCounts);
            Assert.Empty(Play.Game.itemHolder.SoundItems);
            Assert.Equal("-6", Play.Text("DmgText"));
            Assert.True(Shows("Player_Lose", "Player"));
            Assert.True(Play.Playing("Player_Dmg"));
            EngineHost.Run(3);
            // The damage shows as "-6", and 44 is the 50 a new day starts with, less those 6.
            Assert.Equal("44", Play.Text("PlayerFunText"));
        }

        [Fact]
        public void AfterEachResultANewRoundBegins()
        {
            Play.Fight(2, Play.Rumbles);
            // Ready with no cards placed still resolves a round: the first enemy panel shows a
            // rumble icon, and Ready stays off until the result is over.
            Play.Click("Ready");
            Assert.True(new Panel(1).Icon(Fears.Rumble).activeSelf);
            Assert.False(Play.ReadyEnabled);

            // After 3 s the round is reset: the enemy panel is hidden again, the hand holds 6
            // cards, and the first fear shows 4. The turn panel has switched to the blue defend
            // sprite.
            EngineHost.Run(3);
            Assert.Equal("EnemySlotHidden", new Panel(1).Image.sprite.name);
            Assert.False(new Panel(1).Icon(Fears.Rumble).activeSelf);
            Assert.Equal(6, Play.Hand().Count);
            Assert.Equal(4, Play.Fear(1));
            Image turnPanel = Play.Get<Image>("TurnPanel");
            Assert.Equal(("DefendTurn", Color.blue), (turnPanel.sprite.name, turnPanel.color));
            Assert.True(Play.ReadyEnabled);

            Play.Ready();
            // The next Ready switches the same image back to the red attack sprite.
            Assert.Equal(("AttackTurn", Color.red), (turnPanel.sprite.name, turnPanel.color));
        }

        [Fact]
        public void BeatenEnemiesMakeWayUntilTheLastEndsTheGame()
        {
            Play.Fight(2, _ =>
            {
                // Every enemy gets maxFun 1 and chanceOfNone 100, so the single card placed below
                // is enough to beat each one.
                foreach (int i in new[] { 0, 1, 2 }) (Play.EnemyAsset(i).chanceOfNone, Play.EnemyAsset(i).maxFun) = (100, 1);
            });
            Play.Drag(Play.Hand()[0].gameObject, "PlayerPanel1");

            Play.Click("Ready");
            // One frame after Ready, the enemy's death animation and its sound have started.
            EngineHost.Frame();
            Assert.True(Shows("Enemy_Dead", "Grandpa(Clone)"));
            Assert.True(Play.Playing("Enemy_Dead"));
            // By 2.5 s the beaten enemy has been removed and the next one is in place with its own
            // theme.
            EngineHost.Run(2.5f);
            Assert.Null(Play.Find("Grandpa(Clone)"));
            Assert.NotNull(Play.Find("Girl(Clone)"));
            Assert.True(Play.Playing("Girl_Theme"));

            Play.Ready();
            Play.Ready();
            Assert.NotNull(Play.Find("Devil(Clone)"));
            Play.Ready();
            Play.Click("Ready");
            // Beating the last enemy ends the title text with "THE END", shows the win ending and
            // plays the hip-hop theme. Two seconds later the game is paused with timeScale 0.
            EngineHost.Run(1.5f);
            Assert.EndsWith("THE END", Play.Text("StartScreenText"));
            Assert.NotNull(Play.Find("WinEnding"));
            Assert.True(Play.Playing("Theme_HipHop"));
            EngineHost.Run(2);
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void ALostDayStartsTheNextDay()
        {
            Play.Fight(2, Play.Rumbles);
            // 49 damage is dealt before the round, so one defence is enough to lose the day.
            Play.Game.playerFun.DealDmg(49);
            Play.Ready();
            Play.Click("Ready");
            EngineHost.Run(2);
            Assert.NotNull(Play.Find("LostEndingText"));

            // Three seconds after the lost ending, the next day starts: the title reads "Day: 2",
            // the saved day is 2, and the player's fun is back at 50.
            EngineHost.Run(3);
            Assert.Equal("Day: 2", Play.Text("StartScreenText"));
            Assert.Equal(2, GameSavedInfo.instance.day);
            Assert.Equal("50", Play.Text("PlayerFunText"));
        }

        [Fact]
        public void EscapeOpensTheQuitPanel()
        {
            Play.Fight(2);
            EngineHost.Key(KeyCode.Escape);
            Assert.NotNull(Play.Find("QuitPanel"));
            // Cancel must remove the quit panel, and a second Escape must open it again before
            // Quit sets the quit flag.
            Play.Click("CancelQuit");
            Assert.Null(Play.Find("QuitPanel"));

            EngineHost.Key(KeyCode.Escape);
            Play.Click("Quit");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void TheRuleBookShowsOnePageAtATime()
        {
            Play.Fight(2);
            foreach ((string button, string page) in new[] { ("SecondPage", "Page2"), ("ThirdPage", "Page3"), ("ForthPage", "Page4"), ("MainPage", "Page1") })
            {
                Play.Click(button);
                // After each click exactly one of the four pages can be found. The last click,
                // MainPage, returns the book to page 1.
                Assert.Equal(new[] { page }, new[] { "Page1", "Page2", "Page3", "Page4" }.Where(p => Play.Find(p) != null));
            }
        }

        [Fact]
        public void TheDebuggerShowsOneViewAtATime()
        {
            Play.Fight(2);
            string[] views = { "DictionaryText", "ImpactText", "ItemInfoText" };
            foreach ((string button, string view) in new[] { ("DictionaryButton", views[0]), ("ImpactButton", views[1]), ("ItemInfoButton", views[2]) })
            {
                Play.Click(button);
                // A view counts as shown when its text component is enabled, and each button must
                // leave exactly one of the three enabled.
                Assert.Equal(new[] { view }, views.Where(v => Play.Get<TextMeshProUGUI>(v).enabled));
            }
        }

        [Fact]
        public void FunBarsEaseToTheirValueWithinTheirBounds()
        {
            Play.Fight(2);
            FunScript fun = Play.Game.playerFun;
            // 25 damage returns false; the 40 below returns true and the bar settles at 0.
            Assert.False(fun.DealDmg(25));
            EngineHost.Frame();
            // One frame later the bar has moved below full but not yet down to the half that 25
            // out of 50 gives, so the bar eases rather than jumps.
            Assert.InRange(Play.Get<Slider>("PlayerFunBar").value, 0.51f, 0.99f);
            EngineHost.Run(5);
            Assert.Equal("25", Play.Text("PlayerFunText"));
            Image fill = Play.Get<Image>("PlayerFunFill");
            // At half fun the fill's red and green are both near 0.5.
            Assert.InRange(fill.color.r, 0.45f, 0.55f);
            Assert.InRange(fill.color.g, 0.45f, 0.55f);

            Assert.True(fun.DealDmg(40));
            EngineHost.Run(8);
            Assert.Equal("0", Play.Text("PlayerFunText"));
            fun.Heal(10);
            // Healing 10 and then 60 from 0 would make 70, but the text settles at 50, the bar's
            // upper bound.
            fun.Heal(60);
            EngineHost.Run(8);
            Assert.Equal("50", Play.Text("PlayerFunText"));
        }

        [Fact]
        public void AnimationsPlayOnceThenFallBackToTheNullState()
        {
            Play.Fight(2);
            AnimationController weakPoint = Play.Get<AnimationController>("Weakpoint");
            weakPoint.PlayOneTime("Weakpoint_Show");
            EngineHost.Run(0.5f);
            // Half a second into a one-time play, asking for the same state again keeps its
            // normalized time near 0.5 instead of restarting it.
            weakPoint.PlayAnimation("Weakpoint_Show");
            Assert.InRange(weakPoint._animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.45f, 0.55f);
            EngineHost.Run(0.6f);
            // By 1.1 s the animation has finished and the animator has fallen back to the null
            // state.
            Assert.True(Shows("NullState", "Weakpoint"));
        }

        [Fact]
        public void ThePlayersWinAnimationPlaysItsSound()
        {
            Play.Fight(2);
            Play.Get<AnimationController>("Player").PlayOneTime("Player_Win");
            // The win sound starts between 0.9 s and 1.1 s into the Player_Win animation, not when
            // it begins.
            EngineHost.Run(0.9f);
            Assert.False(Play.Playing(Scenes.PlayerWinSound));
            EngineHost.Run(0.2f);
            Assert.True(Play.Playing(Scenes.PlayerWinSound));
        }
    }
}
