// What levels 001 to 021 need in the scene beyond blank placeholders: positions, colliders,
// limits and tags that their play depends on.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Each entry is keyed by a manager's type name and casts its Level argument to that type, so a
    /// key paired with the wrong type throws InvalidCastException when its setup runs.
    /// </summary>
    static partial void Setups001To021()
    {
        // Four objects and the title to drag into the box (a trigger) below them.
        Setups["Dalreza_Level_00_manager"] = l =>
        {
            var m = (Dalreza_Level_00_manager)l;
            // The box sits at (0, -3) and is two units across, so a drag from the row at y = 3
            // moves down into it.
            m.box.transform.localPosition = new Vector2(0, -3);
            Box(m.box.gameObject, 2, 2, true);
            m.box.gameObject.AddComponent<Dalreza_Level_00_box>();
            m.inBoxObjects = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Indices 0 to 3 make new objects at x = -3 + 2i, that is -3, -1, 1 and 3 on y =
                // 3; index 4 reuses the title animator's object.
                GameObject go = i < 4 ? Child(l.gameObject, "object" + i, new Vector2(-3 + 2 * i, 3)) : m.titleAnimator.gameObject;
                go.tag = i < 4 ? "object" : "title";
                Box(go, 1, 1);
                var o = go.AddComponent<Dalreza_Level_00_object>();
                o.objectNumber = i;
                // Only index 4, the title, is marked as title text, and only it is tagged "title"
                // rather than "object".
                o.isTitleText = i == 4;
                o.colliderSizeX = o.colliderSizeY = 1;
            }
            // The title goes to y = 5, two units above the row of objects.
            m.titleAnimator.transform.localPosition = new Vector2(0, 5);
        };
        Setups["Dalreza_Level_004_manager"] = l => ((Dalreza_Level_004_manager)l).guideDialog.SetActive(false);
        Setups["Dalreza_Level_025_manager"] = l => Box(Child(l.gameObject, "drink", new Vector2(0, -3)), 1, 1).gameObject.AddComponent<Dalreza_Level_025_drink>();

        // Good mice run left along y = 1, bad ones right along y = -1; the question mouse sits still.
        Setups["Level_007_manager"] = l =>
        {
            var m = (Level_007_manager)l;
            Level_007_mouse good = m.goodMouses[0], bad = m.badMouses[0];
            // Only the first entry of each array is set. The good mouse starts at x = 4 and runs
            // left to -4. The bad mouse's isGoingLeft is not set; it starts at -4 with finalPos 4.
            // The two mice are on separate rows.
            good.isGoingLeft = true;
            good.finalPos = -4;
            good.transform.localPosition = new Vector2(4, 1);
            bad.finalPos = 4;
            bad.transform.localPosition = new Vector2(-4, -1);
            // The question mouse is added at (0, 3), above both rows.
            var question = Child(l.gameObject, "questionMouse", new Vector2(0, 3)).AddComponent<Level_007_mouse>();
            question.isGoingLeft = question.isQuestionMouse = true;
            foreach (var mouse in new[] { good, bad, question }) Box(mouse.gameObject, 1, 1);
        };
        Setups["Level_010_manager"] = l =>
        {
            // typeof(Image) is passed in, and an Image needs a RectTransform, which the cast on
            // the next line relies on; default puts the object at (0, 0).
            var scratch = Child(l.gameObject, "scratch", default, typeof(Image));
            ((RectTransform)scratch.transform).sizeDelta = new Vector2(4, 4);
            scratch.AddComponent<Level_010_scratch>();
        };
        Setups["Level_011_manager"] = l => Box(Child(l.gameObject, "pinch"), 2, 1).gameObject.AddComponent<Level_011_pinch>();
        Setups["Level_012_manager"] = l => ((Level_012_manager)l).shakeDetectionThreshold = 2;
        Setups["Level_014_manager"] = l =>
        {
            var m = (Level_014_manager)l;
            m.box.transform.localPosition = new Vector2(2, -2);
            Box(m.box.gameObject, 2, 2, true);
            m.box.gameObject.AddComponent<Level_014_box>();
            m.everything.transform.localPosition = new Vector2(-2, -2);
            m.everything.tag = "title";
            Box(m.everything, 1, 1);
            m.everything.AddComponent<Level_014_drag_objects>();
        };
        // Three candles in a row above the match; the match's flame (tag "object") lights them.
        Setups["Level_015_manager"] = l =>
        {
            var m = (Level_015_manager)l;
            // The match stands at (0, -3); its flame child sits 0.6 above the match's centre, just
            // past the top of its 1-high box.
            m.matchStick.transform.localPosition = new Vector2(0, -3);
            Box(m.matchStick, 0.4f, 1);
            m.matchStick.AddComponent<Level_015_match>();
            var head = Child(m.matchStick, "flame", new Vector2(0, 0.6f));
            head.tag = "object";
            Box(head, 0.3f, 0.3f);
            head.AddComponent<Level_015_flame>();
            m.flames = new GameObject[3];
            // Candles go at x = -2, 0 and 2 on y = 1; each candle's flame child sits 1.2 above the
            // candle's centre, beyond the top of the 2-high box at 1.
            for (int i = 0; i < 3; i++)
            {
                var candle = Child(l.gameObject, "candle" + i, new Vector2(-2 + 2 * i, 1));
                Box(candle, 1, 2, true);
                // The assignment yields the new flame object, so the candle's flame and
                // m.flames[i] hold the same object; each starts hidden and records its index 0 to
                // 2 in position.
                m.flames[i] = candle.AddComponent<Level_015_candle>().flame = Child(candle, "flame", new Vector2(0, 1.2f));
                var flame = m.flames[i].AddComponent<Level_015_flame>();
                flame.position = i;
                flame.isOnCake = true;
                m.flames[i].SetActive(false);
            }
        };
        Setups["Level_016_manager"] = l => ((Level_016_manager)l).buttons = new Button[6];
        Setups["Level_017_manager"] = l =>
        {
            var m = (Level_017_manager)l;
            // motherHand is placed at x = -1 and wifeHand at x = 1, side by side on y = -1.
            m.motherHand.transform.localPosition = new Vector2(-1, -1);
            m.wifeHand.transform.localPosition = new Vector2(1, -1);
        };
        Setups["Level_018_manager"] = l =>
        {
            var m = (Level_018_manager)l;
            m.lightBulbs = new Image[3];
            m.light03.transform.localPosition = new Vector2(-2, 2);
            m.light03.gameObject.AddComponent<Button>();
            // Four switches at x = 2i - 3, that is -3, -1, 1 and 3 on y = -2, each given its index
            // through position.
            for (int i = 0; i < 4; i++)
                Box(Child(l.gameObject, "switch" + i, new Vector2(2 * i - 3, -2)), 1, 1).gameObject.AddComponent<Level_018_switch>().position = i;
        };
        Setups["Level_020_manager"] = l => ((Level_020_manager)l).shakeDetectionThreshold = 2;
        Setups["Level_021_manager"] = l => ((Level_021_manager)l).boxes = new GameObject[5];
    }
}
