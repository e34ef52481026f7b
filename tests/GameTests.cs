/*
 * Plays the game from start to finish through Engine and checks what a player would see and hear.
 * The static constructor registers the scenes and captures console output once. Before each test,
 * the instance constructor gives the program an empty temporary save folder, sets the full-version
 * preference to 0, seeds Random with 7 and restarts into the Menu scene. A test prepares a board
 * by writing a GameSaveData into SaveDataManager.current, and play() then continues from it. Tests
 * act through ButtonEvent and MenuManager calls or through clicks converted from world to screen
 * points, and they read results back by object type, by GameObject name or from the shared log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SpaceObject.Type;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Type = SpaceObject.Type;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program anew, as the player does, with a new save folder, and plays through the scenes of
// src/Scenes.cs: frames run, buttons pressed and the screen clicked.
public class GameTests {
    /// <summary>
    /// Holds everything written to the console, which the static constructor redirects here.
    /// restartProgram empties it, so a test sees only the output since its last restart, as the
    /// store, restore and URL tests check.
    /// </summary>
    static readonly StringWriter log = new StringWriter();

    // The tiles' positions as Map lays them out, each with a colour of 0 to 2 that no neighbour shares.
    static readonly List<(Vector2 at, int colour)> cells = (from i in Enumerable.Range(-3, 7) from j in Enumerable.Range(-3, 7)
        let at = new Vector2(i * 0.8660254f, j + i * 0.5f) where at.magnitude > 1.1f && at.magnitude < 3.1f
        select (at, ((i - j) % 3 + 3) % 3)).ToList();
    /// <summary>
    /// Of the 30 cells in rings two and three, these are the six at √3 ≈ 1.732, such as (0.866,
    /// 1.5) from i = 1, j = 1. Ring one, at distance 1, falls under the 1.1 bound. The rest of ring
    /// two lies at 2, and ring three starts at √7 ≈ 2.646. The colour ((i − j) % 3 + 3) % 3 turns
    /// C#'s negative remainder into 0 to 2, so B, at i = 1, j = 2, gets (−1 + 3) % 3 = 2.
    /// </summary>
    static readonly Vector2[] centreNeighbours = cells.Select(c => c.at).Where(at => at.magnitude < 1.8f).ToArray();
    // A touches B, C and D; C touches B and D; E touches B.
    static readonly Vector2 A = new Vector2(0, 3), B = new Vector2(0.8660254f, 2.5f), C = new Vector2(0, 2),
        D = new Vector2(-0.8660254f, 2.5f), E = new Vector2(1.7320508f, 2);

    /// <summary>
    /// Runs once, before the first test: scene registration and the console redirect last for the
    /// whole run, while per-test state is reset by the instance constructor and restartProgram.
    /// </summary>
    static GameTests() {
        Scenes.register();
        Console.SetOut(log);
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. The new folder
    /// keeps earlier tests' saves out, the preference set to 0 keeps their purchase out, and the
    /// fixed seed gives UnityEngine.Random the same sequence in every run.
    /// </summary>
    public GameTests() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        PlayerPrefs.SetInt(IAPManager.android_productID_FullVersion, 0);
        Random.InitState(7);
        restartProgram();
    }

    /// <summary>
    /// Acts like quitting and starting the app again: the engine is reset and
    /// SaveDataManager.current is dropped, so only what was saved to the folder carries over. The
    /// log is cleared before the Menu loads, so the Menu's start-up output stays for the test to
    /// read.
    /// </summary>
    static void restartProgram() {
        Engine.reset();
        SaveDataManager.current = null;
        log.GetStringBuilder().Clear();
        SceneManager.LoadScene("Menu");
        Engine.run(1);
    }

    static T find<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// Gives null when no object has that name, which lets tests check that a button is absent;
    /// text and image below throw in that case.
    /// </summary>
    static T named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
    static string text(string name) => named<TextMeshProUGUI>(name).text;
    static string image(string name) => named<Image>(name).sprite.name;
    static AudioSource efx => find<SoundManager>().GetComponent<AudioSource>();
    /// <summary>
    /// Takes the second AudioSource that FindObjectsOfType returns as the music player, so it
    /// depends on the order in which the engine lists them.
    /// </summary>
    static AudioSource music => Object.FindObjectsOfType<AudioSource>()[1];
    static bool showsMessage(MessageManager.MessageType type) => Object.FindObjectsOfType<SingleMessage>().Any(m => m.isTypeOf(type));
    static Maptile tile(Vector2 at) => GameManager.findTileAt(false, at);
    /// <summary>
    /// Uses nul for an empty tile, so boards can be compared type by type.
    /// </summary>
    static Type typeAt(Vector2 at) => tile(at).doesContain() ? tile(at).getContainingObjectType() : nul;
    /// <summary>
    /// Counts space objects within 0.01 of the point whatever the tile reports, so objects left
    /// behind by a merge would show up even where typeAt reads nul.
    /// </summary>
    static int objectsAt(Vector2 at) => Object.FindObjectsOfType<SpaceObject>().Count(o => Vector2.Distance(o.transform.position, at) < 0.01f);

    /// <summary>
    /// The run of 5 lets the Game scene finish building. Tests that watch the build itself call
    /// playGame and run shorter spans.
    /// </summary>
    static void play() {
        find<MenuManager>().playGame();
        Engine.run(5);
    }

    // A saved game to continue from: the centre's type, the queue's and the objects on the tiles.
    static void saveGame(Type centre, Type queued, params (Vector2 at, Type type)[] objects) {
        SaveDataManager.current.currentGame = new GameSaveData { levelType = centre, queue = Enumerable.Repeat(queued, 4).ToList(),
            allSpaceObjects = objects.Select(o => new SpaceObjectSaveData { posX = o.at.x, posY = o.at.y, objectType = o.type }).ToList() };
    }

    /// <summary>
    /// Converts the world position to screen pixels with the main camera, so the click is aimed as
    /// a player's would be.
    /// </summary>
    static void click(Vector2 at) {
        Vector3 screen = Camera.main.WorldToScreenPoint(at);
        Engine.click(screen.x, screen.y);
    }

    /// <summary>
    /// The Engine.run(2) after the click lets the placement and any merges finish before the test
    /// looks.
    /// </summary>
    static void place(Vector2 at) {
        click(at);
        Engine.run(2);
    }

    /// <summary>
    /// A first start with no save shows 120 moves, no Restart button, the tutorial, menu music at
    /// volume 1 and both sound switches on.
    /// </summary>
    [Fact]
    public void startOpensTheMenu() {
        Assert.Equal("120", text("Moves"));
        Assert.Null(named<Image>("Restart"));
        Assert.True(showsMessage(MessageManager.MessageType.tutorial));
        Assert.True(music.isPlaying);
        Assert.Equal(("menu music", 1f), (music.clip.name, music.volume));
        Assert.Equal(("sfx on", "music on"), (image("Sfx"), image("Music")));
    }

    static void opensAndCloses(MessageManager.MessageType type, Action open, Action close) {
        open();
        Engine.run(2);
        Assert.True(showsMessage(type));
        close();
        Engine.run(1);
        Assert.False(showsMessage(type));
    }

    /// <summary>
    /// The tutorial is already open on a first start, so it is closed first; otherwise the opening
    /// could not be seen.
    /// </summary>
    [Fact]
    public void tutorialMessageOpensAndCloses() {
        find<ButtonEvent>().closeTutorialMessage();
        Engine.run(1);
        opensAndCloses(MessageManager.MessageType.tutorial, find<ButtonEvent>().openTutorialMessage, find<ButtonEvent>().closeTutorialMessage);
    }

    /// <summary>
    /// The Save() before the restart is what carries both switches over; afterwards, turning music
    /// on again brings its volume back to 1.
    /// </summary>
    [Fact]
    public void soundSettingsToggleAndAreKept() {
        find<MenuManager>().toggleSfx();
        find<MenuManager>().toggleMusic();
        Assert.Equal((0f, 0f), (efx.volume, music.volume));
        SaveDataManager.Save();
        restartProgram();
        Assert.Equal(("sfx off", "music off"), (image("Sfx"), image("Music")));
        Assert.Equal((0f, 0f), (efx.volume, music.volume));
        find<MenuManager>().toggleMusic();
        Assert.Equal(("music on", 1f), (image("Music"), music.volume));
    }

    [Fact]
    public void buttonsPlayTheClickSound() {
        find<ButtonEvent>().playClickSound();
        Assert.True(efx.isPlaying);
        Assert.Equal("click", efx.clip.name);
    }

    /// <summary>
    /// At 0.2 into the start the Play button is still shrinking, and by 0.5 the score and timer
    /// read zero. After the full build, the 30 tiles besides the centre match the count of cells.
    /// </summary>
    [Fact]
    public void playBuildsTheGame() {
        find<MenuManager>().playGame();
        Engine.run(0.2f);
        Assert.InRange(named<Image>("Play").transform.localScale.x, 0, 0.9f);
        Engine.run(0.3f);
        Assert.Equal(("0", "00:00"), (text("Score"), text("SpeedRun")));
        Engine.run(5);
        Assert.Equal(30, Object.FindObjectsOfType<Maptile>().Count(t => t != CenterMapTile.inst));
        Assert.Equal(stardust, CenterMapTile.inst.getContainingObjectType());
        Assert.Equal(4, SelectionManager.getCurrentQueue().Count);
        Assert.Equal("game music", music.clip.name);
        Assert.True(GameManager.canPlayerPlay());

        // Unity runs a scene's Starts in no set order: here the StartManager's comes first, in the program's first game.
        Engine.addScene("Game, StartManager first", () => {
            // The scene's roots come from the private Scenes.buildGame, reached by reflection, and
            // the last root is replaced by a new StartManager object.
            GameObject start = new GameObject("StartManager", typeof(StartManager));
            GameObject[] roots = (GameObject[])typeof(Scenes).GetMethod("buildGame", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            roots[^1] = start;
            return roots;
        });
        (GameManager.instance, Map.instance, ScoreManager.instance, SpeedRunManager.instance) = (null, null, null, null);
        // The static instances cleared above make this scene start without managers from the
        // previous game, and the board must still come out whole and playable.
        SceneManager.LoadScene("Game, StartManager first");
        Engine.run(5);
        Assert.Equal(30, Object.FindObjectsOfType<Maptile>().Count(t => t != CenterMapTile.inst));
        Assert.True(GameManager.canPlayerPlay());
    }

    /// <summary>
    /// With a planet at A and stardust queued, a click at B places stardust after one frame, costs
    /// a move, colours the tile and moves the queue up by one. A click on the occupied A and one
    /// off the board at (5, 5) change nothing, so moves stay at 119 and only the first placement's
    /// 10 points count.
    /// </summary>
    [Fact]
    public void aClickOnAFreeTilePlacesTheNextObject() {
        saveGame(stardust, stardust, (A, planet));
        play();
        List<Type> queue = SelectionManager.getCurrentQueue();
        click(B);
        Engine.frame();
        Assert.Equal((stardust, "119", "woosh"), (typeAt(B), text("Moves"), efx.clip.name));
        Assert.NotEqual(Color.white, tile(B).GetComponent<SpriteRenderer>().color);
        Assert.Equal(queue.Skip(1), SelectionManager.getCurrentQueue().Take(3));
        place(A);
        place(new Vector2(5, 5));
        Assert.Equal((planet, "119", "10"), (typeAt(A), text("Moves"), text("Score")));
        Assert.Equal(1, objectsAt(B));
    }

    /// <summary>
    /// Stardust placed at B touches the stardust at A and D, and the three become an asteroid at B.
    /// That asteroid touches the asteroids at C and E, and those three become a planet at B. Every
    /// other tile ends empty, one object is left at B, and the score is 160.
    /// </summary>
    [Fact]
    public void equalTouchingObjectsMergeAndChain() {
        saveGame(stardust, stardust, (A, stardust), (D, stardust), (C, asteroid), (E, asteroid));
        play();
        place(B);
        Assert.Equal(new[] { nul, planet, nul, nul, nul }, new[] { A, B, C, D, E }.Select(typeAt));
        Assert.Equal(new[] { 0, 1, 0, 0, 0 }, new[] { A, B, C, D, E }.Select(objectsAt));
        Assert.Equal("160", text("Score"));
    }

    /// <summary>
    /// Placing at B makes a touching group of three stardust: B, C and the centre neighbour at
    /// (0.866, 1.5), which touches both. One of the three is next to the centre, and none of them
    /// merge.
    /// </summary>
    [Fact]
    public void fewerThanThreeOrTilesTiedToTheCentreDoNotMerge() {
        saveGame(stardust, stardust, (C, stardust), (centreNeighbours.First(n => Vector2.Distance(n, B) < 1.1f), stardust));
        play();
        place(B);
        Assert.Equal((stardust, stardust), (typeAt(B), typeAt(C)));
    }

    /// <summary>
    /// Stars sit on five centre neighbours and a star is queued, so the sixth placement fills the
    /// ring. The centre star becomes a black hole and the ring is cleared. The speed-run time is
    /// stored as the black hole's fastest, and play goes on after the win message.
    /// </summary>
    [Fact]
    public void filledCentreNeighboursLevelUpToTheBlackHole() {
        saveGame(star, star, centreNeighbours.Skip(1).Select(at => (at, star)).ToArray());
        play();
        place(centreNeighbours[0]);
        Assert.Equal(blackhole, CenterMapTile.inst.getContainingObjectType());
        Assert.All(centreNeighbours, at => Assert.Equal(nul, typeAt(at)));
        Assert.Equal("blackhole", image("Level"));
        Assert.Equal(SpeedRunManager.getTime(), TimeData.getTimeDataOfType(blackhole).fastestTime, 1f);
        Assert.True(showsMessage(MessageManager.MessageType.youWin));
        find<ButtonEvent>().continuePlaying();
        Engine.run(1);
        Assert.False(showsMessage(MessageManager.MessageType.youWin));
        Assert.True(GameManager.canPlayerPlay());
    }

    /// <summary>
    /// The first of the five prepared neighbours holds a planet, so the ring is not all stars and
    /// the centre stays a star.
    /// </summary>
    [Fact]
    public void noLevelUpWhileOneCentreNeighbourDiffers() {
        saveGame(star, star, centreNeighbours.Skip(1).Select((at, i) => (at, i == 0 ? planet : star)).ToArray());
        play();
        place(centreNeighbours[0]);
        Assert.Equal(star, CenterMapTile.inst.getContainingObjectType());
    }

    /// <summary>
    /// At 0.4 after the click the score text still reads 0 while the saved high score is already
    /// 40, so the shown score catches up later. Setting the score to 0 and adding 10 then leaves
    /// the high score at 40.
    /// </summary>
    [Fact]
    public void scoreObjectsReachTheScoreAndTheHighScoreOnlyRises() {
        saveGame(stardust, stardust, (A, stardust), (D, stardust));
        play();
        click(B);
        Engine.run(0.4f);
        SaveDataManager.Save();
        Assert.Equal(("0", 40), (text("Score"), SaveDataManager.current.highScore));
        Engine.run(2);
        Assert.Equal(("40", "40"), (text("Score"), text("High")));
        ScoreManager.setScore(0);
        ScoreManager.instance.addScore(10);
        SaveDataManager.Save();
        Assert.Equal(("10", "40"), (text("Score"), text("High")));
        Assert.Equal(40, SaveDataManager.current.highScore);
    }

    /// <summary>
    /// With 100 as the fastest asteroid time, the Fastest text shows the elapsed time minus 100; at
    /// about 3, 3 − 100 = −97 is written as -01:37. The clock stops while the get-moves message is
    /// open and runs again once it closes.
    /// </summary>
    [Fact]
    public void speedRunTimeRunsWhilePlayIsAllowed() {
        TimeData.getTimeDataOfType(asteroid).fastestTime = 100;
        play();
        float time = SpeedRunManager.getTime();
        Assert.InRange(time, 1f, 5f);
        Assert.StartsWith("-01:3", text("Fastest"));
        find<ButtonEvent>().openGetMovesMessage();
        Engine.run(2);
        Assert.Equal(time, SpeedRunManager.getTime(), 0.1f);
        find<ButtonEvent>().closeGetMovesMessage();
        Engine.run(1);
        Assert.True(SpeedRunManager.getTime() > time + 0.5f);
    }

    /// <summary>
    /// With one move left, placing at A uses it and opens the get-moves message, and a later click
    /// at B places nothing. Setting the replenish time to now refills to 120 within 1.1, and the
    /// next refill is set about 2.5 hours ahead.
    /// </summary>
    [Fact]
    public void movesRunOutAndRefill() {
        SaveDataManager.current.numberOfMovesLeft = 1;
        saveGame(stardust, stardust);
        play();
        place(A);
        Assert.Equal("0", text("Moves"));
        Assert.True(showsMessage(MessageManager.MessageType.getMoves));
        find<ButtonEvent>().closeGetMovesMessage();
        Engine.run(1);
        place(B);
        Assert.Equal(nul, typeAt(B));
        SaveDataManager.current.nextReplenishTime = DateTime.Now;
        Engine.run(1.1f);
        Assert.Equal("120", text("Moves"));
        Assert.InRange((SaveDataManager.current.nextReplenishTime - DateTime.Now).TotalHours, 2.49, 2.5);
    }

    [Fact]
    public void getMovesMessageOpensAndCloses() {
        opensAndCloses(MessageManager.MessageType.getMoves, find<ButtonEvent>().openGetMovesMessage, find<ButtonEvent>().closeGetMovesMessage);
    }

    /// <summary>
    /// Advertisement.Show here reports a finished ad before it returns, so 120 + 50 = 170 shows
    /// without running any frames.
    /// </summary>
    [Fact]
    public void watchingAnAdGivesFiftyMoves() {
        find<ButtonEvent>().watchAdForMoves();
        Assert.Equal("170", text("Moves"));
    }

    /// <summary>
    /// InitiatePurchase of this store always reports a failure, so the full version stays locked
    /// and the failure is logged. The purchase is then delivered by calling ProcessPurchase
    /// directly: the moves counter disappears, Time reads Unlimited, and completing the stardust
    /// ring leaves moves at 120.
    /// </summary>
    [Fact]
    public void theStoreRefusesAndOnlyAPurchaseUnlocksUnlimitedMoves() {
        find<ButtonEvent>().getUnlimitedMoves();
        Assert.False(IAPManager.hasFullVersion());
        Assert.Contains("OnPurchaseFailed", log.ToString());
        saveGame(stardust, stardust, centreNeighbours.Skip(1).Select(at => (at, stardust)).ToArray());
        play();
        Assert.NotNull(named<TextMeshProUGUI>("Moves"));
        find<IAPManager>().ProcessPurchase(new PurchaseEventArgs(new Product { definition = new ProductDefinition { id = IAPManager.android_productID_FullVersion } }));
        Assert.Null(named<TextMeshProUGUI>("Moves"));
        Assert.Equal("Unlimited", text("Time"));
        click(centreNeighbours[0]);
        Engine.run(0.5f);
        Assert.Equal(120, SaveDataManager.current.numberOfMovesLeft);
        Assert.Equal("-", find<TimeDifference>().GetComponent<TextMeshProUGUI>().text);
    }

    /// <summary>
    /// The button is inactive, so only FindObjectsOfType with includeInactive set to true finds it.
    /// Called anyway, it logs that restoring is not supported.
    /// </summary>
    [Fact]
    public void restorePurchasesIsNotSupportedHere() {
        IOSRestorePurchaseButton button = (IOSRestorePurchaseButton)Object.FindObjectsOfType(typeof(IOSRestorePurchaseButton), true).Single();
        Assert.False(button.gameObject.activeInHierarchy);
        button.restorePurchase();
        Assert.Contains("Not supported on this platform", log.ToString());
    }

    /// <summary>
    /// Every cell except A and (0, -3) gets asteroid, planet or star by its colour, so no two
    /// neighbours match and nothing can merge. The two stardust placements fill the board, and only
    /// the second ends the game. A finished game is not kept for continuing after a restart.
    /// </summary>
    [Fact]
    public void aFullBoardEndsTheGame() {
        Type[] colours = { asteroid, planet, star };
        Vector2 last = A, beforeLast = new Vector2(0, -3);
        saveGame(stardust, stardust, cells.Where(c => Vector2.Distance(c.at, last) > 0.1f && Vector2.Distance(c.at, beforeLast) > 0.1f).Select(c => (c.at, colours[c.colour])).ToArray());
        play();
        place(beforeLast);
        Assert.False(GameManager.isGameOver());
        place(last);
        Assert.True(GameManager.isGameOver());
        Assert.True(showsMessage(MessageManager.MessageType.gameOver));
        Assert.False(GameManager.canPlayerPlay());
        restartProgram();
        Assert.False(SaveDataManager.hasSaveGameToContinueFrom());
    }

    /// <summary>
    /// After one placement the test records the board, queue, time and score, so the menu button
    /// must save them, since only saved data survives restartProgram. By 0.5 into continuing, time
    /// and score are back, and after the full build the board and queue are too.
    /// </summary>
    [Fact]
    public void theMenuButtonSavesAndContinueRestoresAfterARestart() {
        play();
        place(cells.First(c => !tile(c.at).doesContain()).at);
        string board = string.Join(",", cells.Select(c => typeAt(c.at)));
        List<Type> queue = SelectionManager.getCurrentQueue();
        (float, int) timeAndScore = (SpeedRunManager.getTime(), ScoreManager.getTotalScore());
        find<ButtonEvent>().goToMenu();
        Engine.run(1);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(named<Image>("Restart"));
        restartProgram();
        find<MenuManager>().playGame();
        Engine.run(0.5f);
        Assert.Equal(timeAndScore, (SpeedRunManager.getTime(), ScoreManager.getTotalScore()));
        Engine.run(5);
        Assert.Equal(board, string.Join(",", cells.Select(c => typeAt(c.at))));
        Assert.Equal(queue, SelectionManager.getCurrentQueue());
    }

    /// <summary>
    /// restartGame drops the saved game, whose centre is a planet, at once, and the new game starts
    /// from stardust.
    /// </summary>
    [Fact]
    public void restartDropsTheSavedGame() {
        saveGame(planet, stardust);
        find<MenuManager>().restartGame();
        Assert.False(SaveDataManager.hasSaveGameToContinueFrom());
        Engine.run(5);
        Assert.Equal(stardust, CenterMapTile.inst.getContainingObjectType());
    }

    [Fact]
    public void twitterButtonOpensTheAddress() {
        find<ButtonEvent>().openTwitterURL();
        Assert.Contains("Open URL: https://mobile.twitter.com/", log.ToString());
    }

    /// <summary>
    /// Half the view's height is 3.5 × 1920 / 1080 ≈ 6.222, which makes the view 7 units wide at
    /// that ratio. The background particles cover 7 by twice that half height, about 12.444.
    /// </summary>
    [Fact]
    public void theCameraAndBackgroundFitTheScreen() {
        Assert.Equal(3.5f * 1920 / 1080, Camera.main.orthographicSize, 3);
        Vector3 background = find<ParticleSystem>().shape.scale;
        Assert.Equal(7f, background.x, 3);
        Assert.Equal(3.5f * 1920 / 1080 * 2, background.y, 3);
    }

    /// <summary>
    /// The product's metadata has an empty price string, so an empty string is what comes back.
    /// </summary>
    [Fact]
    public void thePriceIsWhatTheStoreReports() {
        Assert.Equal("", IAPManager.getPurchaseString(IAPManager.android_productID_FullVersion));
    }

    /// <summary>
    /// 65.257 shows as 01:05.25, so hundredths are cut off rather than rounded. A sign appears only
    /// when asked, with + for positive values. Minutes go past two digits, so 6000 gives 100:00,
    /// and negative infinity writes just a dash.
    /// </summary>
    [Theory]
    [InlineData(65.257f, false, true, "01:05.25")]
    [InlineData(-5, true, false, "-00:05")]
    [InlineData(5, true, false, "+00:05")]
    [InlineData(6000, false, false, "100:00")]
    [InlineData(float.NegativeInfinity, true, false, "-")]
    public void timesAreWrittenAsMinutesAndSeconds(float time, bool sign, bool hundredths, string written) {
        Assert.Equal(written, DataManager.floatToMMDD(time, sign, hundredths));
    }
}
