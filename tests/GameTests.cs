// Each job of shared/JOBS.md, played through the player from Preload, as `dotnet run --project player` plays it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Player's members are static, so all tests share one player. The assembly attribute above turns
/// off parallel runs so that no two tests drive it at once.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. It silences
    /// output, reseeds randomness with 1 so random picks repeat, and restarts the player.
    /// </summary>
    public GameTests()
    {
        Player.output = System.IO.TextWriter.Null;
        UnityEngine.Random.InitState(1);
        Player.Start();
    }

    /// <summary>
    /// Each string is one player command. "wait" advances play by a frame, and "wait N" by N
    /// frames.
    /// </summary>
    static void Do(params string[] lines) { foreach (string line in lines) Player.Do(line); }

    /// <summary>
    /// Throws if no object has that name, because Find gives null (as the test at 317 relies on).
    /// </summary>
    static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Matches the exact name among the objects in play, so pooled copies sharing one name, such as
    /// AudioPlayer, are all counted.
    /// </summary>
    static GameObject[] All(string name) { return Engine.InPlay().Where(g => g.name == name).ToArray(); }

    /// <summary>
    /// The extra frame lets the load take effect before the test reads the scene or its objects.
    /// </summary>
    static void Go(string scene)
    {
        SceneManager.LoadScene(scene);
        Do("wait");
    }

    /// <summary>
    /// Gives 0 if the condition already holds. The 1000-frame cap ends the loop when it never
    /// holds, and checks such as "&lt; 300" then fail instead of hanging.
    /// </summary>
    static int FramesUntil(Func<bool> done)
    {
        int frames = 0;
        while (!done() && frames < 1000) { Do("wait"); frames++; }
        return frames;
    }

    [Fact]
    public void StartLoadsTheTitleKeepingTheDatabase()
    {
        Do("wait");
        Assert.Equal("Title", Player.scene);
        GameObject db = Assert.Single(GameObject.FindGameObjectsWithTag("database"));
        Assert.NotNull(db.GetComponent<GameDatabase>());
        Assert.Same(ObjectPool.cur_pool, db.GetComponent<ObjectPool>());
        // The subtitle must be one of the title's quotes, whichever one was picked.
        Assert.Contains(Get<TextMesh>("Subtitle").text, Get<TitleController>("Title").titleQuotes);
    }

    [Fact]
    public void PlayFadesToTheFirstLevelAndExitQuits()
    {
        Do("point Play");
        Assert.True(Get<MainMenuButtons>("Play").chosen);
        Assert.False(Get<MainMenuButtons>("Exit").chosen);
        // Ten frames after the click the fade is still running, so the scene is still Title.
        Do("click", "wait 10");
        Assert.Equal("Title", Player.scene);
        Do("wait 110");
        Assert.Equal("Level01", Player.scene);
        Go("Title");
        Do("point Exit", "click");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void EachSceneTakesANewPaletteUntilAllAreUsed()
    {
        var db = Player.Find("Database").GetComponent<GameDatabase>();
        var seen = new List<PaletteObject> { GameDatabase.currentPalette };
        // The first palette plus three loads must give four distinct palettes, which empties the
        // unused list.
        for (int i = 0; i < 3; i++)
        {
            Go("Level01");
            seen.Add(GameDatabase.currentPalette);
        }
        Assert.Equal(4, seen.Distinct().Count());
        Assert.Empty(db.newPalettes);
        // Once the list is empty, the next load refills it and takes one, which leaves four.
        Go("Level01");
        Assert.Equal(4, db.newPalettes.Count);
        Color[] colors = GameDatabase.currentPalette.colors;
        // Palette slots map to elements: 3 colours the scenery, 0 the text and 4 the camera
        // background.
        Assert.Equal(colors[3], Get<SpriteRenderer>("Scenery").color);
        Assert.Equal(colors[0], Get<TextMesh>("Text").color);
        Assert.Equal(colors[4], Camera.main.backgroundColor);
        Do("wait 110");
        Assert.Equal("Palette #" + GameDatabase.currentPalette.name, Get<Text>("Label").text);
        Assert.Same(GameDatabase.currentPalette.themeTune, Get<AudioSource>("Theme").playing);
        Assert.True(Get<AudioSource>("Theme").volume >= 1);
        // An override of 2 selects newPalettes[1]. That load leaves three unused palettes, and the
        // three loads after it empty the list again.
        db.paletteOverride = 2;
        PaletteObject second = db.newPalettes[1];
        Go("Level01");
        Assert.Same(second, GameDatabase.currentPalette);
        for (int i = 0; i < 3; i++) Go("Level01");
        Assert.Empty(db.newPalettes);
    }

    [Fact]
    public void OneFadeAtATimeLowersTheSoundAndLoadsTheScene()
    {
        // The second request comes while the first is still running, so only one canvas appears
        // and the first target, Level04, wins.
        FadeUtility.fadeToScene("Level04");
        FadeUtility.fadeToScene("Level06");
        Do("wait 20");
        Assert.Single(All("FadeCanvas"));
        Assert.True(AudioListener.volume < 1);
        Do("wait 60");
        Assert.Equal("Level04", Player.scene);
        // When the fade finishes, the volume it lowered is back at about full and its canvas is
        // gone.
        Assert.True(AudioListener.volume > 0.99f);
        Assert.Empty(All("FadeCanvas"));
    }

    [Fact]
    public void TheSpeedOverloadsSetTheWipesSpeed()
    {
        FadeUtility.fadeToScene("Level04");
        int plain = FramesUntil(() => Player.scene == "Level04");
        // These frames let the first fade finish before the slow one starts.
        Do("wait 60");
        FadeUtility.fadeToScene("Level06", 0.02f);
        // A speed of 0.02 must take more than three times the frames of the default speed.
        Assert.True(FramesUntil(() => Player.scene == "Level06") > plain * 3);
    }

    [Fact]
    public void ThePositionOverloadsPlaceThePlayer()
    {
        FadeUtility.fadeToScene("Level04", new Vector3(2, 1, 3));
        FramesUntil(() => Player.Find("Player") != null);
        Assert.Equal("Level04", Player.scene);
        Assert.Equal(new Vector3(2, 1, 3), Player.Find("Player").transform.position);
        Do("wait 5");
        // Five frames later there is still one player, so the placed player is not duplicated.
        Assert.Single(All("Player"));
    }

    [Fact]
    public void AConversationTypesTalksAndMovesOn()
    {
        Go("Level01");
        var talk = Get<ConversationManager>("Conversation");
        Do("wait 10");
        // After ten frames only the first five characters are typed, and the left head is the one
        // talking.
        Assert.Equal(talk.conversationTexts[0].Substring(0, 5), talk.text.text);
        Assert.True(talk.leftHead.talking);
        Assert.False(talk.rightHead.talking);
        Do("click", "wait 5");
        Assert.StartsWith(talk.text.text, talk.conversationTexts[1]);
        Assert.True(talk.rightHead.talking);
        Assert.False(talk.leftHead.talking);
        // Two more clicks end the conversation, and the 120 frames cover the fade to Level02. In
        // Level11 the conversation's end quits instead.
        Do("click", "click", "wait 120");
        Assert.Equal("Level02", Player.scene);
        Go("Level11");
        Do("click", "click", "click");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void ATalkingHeadBlinksAlongItsCurve()
    {
        Go("Level01");
        Transform eye = Get<TalkingHead>("LeftHead").faceComponent[0].transform;
        float lowest = 1;
        for (int i = 0; i < 300; i++)
        {
            Do("wait");
            // Tracks the smallest vertical eye scale over 300 frames. A value under 0.1 means the
            // eye closed, and it must be fully open again at the end.
            lowest = Math.Min(lowest, eye.localScale.y);
        }
        Assert.True(lowest < 0.1f);
        Assert.Equal(1, eye.localScale.y);
    }

    [Fact]
    public void TheCigaretteHeldAtTheMouthBurnsDown()
    {
        Go("Level02");
        // The cigarette is pressed, then carried to the mouth and held there for 60 frames.
        Do("point Cigarette", "wait 20", "press", "point Mouth", "wait 60");
        Assert.True(Get<CigaretteLogistics>("Cigarette").progress < 100);
        Assert.True(Get<TalkingHead>("Dylan").talking);
        Assert.NotEmpty(All("Smoke"));
        Do("wait 150");
        Assert.Equal("Level03", Player.scene);
    }

    [Fact]
    public void FiftyClicksOnGregMoveOn()
    {
        Go("Level04");
        Do("point Greg");
        // 49 clicks, even with 100 frames of waiting, must not end the level; the 50th does.
        for (int i = 0; i < 49; i++) Do("click");
        Do("wait 100");
        Assert.Equal("Level04", Player.scene);
        Do("click", "wait 100");
        Assert.Equal("Level05", Player.scene);
    }

    [Fact]
    public void DylanCollectsSixOrgans()
    {
        Go("Level06");
        Vector3 start = Player.Find("Organ6").transform.position;
        for (int i = 1; i <= 6; i++)
        {
            // Fifteen frames on an organ must remove it and play the "pickup" clip.
            Do("point Organ" + i, "wait 15");
            Assert.Null(Player.Find("Organ" + i));
            Assert.Contains(All("AudioPlayer"), a => a.GetComponent<AudioSource>().playing.name == "pickup");
            // After the first pickup, Organ6 must have moved by between 0.01 and 0.3.
            if (i == 1) Assert.InRange((Player.Find("Organ6").transform.position - start).magnitude, 0.01f, 0.3f);
        }
        Do("wait 100");
        Assert.Equal("Level07", Player.scene);
    }

    [Fact]
    public void TenClicksCorruptDylan()
    {
        Go("Level08");
        Do("point Dylan");
        for (int i = 0; i < 10; i++) Do("click");
        // Each click must start its own sound and add its own copy, ten of each.
        Assert.Equal(10, All("AudioPlayer").Count(a => a.GetComponent<AudioSource>().isPlaying));
        GameObject[] copies = All("CorruptedDylan");
        Assert.Equal(10, copies.Length);
        Vector3 scale = copies[0].transform.localScale;
        Do("wait");
        // A copy's scale must change within one frame.
        Assert.NotEqual(scale, copies[0].transform.localScale);
        Do("wait 100");
        Assert.Equal("Level09", Player.scene);
    }

    [Fact]
    public void WalkingReachesTheFinishAndFallingRespawns()
    {
        Go("Level10");
        Transform player = Player.Find("Player").transform;
        Vector3 start = player.position;
        // Walking backward for 60 frames must lead to a fall below -50 within 300 frames. The
        // player must then come back at the start height.
        Do("axis Vertical -1", "wait 60", "axis Vertical 0");
        Assert.True(FramesUntil(() => player.position.y < -50) < 300);
        FramesUntil(() => player.position.y > 0);
        Assert.Equal(start.y, player.position.y);
        // The null check allows AudioPlayers that have no clip.
        Assert.Contains(All("AudioPlayer"), a => a.GetComponent<AudioSource>().playing?.name == "agony");
        Do("axis Vertical 1", "wait 300");
        Assert.Equal("Level11", Player.scene);
    }

    [Fact]
    public void ThePoolReusesGrowsAndRefuses()
    {
        ObjectPool pool = ObjectPool.cur_pool;
        GameObject first = pool.Spawn(1, Vector3.one, Quaternion.identity);
        // The first spawn of type 1 returns the first object in that type's list.
        Assert.Same(pool.objectLists[1][0], first);
        for (int i = 0; i < 4; i++) pool.Spawn(1, Vector3.one, Quaternion.identity);
        // Four more spawns grow the list to five objects.
        Assert.Equal(5, pool.objectLists[1].Count);
        pool.Destroy(first);
        // A destroyed object goes back to the pool, and the next spawn of its type hands the same
        // object out again.
        Assert.Same(first, pool.Spawn(1, Vector3.one, Quaternion.identity));
        // Type 3 gives null rather than an object.
        Assert.Null(pool.Spawn(3, Vector3.one, Quaternion.identity));
        pool.PlaySound(new AudioClip { name = "tick", length = 0.1f });
        // PlaySound must make exactly one object of list 0 active. With a 0.1-second clip it must
        // be inactive again after ten frames.
        GameObject player = pool.objectLists[0].Single(a => a.activeSelf);
        Do("wait 10");
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void EscapeQuits()
    {
        Go("Level04");
        Do("key Escape");
        Assert.True(Application.quitting);
    }
}
