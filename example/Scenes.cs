using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part: builds in code the objects of the game's three scenes, from the game's classes, with their
    /// fields set as the editor would. Art and sound are blank placeholders.
    /// </summary>
    public static class Scenes
    {
        public const string PlayerWinSound = "Player_Laugh";
        const int CardLayer = 8;

        public static void Register()
        {
            EngineHost.AddScene("MainMenu", MainMenu);
            EngineHost.AddScene("Intro", Intro);
            EngineHost.AddScene("GameScene", GameScene);
        }

        static void MainMenu()
        {
            AudioController audioController = Make("AudioController").AddComponent<AudioController>();
            audioController.sounds = new[]
            {
                Sound("Theme_Entry", true), Sound("Theme_HipHop", true), Sound("Grandpa_Theme", true), Sound("Girl_Theme", true),
                Sound("Devil_Theme", true), Sound("Player_Hit"), Sound("Player_Dmg"), Sound("Enemy_Dead"), Sound(PlayerWinSound)
            };

            Transform canvas = Make("Canvas").transform;
            GameObject menuObject = Make("MainMenu", canvas);
            MainMenu menu = menuObject.AddComponent<MainMenu>();
            menu.audioController = audioController;
            menu.mainMenu_Animator = Animated(menuObject, "MainMenu_Open", 3f, () => menu.changeMusic = true);
            menu.monsters_Animator = Animated(Make("Monsters", canvas), "Monsters_Open", 3f);
            ButtonTo("Start", canvas, menu.StartGame);
            ButtonTo("Exit", canvas, menu.Exit);

            GameObject settingsObject = Make("SoundSettings", canvas);
            SoundSettings settings = settingsObject.AddComponent<SoundSettings>();
            settings.musicSlider = SliderTo("MusicSlider", settingsObject.transform, settings.ChangeMusicVolume);
            settings.sfxSlider = SliderTo("SFXSlider", settingsObject.transform, settings.ChangeSFXVolume);
        }

        static void Intro()
        {
            GameObject introObject = Make("Intro");
            IntroScript intro = introObject.AddComponent<IntroScript>();
            Animated(introObject, "Intro", 10f, () => intro.introEnded = true);
        }

        static void GameScene()
        {
            Make("GameSavedInfo").AddComponent<GameSavedInfo>();
            Transform prefabs = Make("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
            Transform canvas = Make("Canvas").transform;

            GameObject controllerObject = Make("GameplayController", canvas);
            GameplayController game = controllerObject.AddComponent<GameplayController>();
            GameStatus gameStatus = Status(canvas);

            // Cards: three jokes of each kind, each kind against the fear of the same kind.
            game.soundPrefabs = Cards(prefabs, TypeOfJokes.SoundCom, Fears.Rumble, Jokes.Fart, Jokes.Laugh, Jokes.SoundFx);
            game.talkPrefabs = Cards(prefabs, TypeOfJokes.TalkCom, Fears.Scream, Jokes.Mom, Jokes.Joke, Jokes.Puns);
            game.movePrefabs = Cards(prefabs, TypeOfJokes.MoveCom, Fears.Chase, Jokes.PantsDown, Jokes.Dance, Jokes.Impersonification);

            GameObject holders = Make("ItemHolders", canvas);
            ItemHolder itemHolder = holders.AddComponent<ItemHolder>();
            itemHolder.DraggedItemHolder = Make("DraggedItemHolder", holders.transform);
            GameObject handObject = Make("Hand", holders.transform, 0, -250);
            itemHolder.Hand = handObject;
            itemHolder.itemHolders = new List<GameObject>
            {
                Make("SoundHolder", holders.transform), Make("TalkHolder", holders.transform), Make("MoveHolder", holders.transform)
            };
            itemHolder.SoundItems = new List<GameObject>();
            itemHolder.TalkItems = new List<GameObject>();
            itemHolder.MoveItems = new List<GameObject>();

            HandScript hand = handObject.AddComponent<HandScript>();
            hand.items = new List<GameObject>();
            hand.ItemMask = 1 << CardLayer;
            Transform counters = Make("HandCounters", canvas, 0, -360).transform;
            hand.itemCountersText = new List<TextMeshProUGUI>
            {
                Text("SoundCounter", counters, "0"), Text("TalkCounter", counters, "0"), Text("MoveCounter", counters, "0")
            };
            Collider2D handArea = handObject.AddComponent<Collider2D>();
            handArea.isTrigger = true;
            handArea.size = new Vector2(430, 150);
            handArea.offset = new Vector2(0, -5);

            InventorySlott[] slots = new InventorySlott[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject slotObject = Make("PlayerPanel" + (i + 1), canvas, -200 + 200 * i, -50);
                slotObject.AddComponent<Image>().sprite = new Sprite("PlayerSlot");
                slotObject.AddComponent<HorizontalLayoutGroup>();
                slots[i] = slotObject.AddComponent<InventorySlott>();
            }

            GameObject playerObject = Make("Player", canvas, -350, 100);
            PlayerScript playerScript = playerObject.AddComponent<PlayerScript>();
            Animator playerAnimator = Animated(playerObject, "Player_Idle", 1f);
            playerAnimator.SetState("Player_Win", 1f, () => playerScript.PlaySoundFx(PlayerWinSound));
            game.player_Animation = playerObject.AddComponent<AnimationController>();
            game.weakPoint_Animation = Animation(Make("Weakpoint", canvas, 0, 150));
            game.gameStatus_animation = Animation(gameStatus.gameObject);
            game.playerFun = FunBar("PlayerFun", canvas, -350, 0);
            game.playerFun.maxFun = 50;

            GameObject enemies = Make("EnemiesController", canvas, 0, 250);
            game.enemiesController = enemies.AddComponent<EnemiesController>();
            game.enemy_Animation = Animation(enemies);
            game.enemiesController.Enemies = new List<GameObject>
            {
                Enemy(prefabs, Enemies.Grandpa, 10, 2, new[] { 40f, 20f, 20f, 20f }, "Grandpa_Theme", Jokes.Fart, Jokes.Puns, Jokes.PantsDown),
                Enemy(prefabs, Enemies.Girl, 15, 2, new[] { 30f, 25f, 25f, 20f }, "Girl_Theme", Jokes.Laugh, Jokes.Joke, Jokes.Dance),
                Enemy(prefabs, Enemies.Devil, 20, 3, new[] { 25f, 25f, 25f, 25f }, "Devil_Theme", Jokes.SoundFx, Jokes.Mom, Jokes.Impersonification)
            };

            // The rule book: four pages, the first one open, and a button for each.
            GameObject book = Make("RuleBook", canvas, 350, 0);
            GameObject[] pages = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                pages[i] = Make("Page" + (i + 1), book.transform);
                pages[i].AddComponent<Image>().sprite = new Sprite("RulePage" + (i + 1));
                pages[i].SetActive(i == 0);
            }
            (game.page1, game.page2, game.page3, game.page4) = (pages[0], pages[1], pages[2], pages[3]);
            ButtonTo("MainPage", book.transform, game.MainPage);
            ButtonTo("SecondPage", book.transform, game.SecondPage);
            ButtonTo("ThirdPage", book.transform, game.ThirdPage);
            ButtonTo("ForthPage", book.transform, game.ForthPage);

            game.attackTurnImage = new Sprite("AttackTurn");
            game.defendTurnImage = new Sprite("DefendTurn");
            game.turnPanel = Make("TurnPanel", canvas, 0, 100).AddComponent<Image>();
            game.turnPanel.sprite = game.attackTurnImage;
            game.turnPanel.color = Color.red;
            GameObject damage = Make("DmgPanel", canvas, 0, 50);
            game.DmgPanel = damage.AddComponent<Image>();
            game.DmgText = Text("DmgText", damage.transform);

            GameObject quitPanel = Make("QuitPanel", canvas);
            ButtonTo("Quit", quitPanel.transform, game.Quit);
            ButtonTo("CancelQuit", quitPanel.transform, game.CancelQuit);
            quitPanel.SetActive(false);
            game.quitPanel = quitPanel;

            GameObject debuggerObject = Make("Debugger", canvas, 0, -450);
            Debugger debugger = debuggerObject.AddComponent<Debugger>();
            GameObject debugPanel = Make("DebugPanel", debuggerObject.transform);
            Set(debugger, "gameplayController", game);
            Set(debugger, "DebugPanel", debugPanel);
            Set(debugger, "dictionaryText", Text("DictionaryText", debugPanel.transform, "", false));
            Set(debugger, "impactText", Text("ImpactText", debugPanel.transform, "", false));
            Set(debugger, "itemInfoText", Text("ItemInfoText", debugPanel.transform, "", false));
            ButtonTo("DictionaryButton", debuggerObject.transform, debugger.DicitionaryButton);
            ButtonTo("ImpactButton", debuggerObject.transform, debugger.ImpactButton);
            ButtonTo("ItemInfoButton", debuggerObject.transform, debugger.ItemInfoButton);

            Button ready = ButtonTo("Ready", canvas, game.Ready);
            game.handScript = hand;
            game.draggedItems = itemHolder.DraggedItemHolder.transform;
            game.debugger = debugger;
            game.itemHolder = itemHolder;
            game.enemy_attackValue = new int[3];
            game.enemy_defValue = new int[3];
            Set(game, "gameStatus", gameStatus);
            Set(game, "readyButton", ready);
            Set(game, "playerScript", playerScript);
            Set(game, "player_attackValue", new int[3]);
            Set(game, "player_defValue", new int[3]);
            Set(game, "playerSlot", slots);
            Set(game, "itemParents", handObject);
            Set(game, "hand", handObject);
        }

        /// <summary>Day title, win and lost screens on one CanvasGroup; the title text sits right under it.</summary>
        static GameStatus Status(Transform canvas)
        {
            GameObject statusObject = Make("GameStatus", canvas);
            statusObject.AddComponent<CanvasGroup>();
            GameStatus status = statusObject.AddComponent<GameStatus>();
            GameObject lost = Make("LostEnding", statusObject.transform);
            GameObject win = Make("WinEnding", statusObject.transform);
            Set(status, "lostEnding", lost);
            Set(status, "winEnding", win);
            Set(status, "startScreen", Make("StartScreen", statusObject.transform));
            Set(status, "lostEndingText", Text("LostEndingText", lost.transform, "The monsters were not amused. You fall asleep..."));
            Set(status, "winEndingText", Text("WinEndingText", win.transform));
            Set(status, "startScreenText", Text("StartScreenText", statusObject.transform));
            return status;
        }

        static GameObject[] Cards(Transform prefabs, TypeOfJokes type, Fears fear, params Jokes[] jokes)
        {
            GameObject[] cards = new GameObject[jokes.Length];
            for (int i = 0; i < jokes.Length; i++)
            {
                GameObject card = Make(jokes[i].ToString(), prefabs);
                card.tag = "Item";
                card.layer = CardLayer;
                InventoryItem inventoryItem = card.AddComponent<InventoryItem>();
                inventoryItem.image = card.AddComponent<Image>();
                card.AddComponent<Rigidbody2D>();
                card.AddComponent<Collider2D>().size = new Vector2(60, 90);
                inventoryItem.countText = Text("Count", card.transform);
                Item item = ScriptableObject.CreateInstance<Item>();
                item.name = jokes[i].ToString();
                (item.type, item.joke, item.fear, item.valueMultiplier) = (type, jokes[i], fear, 1);
                item.image = new Sprite(jokes[i].ToString());
                inventoryItem.item = item;
                cards[i] = card;
            }
            return cards;
        }

        static GameObject Enemy(Transform prefabs, Enemies type, float maxFun, int maxFears, float[] chances, string theme, params Jokes[] weakPoints)
        {
            GameObject enemyObject = Make(type.ToString(), prefabs);
            enemyObject.AddComponent<Image>().sprite = new Sprite(type.ToString());
            Animation(enemyObject);
            EnemyScript script = enemyObject.AddComponent<EnemyScript>();
            Enemy enemy = ScriptableObject.CreateInstance<Enemy>();
            (enemy.name, enemy.TypeOfEnemy, enemy.WeakPoints, enemy.maxFun, enemy.maxFearsPerSlot) = (type.ToString(), type, weakPoints, maxFun, maxFears);
            (enemy.chanceOfNone, enemy.chanceOfRumble, enemy.chanceOfScream, enemy.chanceOfChase) = (chances[0], chances[1], chances[2], chances[3]);
            enemy.musicTheme = theme;
            script.enemy = enemy;

            // Three slots, each with its fears in Fears order; each fear explodes on its own animator.
            EnemyPanel[] panels = new EnemyPanel[3];
            AnimationController[] explosions = new AnimationController[9];
            Sprite hidden = new Sprite("EnemySlotHidden"), shown = new Sprite("EnemySlotShown");
            for (int i = 0; i < 3; i++)
            {
                GameObject panelObject = Make("EnemyPanel" + (i + 1), enemyObject.transform, -200 + 200 * i, -130);
                panelObject.AddComponent<Image>().sprite = hidden;
                panels[i] = panelObject.AddComponent<EnemyPanel>();
                Set(panels[i], "emptyPanel", hidden);
                Set(panels[i], "showPanel", shown);
                for (int f = 0; f < 3; f++)
                {
                    GameObject fear = Make(((Fears)(f + 1)).ToString(), panelObject.transform);
                    fear.AddComponent<Image>().sprite = new Sprite(((Fears)(f + 1)).ToString());
                    explosions[3 * i + f] = Animation(fear);
                    Text("Count", fear.transform);
                }
            }
            Set(script, "enemyPanel", panels);
            Set(script, "animationController", explosions);
            Set(script, "funScript", FunBar("EnemyFun", enemyObject.transform, 0, 80));
            return enemyObject;
        }

        static FunScript FunBar(string name, Transform parent, float x, float y)
        {
            GameObject bar = Make(name, parent, x, y);
            FunScript fun = bar.AddComponent<FunScript>();
            Slider slider = Make(name + "Bar", bar.transform).AddComponent<Slider>();
            slider.value = 1;
            Image fill = Make(name + "Fill", bar.transform).AddComponent<Image>();
            fill.color = Color.green;
            Set(fun, "funBar", slider);
            Set(fun, "fill", fill);
            Set(fun, "funText", Text(name + "Text", bar.transform));
            Set(fun, "FullFunColor", Color.green);
            Set(fun, "ZeroFunColor", Color.red);
            return fun;
        }

        static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y);
            return go;
        }

        /// <summary>Sets a serialized private field, as the editor's inspector does.</summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

        static Sound Sound(string name, bool loop = false) =>
            new Sound { name = name, clip = new AudioClip(name), volume = 1f, pitch = 1f, loop = loop };

        static TextMeshProUGUI Text(string name, Transform parent, string text = "", bool enabled = true)
        {
            TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
            label.text = text;
            label.enabled = enabled;
            return label;
        }

        static Button ButtonTo(string name, Transform parent, UnityAction onClick)
        {
            Button button = Make(name, parent).AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        static Slider SliderTo(string name, Transform parent, UnityAction onChange)
        {
            Slider slider = Make(name, parent).AddComponent<Slider>();
            slider.value = 1f;
            slider.onValueChanged.AddListener(_ => onChange());
            return slider;
        }

        static Animator Animated(GameObject go, string state, float length, System.Action onEnd = null)
        {
            Animator animator = go.AddComponent<Animator>();
            animator.SetState(state, length, onEnd);
            animator.Play(state);
            return animator;
        }

        static AnimationController Animation(GameObject go)
        {
            if (go.GetComponent<Animator>() == null) go.AddComponent<Animator>();
            return go.AddComponent<AnimationController>();
        }
    }
}
