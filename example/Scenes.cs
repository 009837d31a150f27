// The engine's part that Unity's scene files hold: lays out in code the objects the scripts
// expect, with just the components, names, tags, sizes and references they use. No art: an object
// is its transform and colliders.
using System;
using Global;
using PathFinding;
using Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands for a UI button: the start's click calls onClick.
/// </summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// Play.Command's click calls this directly.
    /// </summary>
    public Action onClick;
}

/// <summary>
/// Each builder runs after the engine has cleared the old scene's objects, so every object that
/// Make creates joins the new scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers the scenes in build order: 0 the menu, 1 the street, then GameOver and
    /// FamilyScene.
    /// </summary>
    public static void Register(bool drawNodes)
    {
        // The start's LoadScene(0) opens this menu, and the Play button opens index 1.
        Engine.RegisterScene(0, "Menu", Menu);
        Engine.RegisterScene(1, "Street", () => Street(drawNodes));
        // GameOver and FamilyScene reuse Buttons: they get Play and Quit, but no camera.
        Engine.RegisterScene(2, "GameOver", Buttons);
        Engine.RegisterScene(3, "FamilyScene", Buttons);
    }

    private static void Menu()
    {
        Make("Main Camera", 0, 1, -10, tag: "MainCamera");
        Make("Menu", 0, 0, 0).AddComponent<MenuController>();
        Buttons();
    }

    private static void Buttons()
    {
        // The lambda captures load, so a click on Play loads the street, build index 1.
        LoadScene load = Make("Play", 0, 0, 0).AddComponent<LoadScene>();
        load.gameObject.AddComponent<Button>().onClick = () => load.LoadByIndex(1);
        // Quit sits one unit below Play.
        QuitOnClick quit = Make("Quit", 0, -1, 0).AddComponent<QuitOnClick>();
        quit.gameObject.AddComponent<Button>().onClick = quit.Quit;
    }

    private static void Street(bool drawNodes)
    {
        // The tag lets scripts find the controller by tag. DrawNodes carries the --draw-nodes
        // flag.
        GameController game = Make("GameController", 0, 0, 0, tag: "GameController").AddComponent<GameController>();
        game.NodeDistance = 1.5f;
        game.DrawNodes = drawNodes;
        // Two touching surfaces under the walkable street, x -15 to 0, z 10 to 40 and 40 to 75.
        Box(Make("Street south", -7.5f, -5, 25, tag: "Generate_Grid").AddComponent<MeshCollider>(), 15, 0.2f, 30);
        Box(Make("Street north", -7.5f, -5, 57.5f, tag: "Generate_Grid").AddComponent<MeshCollider>(), 15, 0.2f, 35);

        // The crowd walks the east pavement between its spawn points.
        GameObject walker = Make("Walker", 0, 0, 0);
        walker.AddComponent<NPCMovement>().MovementSpeed = 1f;
        walker.AddComponent<Animator>();
        Box(walker.AddComponent<Collider>(), 0.6f, 1.8f, 0.6f);
        // This removes the walker from the running scene, so it is only a template. Its components
        // are added first, because a copy takes only the components present.
        Engine.MakePrefab(walker);
        // The crowd controller gets the walker template.
        Make("Crowd", 0, 0, 0, tag: "NPC").AddComponent<NPCController>().npc = walker;
        foreach (float z in new[] { 42f, 55f, 68f })
        {
            Make("SpawnPoint", -1.5f, 0, z, tag: "SpawnPoint");
        }
        // An empty object taken out of the scene, which the cat and the grandma share as a
        // template.
        GameObject blood = Make("Blood", 0, 0, 0);
        Engine.MakePrefab(blood);

        GameObject player = Make("Player", -10, 0, 12, tag: "Player");
        PlayerController pc = player.AddComponent<PlayerController>();
        pc.interactionText = Make("Interaction text", 0, 0, 0).AddComponent<Text>();
        PlayerMovement playerMovement = player.AddComponent<PlayerMovement>();
        player.AddComponent<NPCMovement>().MovementSpeed = 1f;
        Box(player.AddComponent<Collider>(), 1, 2, 1);
        // The body is a child, so it moves with the player. Make sets the parent before the world
        // position.
        Make("Player_Body", -10, 0, 12, player.transform, "Player_Body").AddComponent<Animator>();
        // The camera rig is not under the player. The camera sits 3 above it and 5 behind it in z.
        GameObject cameraControl = Make("Camera Control", -10, 0, 12, tag: "Camera_Control");
        Make("Main Camera", -10, 3, 7, cameraControl.transform, "MainCamera");

        GameObject stand = Make("Fishstand", -13, 0, 16);
        stand.AddComponent<FishstandController>().pc = pc;
        // Overlap needs twice the centre gap to be below the summed sizes. The 3-wide trigger and
        // the player's 1-wide box meet only within 2 units in x and z. At the start the player's x
        // is 3 away, so no enter fires.
        Box(stand.AddComponent<Collider>(), 3, 2, 3, true);
        GameObject sign = Make("Sign", -13, 2.5f, 16, stand.transform);
        GameObject panel = Make("Sign panel", -13, 2.5f, 16, sign.transform);
        panel.AddComponent<Image>();
        Make("Sign text", -13, 2.5f, 16, panel.transform).AddComponent<Text>();
        // Sign, panel and text form a chain, so GetComponentsInChildren from the sign reaches the
        // text while all three are active.
        sign.AddComponent<UIController>().panel = panel;

        // The cat walks along +z into the road at the crash spot (-8.35, 0.8, 26.5); the car
        // drives along +x on that road and meets it there.
        GameObject catObject = Make("cat", -8.35f, 0, 20);
        CatController cat = catObject.AddComponent<CatController>();
        cat.pc = pc;
        cat.blood = blood;
        catObject.AddComponent<Animator>();
        Box(catObject.AddComponent<Collider>(), 0.6f, 0.5f, 0.8f);
        // The cat has a small solid body and a wider trigger. Physics skips pairs on one object,
        // so the two never touch each other.
        Box(catObject.AddComponent<Collider>(), 3, 2, 3, true);
        CarController car = Make("Car", -31, 0, 26.5f).AddComponent<CarController>();
        Box(car.gameObject.AddComponent<Collider>(), 4, 1.5f, 2);

        GameObject girlObject = Make("Girl", -13.5f, 0, 35);
        GirlController girl = girlObject.AddComponent<GirlController>();
        girl.cat = cat;
        girlObject.AddComponent<NPCMovement>().MovementSpeed = 1f;
        girlObject.AddComponent<Animator>();
        Box(girlObject.AddComponent<Collider>(), 0.6f, 1.6f, 0.6f);

        GameObject doorObject = Make("Door", -1, 0, 35);
        DoorController door = doorObject.AddComponent<DoorController>();
        doorObject.AddComponent<Animator>();
        door.wholeGlassDoor = Make("Glass_door", -1, 0, 35, doorObject.transform);
        Box(door.wholeGlassDoor.AddComponent<Collider>(), 1.5f, 2.5f, 0.2f);
        // Physics moves only bodies that are not kinematic and have gravity, so the three pieces
        // stay put until isKinematic is cleared. Their x is -1.5, -1 and -0.5, and their y is 0,
        // 0.7 and 1.4.
        door.brokenGlassDoor = Make("Broken door", -1, 0, 35, doorObject.transform);
        for (int i = 0; i < 3; i++)
        {
            Rigidbody piece = Make("Glass piece " + i, -1.5f + i * 0.5f, i * 0.7f, 35, door.brokenGlassDoor.transform).AddComponent<Rigidbody>();
            piece.isKinematic = true;
            piece.useGravity = true;
        }
        // The boy starts 4 units south of the door and holds a reference to it.
        BoyController boy = Make("Boy", -1, 0, 31).AddComponent<BoyController>();
        boy.dc = door;
        Box(boy.gameObject.AddComponent<Collider>(), 0.6f, 1.4f, 0.6f);

        GameObject boxObject = Make("Box", -6, 0, 15);
        BoxScript box = boxObject.AddComponent<BoxScript>();
        box.pc = pc;
        box.dc = door;
        boxObject.AddComponent<Animator>();
        Box(boxObject.AddComponent<Collider>(), 2, 2, 2, true);

        // The piano hangs over the grandma's walk, held by two movers.
        GameObject pianoObject = Make("Piano", -14, 5, 50);
        PianoController piano = pianoObject.AddComponent<PianoController>();
        Rigidbody pianoBody = pianoObject.AddComponent<Rigidbody>();
        // The piano hangs until isKinematic is cleared. After that, each frame takes 0.1962 off
        // its velocity and moves it by velocity × 0.02. After 50 frames it has dropped about 5.0
        // and reached y 0.
        pianoBody.isKinematic = true;
        pianoBody.useGravity = true;
        Box(pianoObject.AddComponent<Collider>(), 1.5f, 1, 1);
        foreach (float x in new[] { -15.2f, -12.8f })
        {
            // The movers flank the piano by 1.2 on each side. The one at -15.2 is below -14, so it
            // is named Mover 1.
            GameObject mover = Make(x < -14 ? "Mover 1" : "Mover 2", x, 5, 50);
            mover.AddComponent<MoverController>();
            mover.AddComponent<Animator>();
        }
        // The grandma starts 6 units south of the piano in z.
        GrandmaController gma = Make("Grandma", -14, 0, 44).AddComponent<GrandmaController>();
        gma.blood = blood;
        Box(gma.gameObject.AddComponent<Collider>(), 0.6f, 1.6f, 0.6f);

        // Where PlayerMovement.EndGame sends the player.
        GameObject end = Make("End", -3.983f, 0, 71);
        end.AddComponent<EndGameScript>();
        Box(end.AddComponent<Collider>(), 3, 2, 3, true);

        // Every actor is wired in here. Player is the PlayerMovement, not the PlayerController.
        EventController events = Make("EventController", 0, 0, 0).AddComponent<EventController>();
        events.Car = car;
        events.Piano = piano;
        events.Boy = boy;
        events.Cat = cat;
        events.Door = door;
        events.Gma = gma;
        events.Girl = girl;
        events.Player = playerMovement;
    }

    /// <summary>
    /// The object joins the running scene as it is constructed. The position is in world space, and
    /// because the parent is set first, the parent's later moves carry the child along.
    /// </summary>
    private static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// The box is axis-aligned and centred on the object. Pairs with a trigger get OnTrigger
    /// messages, and solid pairs get OnCollision messages.
    /// </summary>
    private static void Box(Collider collider, float x, float y, float z, bool trigger = false)
    {
        collider.size = new Vector3(x, y, z);
        collider.isTrigger = trigger;
    }
}
