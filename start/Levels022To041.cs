// What levels 022 to 041 need in the scene beyond blank placeholders: positions, colliders,
// limits and tags that their play depends on.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static partial void Setups022To041()
    {
        // The mosquito (its collider on it, tagged for the killer) above the killer, whose trigger
        // is also the collider a tap on the killer hits.
        Setups["Level_023_manager"] = l =>
        {
            var m = (Level_023_manager)l;
            m.mosquitoFlying.transform.localPosition = new Vector2(0, 3);
            m.mosquitoFlyingCollider.transform.SetParent(m.mosquitoFlying.transform, false);
            m.mosquitoFlyingCollider.tag = "object";
            m.insectKillerClickCollider.transform.SetParent(m.insectKiller.transform, false);
            m.insectKillerClickCollider.isTrigger = true;
            m.insectKillerClickCollider.gameObject.AddComponent<Level_023_insect_killer>();
        };
        // A bird to drag.
        Setups["Level_025_manager"] = l =>
            Box(Child(l.gameObject, "bird", new Vector2(2, 2)), 1, 1).gameObject.AddComponent<Level_025_birds>();
        // Four balloons in a row (three to burst, one left) and the sharp trigger below them.
        Setups["Level_026_manager"] = l =>
        {
            var m = (Level_026_manager)l;
            System.Array.Resize(ref m.balloons, 4);
            Fill(l.gameObject);
            for (int i = 0; i < 4; i++)
            {
                m.balloons[i].number = i;
                m.balloons[i].tag = "object";
                m.balloons[i].transform.localPosition = new Vector2(2 * i - 3, 2);
                Box(m.balloons[i].gameObject, 1, 1);
            }
            Box(Child(l.gameObject, "sharp", new Vector2(0, -3)), 1, 1, true).gameObject.AddComponent<Level_026_sharpCollider>();
        };
        // Nine matches: picks 0-7 are right, 8 is wrong.
        Setups["Level_027_manager"] = l => System.Array.Resize(ref ((Level_027_manager)l).matches, 9);
        // The mark (a text) to drag across the note into its final place.
        Setups["Level_029_manager"] = l =>
        {
            var mark = Box(Child(l.gameObject, "mark", new Vector2(-2, 2)), 1, 1).gameObject.AddComponent<Level_029_mark>();
            mark.tag = "object";
            mark.gameObject.AddComponent<RTLTMPro.RTLTextMeshPro>();
            mark.finalPos = Box(Child(l.gameObject, "finalPos", new Vector2(2, -2)), 1, 1, true).transform;
            mark.finalPos.gameObject.AddComponent<Level_029_final_pos>();
            Box(Child(l.gameObject, "note"), 1, 1, true).gameObject.AddComponent<Level_029_note>();
        };
        // The switch sits off screen to the right among the objects that a tilt to the left brings in.
        Setups["Level_030_manager"] = l =>
        {
            var m = (Level_030_manager)l;
            m.lightSwitch.transform.SetParent(m.objectsInScene.transform, false);
            m.lightSwitch.transform.localPosition = new Vector2(6, 0);
        };
        // The doll to pinch open.
        Setups["Level_031_manager"] = l =>
            Box(Child(l.gameObject, "babushka"), 1, 2).gameObject.AddComponent<Level_031_babushka>();
        // Three boxes side by side.
        Setups["Level_035_manager"] = l =>
        {
            var m = (Level_035_manager)l;
            System.Array.Resize(ref m.boxColliders, 3);
            System.Array.Resize(ref m.boxOpenDoors, 3);
            System.Array.Resize(ref m.boxCloseDoors, 3);
            Fill(l.gameObject);
            for (int i = 0; i < 3; i++) m.boxColliders[i].transform.localPosition = new Vector2(2 * i - 2, 0);
        };
        // A door over the close button, to slide right out of the way.
        Setups["Level_037_manager"] = l =>
        {
            var door = Box(Child(l.gameObject, "door"), 2, 2).gameObject.AddComponent<Level_037_door>();
            door.doorMaxX = 3;
        };
        // The elephant word to drag into the fridge.
        Setups["Level_038_manager"] = l =>
        {
            Mover<MovableCollider>(Box(Child(l.gameObject, "elephantText", new Vector2(-2, 2)), 1, 1).gameObject, "title");
            Box(Child(l.gameObject, "fridge", new Vector2(2, -2)), 2, 2, true).gameObject.AddComponent<Level_038_fridge>();
        };
        Setups["Level_039_manager"] = l => ((Level_039_manager)l).openDistance = 2;
        // A swipe of 1.5 across the 4-wide cord pulls the bulb the whole height; it then drops.
        Setups["Level_040_manager"] = l =>
        {
            var m = (Level_040_manager)l;
            m.openValueHeight = 1;
            m.openNeededSwip = 1.5f;
            m.lightDropSpeed = 5;
            m.lightFinalPosY = -3;
            Box(m.touchCollider.gameObject, 4, 1);
            m.lightBulb.gameObject.AddComponent<Image>();
        };
    }
}
