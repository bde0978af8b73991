// Stands in for the Unity scenes and prefabs, which are not part of these sources: lays out each scene with the
// objects and inspector values that the scripts look up. The art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// The one sprite every Sprite object starts with; Register sets it first, before any scene or
    /// prefab is laid out.
    /// </summary>
    static Sprite blank;

    static Vector3 V(float x, float y, float z = 0) { return new Vector3(x, y, z); }

    static Sprite Art(string name) { return new Sprite { name = name }; }

    static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

    /// <summary>
    /// The parent is set before the position, so position is a world position: SetParent keeps the
    /// world place and the setter then turns it into the local one. A new object starts as a root
    /// in play until it gets a parent or is registered as an asset.
    /// </summary>
    static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null, params System.Type[] types)
    {
        var g = new GameObject(name, types) { tag = tag };
        if (parent != null) g.transform.SetParent(parent);
        g.transform.position = position;
        return g;
    }

    static GameObject Sprite(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        GameObject g = Make(name, position, tag, parent);
        g.AddComponent<SpriteRenderer>().sprite = blank;
        return g;
    }

    /// <summary>
    /// Registering takes a GameObject out of play with its children, so it only serves as a
    /// template to copy from and its scripts get no Start or Update.
    /// </summary>
    static GameObject Asset(string path, GameObject g)
    {
        Resources.Register(path, g);
        return g;
    }

    public static void Register()
    {
        blank = Art("blank");
        // Five palettes named 1 to 5, each with a 60-second theme and five colours whose red falls
        // and blue rises with the palette number while green rises with the index; palette 2,
        // colour 3 is (0.3, 0.6, 0.7).
        List<PaletteObject> palettes = Enumerable.Range(1, 5).Select(i => new PaletteObject
        {
            name = i.ToString(),
            themeTune = Clip("Theme" + i, 60),
            colors = Enumerable.Range(0, 5).Select(j => new Color(i * 0.15f, j * 0.2f, 1 - i * 0.15f)).ToArray()
        }).ToList();

        // Prefabs are built here, outside every scene, so scene loads, which only unload roots in
        // play, never remove them.
        GameObject banner = Asset("Prefabs/PaletteDisplay", Make("PaletteDisplay", V(0, 0)));
        var display = banner.AddComponent<PaletteDisplayCanvas>();
        // The backdrop and its label are children of the banner, so copying the prefab copies them
        // too and the copied script's fields are pointed at those copies.
        display.uiTextBackdrop = (RectTransform)Make("Backdrop", V(0, 0), "Untagged", banner.transform, typeof(RectTransform), typeof(Image)).transform;
        display.uiText = Make("Label", V(0, 0), "Untagged", display.uiTextBackdrop, typeof(Text)).GetComponent<Text>();
        display.timer = 1.5f;

        GameObject fade = Asset("Prefabs/FadeCanvas", Make("FadeCanvas", V(0, 0)));
        var wipe = fade.AddComponent<FadeToSceneScript>();
        wipe.fadeImage = Make("Wipe", V(0, 0), "Untagged", fade.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        wipe.fadeRate = 0.1f;
        // The player template is registered as an asset and handed to the wipe; Level10 builds a
        // separate player with the same helper.
        wipe.playerPrefab = Asset("Prefabs/Player", FirstPersonPlayer(V(0, 1)));

        // The pool's array keeps this order: the AudioPlayer, then Smoke, then CorruptedDylan,
        // which alone gets SeizureObject below.
        GameObject[] pooled =
        {
            Asset("Prefabs/AudioPlayer", Make("AudioPlayer", V(0, 0), "Untagged", null, typeof(AudioSource), typeof(AudioPlayerDestroy))),
            Asset("Prefabs/Smoke", Sprite("Smoke", V(0, 0))),
            Asset("Prefabs/CorruptedDylan", Sprite("CorruptedDylan", V(0, 0)))
        };
        pooled[2].AddComponent<SeizureObject>();

        SceneManager.scenes["Preload"] = () =>
        {
            GameObject db = Make("Database", V(0, 0), "database");
            var data = db.AddComponent<GameDatabase>();
            data.paletteDisplayPrefab = banner;
            // A fresh list each time Preload is built, so adding or removing palettes during play
            // leaves the master list alone, though the palette objects themselves are shared.
            data.newPalettes = palettes.ToList();
            data.oldPalettes = new List<PaletteObject>();
            db.AddComponent<ObjectPool>().objects = pooled;
            Make("Preloader", V(0, 0)).AddComponent<SimplePreload>().titleScreen = "Title";
            Common();
        };
        SceneManager.scenes["Title"] = Title;
        // Odd levels 01 to 11 are conversations leading to the next even level; 11 is marked as
        // the end and leads back to Title. next and end are declared inside the loop so each
        // scene's lambda keeps its own values: Level03 gets Level04 and false.
        for (int i = 1; i <= 11; i += 2)
        {
            string next = i == 11 ? "Title" : "Level" + (i + 1).ToString("00");
            bool end = i == 11;
            SceneManager.scenes["Level" + i.ToString("00")] = () => Conversation(next, end);
        }
        // Even levels 02 to 10 each get their own game scene.
        SceneManager.scenes["Level02"] = Smoking;
        SceneManager.scenes["Level04"] = Greg;
        SceneManager.scenes["Level06"] = Organs;
        SceneManager.scenes["Level08"] = Corruption;
        SceneManager.scenes["Level10"] = FirstPerson;
    }

    /// <summary>What every scene has: a camera, the theme tune and a backdrop in the palette's colours.</summary>
    static void Common(bool camera = true)
    {
        // The camera sits at z -10 and the scenery at z 5, behind objects at z 0; FirstPerson
        // leaves the camera out because its player carries one.
        if (camera) Make("Main Camera", V(0, 0, -10), "MainCamera", null, typeof(Camera));
        Make("Theme", V(0, 0), "Untagged", null, typeof(AudioSource), typeof(ThemeTuneController));
        Sprite("Scenery", V(0, 0, 5), "fourth");
    }

    static void Title()
    {
        Common();
        GameObject title = Sprite("Title", V(0, 2), "second");
        var controller = title.AddComponent<TitleController>();
        // The subtitle is a child placed at world (0, 1), one unit below the title, and follows
        // the title when it moves.
        controller.subtitle = Make("Subtitle", V(0, 1), "first", title.transform, typeof(TextMesh)).GetComponent<TextMesh>();
        controller.shakeMag = 5;
        controller.shakeRate = 2;
        controller.bobMag = 0.2f;
        controller.bobRate = 1;
        Button("Play", -1, MainMenuButtons.buttonType.play).playScene = "Level01";
        Button("Exit", -3, MainMenuButtons.buttonType.exit);
    }

    static MainMenuButtons Button(string name, float y, MainMenuButtons.buttonType mode)
    {
        GameObject g = Make(name, V(0, y), "third", null, typeof(TextMesh));
        g.GetComponent<TextMesh>().text = name;
        // Hit when a point falls within 0.8 units of the button's centre, as Physics2D tests
        // circles; Play at y -1 and Exit at y -3 are two units apart, so their circles never
        // overlap.
        g.AddComponent<Collider2D>().radius = 0.8f;
        var button = g.AddComponent<MainMenuButtons>();
        button.buttonMode = mode;
        return button;
    }

    static TalkingHead Head(string name, Vector3 position)
    {
        GameObject g = Sprite(name, position);
        var head = g.AddComponent<TalkingHead>();
        head.setColors = head.wobbleParts = true;
        head.mouthOpen = Art("mouthOpen");
        head.mouthClosed = Art("mouthClosed");
        // Eyes at (-0.5, 0.5) and (0.5, 0.5) and lips at (0, -1) from the head, as its children; a
        // head at (-4, 1) has its lips at (-4, 0). The index also picks the part's name, so
        // offsets and names must stay in the same order.
        head.faceComponent = new[] { V(-0.5f, 0.5f), V(0.5f, 0.5f), V(0, -1) }.Select((offset, i) =>
        {
            GameObject part = Sprite(new[] { "EyeL", "EyeR", "Lips" }[i], position + offset, "Untagged", g.transform);
            return new TalkingHead.wobbleBit { transform = part.transform, renderer = part.GetComponent<SpriteRenderer>() };
        }).ToArray();
        // The curve reads 1 at 0 and at 0.2, and 0 at 0.1.
        head.blinkScaler = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.1f, 0), new Keyframe(0.2f, 1));
        head.blinkTimer = 2;
        return head;
    }

    static void Conversation(string next, bool end)
    {
        Common();
        var talk = Make("Conversation", V(0, 0)).AddComponent<ConversationManager>();
        talk.text = Make("Text", V(0, -3), "first", null, typeof(TextMesh)).GetComponent<TextMesh>();
        talk.leftHead = Head("LeftHead", V(-4, 1));
        talk.rightHead = Head("RightHead", V(4, 1));
        // Index 0 is the off-screen place, 8 units further out than index 1, where each head is
        // first put.
        talk.locationsLeft = new[] { Make("LeftOff", V(-12, 1)).transform, Make("LeftOn", V(-4, 1)).transform };
        talk.locationsRight = new[] { Make("RightOff", V(12, 1)).transform, Make("RightOn", V(4, 1)).transform };
        talk.conversationTexts = new[] { "Placeholder line one.", "Placeholder line two.", "Placeholder line three." };
        // One entry per line of conversationTexts, so the two arrays keep the same length.
        talk.talkOrder = new[] { false, true, false };
        talk.textSpeed = 0.5f;
        talk.levelToLoad = next;
        talk.end = end;
    }

    static void Smoking()
    {
        Common();
        var hand = Sprite("Hand", V(0, -3), "third").AddComponent<HandController>();
        hand.handOpen = Art("handOpen");
        hand.handClosed = Art("handClosed");
        GameObject cigarette = Sprite("Cigarette", V(-4, -2), "first");
        cigarette.AddComponent<CigaretteLogistics>();
        cigarette.AddComponent<Collider2D>();
        TalkingHead dylan = Head("Dylan", V(4, 1));
        // faceComponent[2] is the lips, so the mouth area sits on Dylan's lips: (4, 0) for a head
        // at (4, 1).
        var mouth = Make("Mouth", dylan.faceComponent[2].transform.position).AddComponent<MouthArea>();
        mouth.dylan = dylan;
        mouth.consumeID = 1;
        mouth.timer = 0.5f;
    }

    static void Greg()
    {
        Common();
        GameObject g = Make("Greg", V(0, 0));
        // The radius-2 circle at the origin covers the body and the bars at x -1, 0 and 1.
        g.AddComponent<Collider2D>().radius = 2;
        var greg = g.AddComponent<ClickOnGregRepeatedly>();
        greg.greg = Sprite("Body", V(0, 0), "third", g.transform).transform;
        greg.Obfuscate = new[] { -1f, 0, 1 }.Select(x => Sprite("Bar", V(x, 0.5f), "fifth", g.transform).transform).ToArray();
    }

    static void Organs()
    {
        Common();
        Sprite("Dylan", V(0, 0), "third").AddComponent<DylanCollectsOrgans>().pickupNoise = Clip("pickup", 0.5f);
        for (int i = 0; i < 6; i++)
        {
            // Six organs evenly round a circle of radius 4 about the origin, 1.047 radians (about
            // 60 degrees) apart: Organ2 sits near (2, 3.46).
            GameObject organ = Sprite("Organ" + (i + 1), V(4 * Mathf.Cos(i * 1.047f), 4 * Mathf.Sin(i * 1.047f)), "organ");
            organ.AddComponent<Collider2D>();
            var bob = organ.AddComponent<BobAndShake>();
            bob.bobPower = 0.3f;
            bob.shakePower = 10;
        }
    }

    static void Corruption()
    {
        Common();
        GameObject g = Sprite("Dylan", V(0, 0), "third");
        g.AddComponent<Collider2D>().radius = 2;
        var corrupt = g.AddComponent<CorruptDylan>();
        corrupt.aaah = Clip("aaah", 1);
        corrupt.corruptedID = 2;
    }

    static GameObject FirstPersonPlayer(Vector3 position)
    {
        GameObject player = Make("Player", position, "Player", null, typeof(CharacterController));
        // A 1 by 2 by 1 box, so placed at y 1 its bottom is at y 0.
        player.GetComponent<CharacterController>().size = V(1, 2, 1);
        var fps = player.AddComponent<FPSController>();
        fps.moveSpeed = 0.2f;
        fps.agony = Clip("agony", 2);
        // The camera is a child half a unit above the player's centre, so it moves with the
        // player.
        Make("Main Camera", position + V(0, 0.5f), "MainCamera", player.transform, typeof(Camera));
        return player;
    }

    static void FirstPerson()
    {
        Common(false);
        FirstPersonPlayer(V(0, 1));
        // Box centred at (0, -0.5, 7.5), 10 by 1 by 25: its top is at y 0 and it runs from x -5 to
        // 5 and z -5 to 20. Boxes overlap only strictly inside their summed half sizes, so the
        // player standing with its bottom at y 0 (1.5 apart in y, against a limit of 1.5) is not
        // blocked.
        Make("Ground", V(0, -0.5f, 7.5f), "Untagged", null, typeof(Collider)).GetComponent<Collider>().size = V(10, 1, 25);
        GameObject finish = Make("Finish", V(0, 1, 15), "Untagged", null, typeof(Collider), typeof(SkeletonFinish));
        // The player meets this trigger once it is under 1 unit from z 15 and under 2.5 units from
        // x 0, half their summed sizes; CharacterController.Move then sends OnTriggerEnter to
        // SkeletonFinish.
        finish.GetComponent<Collider>().size = V(4, 4, 1);
        finish.GetComponent<Collider>().isTrigger = true;
        finish.GetComponent<SkeletonFinish>().tagToSearch = "Player";
    }
}
