// What levels 081 to 099 need in the scene beyond blank placeholders: positions, colliders,
// limits and tags that their play depends on.
using System.Linq;
using UnityEngine;
using RTLTMPro;

public static partial class Scene
{
    /// <summary>
    /// Registers, by level class name, the steps BuildLevel runs on each level prefab after its
    /// first Fill. BuildLevel then fills the prefab again, so components, children and arrays made
    /// here get placeholders for whatever they leave empty.
    /// </summary>
    static partial void Setups081To099()
    {
        // The slot a donut or apple hovers is set by the slots' triggers, never in the scene.
        Unset.Add("Level_081_donut.place");
        // Without these entries the second Fill would give each donut and each apple made below a
        // new placeholder object as its place.
        Unset.Add("Level_088_apple.place");

        Setups["Level_081_manager"] = l =>
        {
            var m = (Level_081_manager)l;
            // placeRight and placeLeft already hold placeholders from the first Fill; Slot moves
            // each two units off centre, makes its 1x1 box a trigger and reuses the place script
            // already on it.
            var right = Slot<Level_081_place>(m.placeRight, new Vector2(2, 0));
            Slot<Level_081_place>(m.placeLeft, new Vector2(-2, 0));
            // The right slot starts full, and the donut is put at its x and y just below; only the
            // donut's z differs from the slot's.
            right.digit = 1;
            right.isFull = true;
            m.donut.transform.localPosition = new Vector3(2, 0, -.1f);
            // Mover tags the donut "object" and turns canMove on; the right slot is recorded as
            // its first place.
            var donut = Mover<Level_081_donut>(m.donut.gameObject, "object");
            donut.firstPlace = right;
            donut.haveMoveThreshold = true;
            // The donut starts on the right: the girl smiles, the boy cries; no menu is open.
            foreach (GameObject g in new[] { m.girlCry, m.boySmile, m.leftCopy, m.rightCopy, m.leftPaste, m.rightPaste, m.leftDonutPasted, m.rightDonutPasted })
                g.SetActive(false);
        };

        // The prompt (an arrow and a title) and the retry button show only when the level gives them.
        Setups["Level_082_manager"] = l =>
        {
            var m = (Level_082_manager)l;
            foreach (GameObject g in new[] { m.accordingTitle, m.oppositeTitle, m.redArrowRight, m.greenArrowRight, m.redArrowLeft, m.greenArrowLeft, m.retryButton })
                g.SetActive(false);
        };

        Setups["Level_084_manager"] = l =>
        {
            var m = (Level_084_manager)l;
            // The dice sit two units either side of the centre; the copy, paste and pasted-dice
            // objects start hidden.
            m.diceLeft.transform.localPosition = new Vector2(-2, 0);
            m.diceRight.transform.localPosition = new Vector2(2, 0);
            foreach (GameObject g in new[] { m.leftCopy, m.rightCopy, m.pasteButton, m.dice_06_pasted.gameObject }) g.SetActive(false);
        };

        Setups["Level_085_manager"] = l =>
        {
            var m = (Level_085_manager)l;
            // The level's own root gets an Animator here, because BuildLevel makes it bare and
            // only Child objects carry one.
            l.gameObject.AddComponent<Animator>();
            m.saltShaker.gameObject.AddComponent<Level_085_saltShaker>();
            m.saltShaker.transform.localPosition = new Vector2(1, 1);
            // The ladle gets a solid 1x1 box before Mover makes it draggable from (-1,-2).
            Box(m.ladle.gameObject, 1, 1);
            Mover<Level_085_ladle>(m.ladle.gameObject, "object");
            m.ladle.transform.localPosition = new Vector2(-1, -2);
            m.ladle.pickPos = new Vector2(1, -2);
            m.ladle.eatPos = new Vector2(-1, 0);
            // The pot sits at the pick position with a 1x1 trigger, so a ladle brought to (1,-2)
            // overlaps it: the pot's box spans x 0.5 to 1.5 and y -2.5 to -1.5.
            var pot = Child(l.gameObject, "pot", m.ladle.pickPos);
            Box(pot, 1, 1, true);
            pot.AddComponent<Level_085_pot>();
        };

        Setups["Level_086_manager"] = l =>
        {
            var m = (Level_086_manager)l;
            m.meRightHit.AddComponent<Level_086_hit>().isRight = true;
            m.meLeftHit.AddComponent<Level_086_hit>();
        };

        Setups["Level_087_manager"] = l =>
        {
            var m = (Level_087_manager)l;
            m.redBall.transform.localPosition = new Vector2(-1, 0);
            m.blueBall.transform.localPosition = new Vector2(1, 0);
            m.table.gameObject.AddComponent<Level_087_table>();
            // The dialog gets a solid 4x2 box and a draggable retry script, then starts hidden.
            Box(m.blockerDialog, 4, 2);
            m.blockerDialog.AddComponent<Level_087_retryDialog>().canMove = true;
            m.blockerDialog.SetActive(false);
        };

        Setups["Level_088_manager"] = l =>
        {
            var m = (Level_088_manager)l;
            // Three rows at y 2, 0 and -2 (from 2 - 2*i). Each row has an empty target slot at x 2
            // and a full start slot at x -2, and its apple starts on the start slot.
            m.placesToFill = new Level_088_place[3];
            for (int i = 0; i < 3; i++)
            {
                m.placesToFill[i] = Slot<Level_088_place>(Child(l.gameObject, "place" + i), new Vector2(2, 2 - 2 * i));
                var start = Slot<Level_088_place>(Child(l.gameObject, "start" + i), new Vector2(-2, 2 - 2 * i));
                start.isFull = true;
                // Each apple is made at its start slot's position, given a solid 1x1 box and
                // tagged "object", with that slot as its first place.
                var apple = Child(l.gameObject, "apple" + i, start.transform.localPosition);
                Box(apple, 1, 1);
                Mover<Level_088_apple>(apple, "object").firstPlace = start;
            }
        };

        Setups["Level_089_manager"] = l =>
        {
            var m = (Level_089_manager)l;
            Collider2D[] pots = { m.redColor, m.yellowColor, m.blueColor, m.apple, m.banana, m.watermelon };
            // A 3x2 grid: i % 3 picks x -2, 0 or 2, and the first three go to y 2, the rest to y
            // -2. For example, i = 4 (the banana) lands at (0,-2).
            for (int i = 0; i < 6; i++) pots[i].transform.localPosition = new Vector2(2 * (i % 3) - 2, i < 3 ? 2 : -2);
        };

        Setups["Level_090_manager"] = l =>
        {
            var m = (Level_090_manager)l;
            // Holes makes two solid 1x1 boxes at x -2 and 2 (4*i - 2). The two-element animator
            // array, set before the second Fill, keeps its length, so Fill gives both entries
            // placeholders.
            m.colliderMole = Holes(l);
            m.mole_animator = new Animator[2];
        };

        Setups["Level_091_manager"] = l =>
        {
            var m = (Level_091_manager)l;
            m.colliderMole = Holes(l);
            m.mole_animator = new Animator[2];
            m.frontHoles = new SpriteRenderer[2];
        };

        Setups["Level_092_manager"] = l => ((Level_092_manager)l).rabbitJumpPos = .6f;

        Setups["Level_093_manager"] = l =>
        {
            var m = (Level_093_manager)l;
            m.rabbitJumpPos = .6f;
            // The finish line is a solid, untagged 1x1 mover two units right of centre, holding
            // the rabbit.
            m.finishLineRabbit.localPosition = new Vector2(2, 0);
            Box(m.finishLineRabbit.gameObject, 1, 1);
            Mover<Level_093_finishLine>(m.finishLineRabbit.gameObject).rabbit = m.rabbit;
        };

        // The tortoise's longer way lets the rabbit win, with more hops than one full energy bar.
        Setups["Level_094_manager"] = l =>
        {
            var m = (Level_094_manager)l;
            m.rabbitJumpPos = .6f;
            m.tortoise.localPosition = new Vector2(-2, 0);
            m.rabbit.localPosition = new Vector2(-1, 0);
            // Changes to the slider's value call the manager's method by name, as a listener saved
            // in the scene would.
            m.energySlider.onValueChanged.AddPersistentListener(l, "OnEnergySliderValueChanged", false);
        };

        // A five-element array keeps its length through Fill, which gives each bee a placeholder;
        // left null, it would get only one.
        Setups["Level_095_manager"] = l => ((Level_095_manager)l).bees = new Transform[5];

        Setups["Level_096_manager"] = l => ((Level_096_manager)l).txtNumbers = new RTLTextMeshPro[4];

        Setups["Level_097_manager"] = l =>
        {
            // The trigger zone at (2,0) holds the match, a solid draggable tagged "object" that
            // starts at (-2,0).
            var zone = Child(l.gameObject, "leftMatchTrigger", new Vector2(2, 0));
            Box(zone, 1, 1, true);
            var match = Child(l.gameObject, "match", new Vector2(-2, 0));
            Box(match, 1, 1);
            zone.AddComponent<Level_097_leftMatchTrigger>().match = Mover<MovableCollider>(match, "object");
        };

        Setups["Level_099_manager"] = l =>
        {
            var egg = Child(l.gameObject, "egg", new Vector2(-2, -2));
            var chicken = Child(l.gameObject, "chicken", new Vector2(-2, 0));
            Box(egg, 1, 1);
            Box(chicken, 1, 1);
            // Zone makes each a new child with a 1x1 trigger at its position: hen at (2,2),
            // rooster at (2,-2), maze at (0,-3).
            var hen = Zone<Level_099_henCollider>(l, "hen", new Vector2(2, 2));
            var rooster = Zone<Level_099_rooster>(l, "rooster", new Vector2(2, -2));
            // The hen, the rooster and the maze share one egg mover. The chicken, tagged "title"
            // rather than "object", is shared by the hen and the rooster.
            hen.egg = rooster.egg = Zone<Level_099_maze>(l, "maze", new Vector2(0, -3)).egg = Mover<MovableCollider>(egg, "object");
            hen.chicken = rooster.chicken = Mover<MovableCollider>(chicken, "title");
        };
    }

    /// <summary>A slot: a trigger at a position, carrying its script.</summary>
    static T Slot<T>(Component at, Vector2 position) where T : Component => Slot<T>(at.gameObject, position);
    /// <summary>
    /// Moves the object, makes its 1x1 box a trigger and returns the T already on it (such as one a
    /// Fill placeholder got), or adds a new one.
    /// </summary>
    static T Slot<T>(GameObject go, Vector2 position) where T : Component
    {
        go.transform.localPosition = position;
        Box(go, 1, 1, true);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// The child is new and carries no T yet, so Slot adds one.
    /// </summary>
    static T Zone<T>(Level l, string name, Vector2 position) where T : Component => Slot<T>(Child(l.gameObject, name), position);

    /// <summary>Two mole holes, left and right.</summary>
    static Collider2D[] Holes(Level l) =>
        Enumerable.Range(0, 2).Select(i => (Collider2D)Box(Child(l.gameObject, "hole" + i, new Vector2(4 * i - 2, 0)), 1, 1)).ToArray();
}
