// What levels 042 to 061 need in the scene beyond blank placeholders: positions, colliders,
// limits and tags that their play depends on.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Each lambda casts its Level to the manager type named by its key, so the key and the type
    /// must agree.
    /// </summary>
    static partial void Setups042To061()
    {
        Setups["Level_042_manager"] = l =>
        {
            var m = (Level_042_manager)l;
            // The tilt threshold is 0.8; the key sits at (0, -2), four units below titleKey at (0,
            // 2).
            m.tiltThreshold = 0.8f;
            m.key.transform.localPosition = new Vector2(0, -2);
            m.titleKey.transform.localPosition = new Vector2(0, 2);
        };
        Setups["Level_046_manager"] = l =>
        {
            var m = (Level_046_manager)l;
            // The elephant, tagged "object", starts at (-2, 0), four units left of the 1 by 1 box
            // trigger added at (2, 0).
            m.elephant.tag = "object";
            m.elephant.transform.localPosition = new Vector2(-2, 0);
            Box(m.elephant.gameObject, 2, 2);
            var elephant = m.elephant.gameObject.AddComponent<Level_046_elephant>();
            elephant.canMove = elephant.resetPositionAfterCancel = true;
            Box(Child(l.gameObject, "box", new Vector2(2, 0)), 1, 1, true).gameObject.AddComponent<Level_046_box>();
        };
        Setups["Level_048_manager"] = l =>
        {
            var m = (Level_048_manager)l;
            // The two colliders are placed apart: markCollider at (-2, 0), titleCollider at (2,
            // 2).
            m.markCollider.transform.localPosition = new Vector2(-2, 0);
            m.titleCollider.transform.localPosition = new Vector2(2, 2);
        };
        Setups["Level_051_manager"] = l =>
        {
            var m = (Level_051_manager)l;
            GameObject mark = m.mark.gameObject;
            // The mark starts at (0, -3), five units below finalPos at (0, 2).
            mark.transform.localPosition = new Vector2(0, -3);
            Box(mark, 1, 1);
            Mover<MovableCollider>(mark, "object");
            m.finalPos = new Vector2(0, 2);
            m.finalScale = new Vector2(0.5f, 0.5f);
            // The clock trigger is centred on finalPos, so its 2 by 2 area spans x -1 to 1 and y 1
            // to 3 around the mark's target.
            Box(Child(l.gameObject, "clock", m.finalPos), 2, 2, true).gameObject.AddComponent<Level_051_clock_collider>();
        };
        // Four places in a row, the first two holding apples; two moves fill the last two.
        Unset.Add("Level_052_apple.place");
        Setups["Level_052_manager"] = l =>
        {
            var places = new Level_052_place[4];
            for (int i = 0; i < 4; i++)
            {
                // Places go at x = 3i - 4.5, that is -4.5, -1.5, 1.5 and 4.5, three apart; places
                // 0 and 1 start full.
                places[i] = Box(Child(l.gameObject, "place" + i, new Vector2(3 * i - 4.5f, 0)), 1, 1, true).gameObject.AddComponent<Level_052_place>();
                places[i].isFull = i < 2;
            }
            for (int i = 0; i < 2; i++) // after the places, so an apple lies on top of any place
            {
                // Each apple starts on the position of place 0 or 1 and keeps that place as
                // firstPlace; its 0.8 box is smaller than the places' 1 by 1 triggers.
                GameObject apple = Child(l.gameObject, "apple" + i, places[i].transform.localPosition);
                apple.tag = "object";
                Box(apple, 0.8f, 0.8f);
                var a = apple.AddComponent<Level_052_apple>();
                a.canMove = true;
                a.firstPlace = places[i];
            }
            ((Level_052_manager)l).placesToFill = new[] { places[2], places[3] };
        };
        // The match (tag "title") is struck along the box; its flame (tag "object") lights the candle.
        Setups["Level_054_manager"] = l =>
        {
            GameObject box = ((Level_054_manager)l).matchBox.gameObject;
            // The striking box lies at (-2, -2), three wide and one high, so it spans x -3.5 to
            // -0.5; the match starts clear of it at (2, -2).
            box.transform.localPosition = new Vector2(-2, -2);
            Box(box, 3, 1, true);
            var matchBox = box.AddComponent<Level_054_matchBox>();
            GameObject match = Child(l.gameObject, "match", new Vector2(2, -2));
            Box(match, 0.4f, 2);
            Mover<MovableCollider>(match, "title");
            // The flame sits 1.2 above the match's centre, past the top of its 2-high box at 1,
            // and starts hidden.
            matchBox.matchFlame = Child(match, "matchFlame", new Vector2(0, 1.2f));
            matchBox.matchFlame.tag = "object";
            Box(matchBox.matchFlame, 0.4f, 0.4f);
            matchBox.matchFlame.SetActive(false);
            // The candle trigger at (0, 2) is given the match object itself.
            Box(Child(l.gameObject, "candle", new Vector2(0, 2)), 1, 1, true).gameObject.AddComponent<Level_054_candle>().match = match;
        };
        Unset.Add("Level_055_match.place");
        Setups["Level_055_manager"] = l =>
        {
            // The match starts at (-2, -2), movable, with zRotation 90; its place trigger is at
            // (2, 1).
            GameObject match = Child(l.gameObject, "match", new Vector2(-2, -2));
            match.tag = "object";
            Box(match, 0.4f, 2);
            var m = match.AddComponent<Level_055_match>();
            m.canMove = true;
            m.zRotation = 90;
            Box(Child(l.gameObject, "place", new Vector2(2, 1)), 1, 1, true).gameObject.AddComponent<Level_055_place>();
        };
        // The title and the elephant hide behind the right and the left edge.
        Setups["Level_059_manager"] = l =>
        {
            // Both start at x = 0: the title at y = 2 tagged "title", the elephant at y = -2
            // tagged "object".
            foreach (var (name, tag, y) in new[] { ("title", "title", 2f), ("elephant", "object", -2f) })
            {
                GameObject go = Child(l.gameObject, name, new Vector2(0, y));
                Box(go, 1, 1);
                Mover<MovableCollider>(go, tag);
            }
            // The edge triggers at x = -3 and 3 are 6 high, spanning y -3 to 3, which covers both
            // rows; xPosition is -1 for the left edge and 1 for the right.
            foreach (int side in new[] { -1, 1 })
                Box(Child(l.gameObject, "edge" + side, new Vector2(3 * side, 0)), 1, 6, true).gameObject.AddComponent<Level_059_collider>().xPosition = side;
        };
        Setups["Level_060_manager"] = l =>
        {
            var m = (Level_060_manager)l;
            var white = m.whiteEgg.gameObject.AddComponent<Level_060_egg>();
            var brown = m.brownEgg.gameObject.AddComponent<Level_060_egg>();
            white.transform.localPosition = new Vector2(-2, 0);
            brown.transform.localPosition = new Vector2(2, 0);
            // Only the white egg gets eggNumber 1; the brown egg keeps the default 0.
            white.eggNumber = 1;
            // Each egg refers to the other; they start at (-2, 0) and (2, 0), and both can move.
            white.otherEgg = brown;
            brown.otherEgg = white;
            white.canMove = brown.canMove = true;
        };
    }
}
