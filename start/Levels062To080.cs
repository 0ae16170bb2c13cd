// What levels 062 to 080 need in the scene beyond blank placeholders: positions, colliders,
// limits and tags that their play depends on.
using System;
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Each lambda casts its Level to the manager type its key names; several also start objects
    /// hidden with SetActive(false).
    /// </summary>
    static partial void Setups062To080()
    {
        Setups["Level_062_manager"] = l =>
        {
            var m = (Level_062_manager)l;
            m.eyes.transform.localPosition = new Vector2(0, 2);
            m.chocolate.transform.localPosition = new Vector2(0, -2);
        };
        Setups["Level_063_manager"] = l =>
        {
            var m = (Level_063_manager)l;
            // The baby gets a MovableCollider, the shake threshold is 2, and confusedBaby starts
            // hidden.
            m.baby.gameObject.AddComponent<MovableCollider>();
            m.shakeDetectionThreshold = 2;
            m.confusedBaby.SetActive(false);
        };
        Setups["Level_064_manager"] = l =>
        {
            var m = (Level_064_manager)l;
            Box(m.ghost.gameObject, 1, 1);
            // The ghost moves at speed 2; its limit pairs are -4 and 4 for x and -6 and 6 for y,
            // and ghostCaughtYou starts hidden.
            m.speed = 2;
            m.xLimit = new Vector2(-4, 4);
            m.yLimit = new Vector2(-6, 6);
            m.ghostCaughtYou.SetActive(false);
        };
        Setups["Level_065_manager"] = l =>
        {
            var m = (Level_065_manager)l;
            m.plug.tag = "object";
            Box(m.plug.gameObject, 1, 1);
            var plug = m.plug.gameObject.AddComponent<MovableCollider>();
            // The plug, tagged "object", is movable but set to move only vertically, within the
            // limits set next.
            plug.canMove = plug.haveVerticalLimit = plug.moveJustVertically = true;
            // The limits line up with the sockets: firstTopLimit 3 is topSocket's height,
            // secondTopLimit -1 is finalCollider's, and bottomLimit -5 lies below bottomSocket at
            // -3.
            m.firstTopLimit = 3;
            m.secondTopLimit = -1;
            m.bottomLimit = -5;
            m.animateMoveSpeed = 5;
            m.topSocket.transform.localPosition = new Vector2(0, 3);
            Box(m.topSocket.gameObject, 1, 1, true);
            Box(Child(l.gameObject, "bottomSocket", new Vector2(0, -3)), 1, 1, true).gameObject.AddComponent<Level_065_bottom_collider>();
            m.finalCollider.transform.localPosition = new Vector2(0, -1);
            Box(m.finalCollider, 1, 1, true).gameObject.AddComponent<Level_065_final_collider>();
            m.finalCollider.SetActive(false);
            m.wireCutted.SetActive(false);
        };
        Setups["Level_066_manager"] = l => Child(l.gameObject, "heart").AddComponent<Level_066_heart>().speed = 90;
        Setups["Level_067_manager"] = l =>
        {
            var m = (Level_067_manager)l;
            // grave at (-3, -3) and coffin at (3, -3) share the bottom row; home, NooooLeft and
            // NooooRight start hidden.
            m.grave.transform.localPosition = new Vector2(-3, -3);
            m.coffin.transform.localPosition = new Vector2(3, -3);
            foreach (GameObject g in new[] { m.home, m.NooooLeft, m.NooooRight }) g.SetActive(false);
        };
        Setups["Level_068_manager"] = l =>
        {
            var m = (Level_068_manager)l;
            // Array.Resize keeps the existing entries and pads with nulls, or creates the array
            // when it is null; every slot must hold an object before the loop reads places[i].
            Array.Resize(ref m.places, 9);
            Fill(l.gameObject);
            for (int i = 0; i < 9; i++)
            {
                // Slots run at x = 2i - 8, from -8 to 8 on y = 2, so slot 0 is at -8 and slot 8 at
                // 8.
                m.places[i].transform.localPosition = new Vector2(2 * i - 8, 2); // a digit on a slot touches no other
                Box(m.places[i].gameObject, 0.8f, 0.8f, true);
                // Digits 1 to 9 start in a row at x = i - 4, from -4 to 4 on y = -3; digit 1, at
                // -4, lies under slot 2, also at -4.
                var digit = Box(Child(l.gameObject, "digit" + (i + 1), new Vector2(i - 4, -3)), 0.8f, 0.8f).gameObject.AddComponent<Level_068_digit>();
                digit.tag = "object";
                digit.digit = i + 1;
                digit.canMove = true;
            }
        };
        Setups["Level_071_manager"] = l =>
        {
            var m = (Level_071_manager)l;
            GameObject[] breads = { m.breadLeft, m.breadRight };
            for (int i = 0; i < 2; i++)
            {
                // The breads start at x = -2 and 2 (4i - 2), each tagged "object" and movable,
                // with pos 0 for the left bread and 1 for the right.
                breads[i].tag = "object";
                breads[i].transform.localPosition = new Vector2(4 * i - 2, 0);
                Box(breads[i], 1, 1, true);
                var bread = breads[i].AddComponent<Level_071_bread>();
                bread.pos = i;
                bread.canMove = true;
            }
            m.bigBreadLeft.SetActive(false);
            m.bigBreadRight.SetActive(false);
        };
        Setups["Level_072_manager"] = l =>
        {
            var m = (Level_072_manager)l;
            // The curtain box is 6 by 4; openDistance is 2, and the end points on the left and
            // right are -4 and 4.
            Box(m.curtainCollider.gameObject, 6, 4);
            m.openDistance = 2;
            m.leftFinalPos = -4;
            m.rightFinalPos = 4;
            m.timeForSunrise = 1;
            MovableCollider[] props = { m.sleepGirl, m.waterBucket, m.baseballBat };
            for (int i = 0; i < 3; i++)
            {
                // sleepGirl, waterBucket and baseballBat go at x = -3, 0 and 3 on y = -4, each
                // with showErrorOnClick set.
                props[i].transform.localPosition = new Vector2(3 * i - 3, -4);
                Box(props[i].gameObject, 1, 1);
                props[i].showErrorOnClick = true;
            }
            m.levelSunriseAnimator.gameObject.AddComponent<Level_072_animator>();
            m.awakeFace.SetActive(false);
        };
        Setups["Level_073_manager"] = l =>
        {
            var m = (Level_073_manager)l;
            m.batCollider.transform.localPosition = new Vector2(0, 2);
            // The wing colliders flank the bat 1.5 to either side of its x = 0, all at y = 2; the
            // tree is below them at (0, -3).
            m.leftWingCldr.transform.localPosition = new Vector2(-1.5f, 2);
            m.rightWingCldr.transform.localPosition = new Vector2(1.5f, 2);
            m.treeCollider.transform.localPosition = new Vector2(0, -3);
        };
        Setups["Level_074_manager"] = l =>
        {
            var m = (Level_074_manager)l;
            Collider2D[] options = { m.redOption, m.blueOption, m.greenOption };
            for (int i = 0; i < 3; i++)
            {
                // Options go at x = -3, 0 and 3 on y = -3 and start hidden.
                options[i].transform.localPosition = new Vector2(3 * i - 3, -3);
                options[i].gameObject.SetActive(false);
            }
            m.bigCircleCollider.transform.localPosition = new Vector2(0, 3);
            m.redColor = new Color(1, 0, 0);
            m.blueColor = new Color(0, 0, 1);
            m.greenColor = new Color(0, 1, 0);
            m.blackColor = new Color(0, 0, 0);
            m.whatIsColor.SetActive(false);
            m.pressCloser.SetActive(false);
        };
        Setups["Level_075_manager"] = l =>
        {
            var m = (Level_075_manager)l;
            // Three explosion slots; all of them must hold an object before the foreach below
            // calls SetActive on each.
            Array.Resize(ref m.explosions, 3);
            Fill(l.gameObject);
            m.tubeDoor.transform.localPosition = new Vector2(0, 2);
            m.shakeDetectionThreshold = 2;
            foreach (GameObject g in m.explosions) g.SetActive(false);
            m.mixed.SetActive(false);
            m.dropped.SetActive(false);
        };
        Setups["Level_077_manager"] = l =>
        {
            var m = (Level_077_manager)l;
            Array.Resize(ref m.places, 3);
            Array.Resize(ref m.lights, 3);
            Fill(l.gameObject);
            for (int i = 0; i < 3; i++)
            {
                // Places sit at x = -2, 0 and 2 on y = 2, and the lights at the same x on y = -3,
                // so light i starts under place i.
                m.places[i].transform.localPosition = new Vector2(2 * i - 2, 2);
                Box(m.places[i].gameObject, 0.8f, 0.8f, true);
                m.lights[i].transform.localPosition = new Vector2(2 * i - 2, -3);
                Box(m.lights[i].gameObject, 0.8f, 0.8f);
                m.lights[i].tag = "object";
                m.lights[i].digit = i;
                m.lights[i].canMove = true;
            }
        };
        // The typed answer is mirrored into the text view, as the inspector wires the field.
        Setups["Level_078_manager"] = l => ((Level_078_manager)l).input.onValueChanged.AddPersistentListener(l, "OnInputValueChanged");
        Setups["Level_079_manager"] = l => Array.Resize(ref ((Level_079_manager)l).matches, 7);
        Setups["Level_080_manager"] = l =>
        {
            var m = (Level_080_manager)l;
            Box(m.diceLeft.gameObject, 1, 1);
            // diceLeft is made movable through Mover with no tag given; diceRight sits at (2, 0).
            Mover<MovableCollider>(m.diceLeft.gameObject);
            m.diceRight.transform.localPosition = new Vector2(2, 0);
        };
    }
}
