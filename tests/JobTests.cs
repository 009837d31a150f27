/*
 * Plays the game's scenes frame by frame through Play and checks the results. Each scene test
 * starts with Play.Load, which rebuilds the scene and a fresh path grid. It then advances time
 * with Play.Run, holding axes, or presses E with Play.PressE. Finally it checks what those frames
 * printed, along with the names, positions and visibility of objects in Engine.Objects. The
 * engine, scene and grid are static state shared by every test, so scene tests reload before
 * reading anything, and the tests run one at a time. Run rounds each duration to whole frames of
 * Engine.DeltaTime.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets._Scripts;
using Assets.Constants;
using Global;
using PathFinding;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played on the example's scenes.
/// </summary>
public class JobTests
{
    [Fact]
    public void SituationsFireOnceInTimeOrderAtMostOneAFrame()
    {
        Play.Load(1);
        // The piano's situation is set not to fire. Even so, DropPiano is still expected in the
        // printout below, while the piano is expected to end at height 5.
        Play.Get<PianoController>("Piano").GetSituation().Fires = false;
        string[] names = { "BoyWalkForward", "OpenDoorEvent", "CatStartMoving", "CarStartMoving", "GirlStartMoving", "GmaStartMoving", "DropPiano", "EndGameEvent" };
        float[] times = { EventTimers.BoyStartWalkingEvent, EventTimers.DoorStartOpeningEvent, EventTimers.CatStartWalkingEvent, EventTimers.CarStartDrivingEvent,
            EventTimers.GirlStartMoving, EventTimers.GmaStartWalkingEvent, EventTimers.PianoStartDroppingEvent, EventTimers.EndGameTime };
        var fired = new List<(string name, float time)>();
        // Numbering starts at 2 to follow on from the two frames Load ran, so frame * DeltaTime
        // tracks game time. Running to 41 s covers every timer, EndGameTime included.
        for (int frame = 2; frame < 41 / Engine.DeltaTime; frame++)
        {
            string printed = Play.Run(Engine.DeltaTime);
            // A name counts when it appears anywhere in this frame's printout; at most one may
            // appear per frame.
            string[] now = names.Where(printed.Contains).ToArray();
            Assert.True(now.Length <= 1);
            fired.AddRange(now.Select(name => (name, frame * Engine.DeltaTime)));
        }
        // Equality of the whole sequence means each name printed exactly once and in this order.
        Assert.Equal(names, fired.Select(f => f.name));
        for (int i = 0; i < times.Length; i++)
        {
            // Each event may fire at its timer or up to 0.05 s after it, never before.
            Assert.InRange(fired[i].time - times[i], 0f, 0.05f);
        }
        Assert.Equal(5, Play.Get<Transform>("Piano").position.y);
    }

    [Fact]
    public void CarDrivesOnItsTimeAndGameIsOverWhenItHitsThePlayerWhileMoving()
    {
        Play.Load(1);
        Transform player = Play.Get<Transform>("Player");
        // Standing beside the car before it starts does not end the game; at 16.9 s the car is
        // still at x = -31.
        player.position = new Vector3(-29, 0, 26.5f);
        Play.Run(16.9f);
        Assert.Equal(-31, Play.Get<Transform>("Car").position.x);
        // Moving into the car's path keeps the Street scene for 0.5 s; the hit, which prints the
        // player, comes within the next 0.6 s.
        player.position = new Vector3(-20, 0, 26.5f);
        Play.Run(0.5f);
        Assert.Equal("Street", Engine.SceneName);
        Assert.Contains("Player", Play.Run(0.6f));
        Assert.Equal("GameOver", Engine.SceneName);
    }

    [Fact]
    public void CarHittingTheWalkingCatRollsToAStop_TheCatBleedsStopsAndCutsTheGrid()
    {
        Play.Load(1);
        // By 21 s the cat has started walking and been stopped, so both values of catWalk were
        // printed.
        string printed = Play.Run(21);
        Assert.Contains("cat: catWalk = true", printed);
        Assert.Contains("cat: catWalk = false", printed);
        Transform car = Play.Get<Transform>("Car");
        Vector3 cat = Play.Get<Transform>("cat").position, stopped = car.position;
        // One more second must not move the stopped car or the cat.
        Play.Run(1);
        Assert.Equal(stopped, car.position);
        Assert.InRange(stopped.x, -10f, 0f);
        Assert.Equal(cat, Play.Get<Transform>("cat").position);
        Assert.Equal(new Vector3(-5, -1, 11), Play.Get<Transform>("Blood(Clone)").position);
        // The grid node nearest the cat's path at z = 26.5 is expected to be disabled by the hit.
        Node cut = GenerateGrid.GetInstance().findClosestNode(new Vector3(-8.35f, 0.8f, 26.5f));
        Assert.False(cut.enabled);
    }

    [Fact]
    public void CatIsOfferedFishOnlyWhenThePlayerHoldsOne_AndEatingCancelsItsWalk()
    {
        Play.Load(1);
        Transform player = Play.Get<Transform>("Player");
        PlayerController pc = Play.Get<PlayerController>("Player");
        player.position = new Vector3(-8.35f, 0, 18.5f);
        Assert.Contains("Player entered cat trigger zone", Play.Run(0.1f));
        // Without a fish in hand, entering the zone offers nothing.
        Assert.Equal("", pc.interactionText.text);
        // Stepping out to z = 12 and back makes the player enter the zone again, now holding the
        // fish.
        player.position = new Vector3(-8.35f, 0, 12);
        Play.Run(0.1f);
        pc.GiveItem(new Fish());
        player.position = new Vector3(-8.35f, 0, 18.5f);
        Play.Run(0.1f);
        Assert.Equal("Feed cat", pc.interactionText.text);
        // The concatenation runs PressE before the 17 s, so the cat is fed first. The
        // CatStartMoving timer still fires, but catWalk never toggles and the cat stays at z = 20.
        string printed = Play.PressE() + Play.Run(17);
        Assert.Contains("Cat eating fishy", printed);
        Assert.Contains("CatStartMoving", printed);
        Assert.DoesNotContain("catWalk", printed);
        Assert.Equal(20, Play.Get<Transform>("cat").position.z);
    }

    [Fact]
    public void FishstandOffersOneFish_LeavingClearsTheOffer()
    {
        Play.Load(1);
        PlayerController pc = Play.Get<PlayerController>("Player");
        // Holding left-forward for one second brings the player to the fishstand.
        Play.Run(1, horizontal: -0.5f, vertical: 1);
        Assert.Equal("Buy a Fish!", pc.interactionText.text);
        Play.Run(0.5f, horizontal: 1);
        Assert.Equal("", pc.interactionText.text);
        // Pressing E after leaving buys nothing, because the offer was cleared.
        Play.PressE();
        Assert.Null(pc.item);
        Play.Run(0.5f, horizontal: -1);
        Assert.Equal("Buy a Fish!", pc.interactionText.text);
        // Two presses buy only one fish. The first clears the offer, so the second has nothing to
        // act on, and GAVE A FISH prints once.
        string printed = Play.PressE() + Play.PressE();
        Assert.IsType<Fish>(pc.item);
        Assert.Equal("", pc.interactionText.text);
        Assert.Single(Regex.Matches(printed, "GAVE A FISH"));
    }

    [Fact]
    public void PushingTheBoxKeepsTheDoorShut()
    {
        Play.Load(1);
        PlayerController pc = Play.Get<PlayerController>("Player");
        // Holding these axes for one second reaches the box.
        Play.Run(1, horizontal: 0.8f, vertical: 0.7f);
        Assert.Equal("Push Box", pc.interactionText.text);
        // With the box pushed, the door's timer still fires, but the door is never hit.
        string printed = Play.PressE() + Play.Run(10);
        Assert.Contains("Box: moveBox = true", printed);
        Assert.Contains("OpenDoorEvent", printed);
        Assert.DoesNotContain("doorHit", printed);
    }

    [Fact]
    public void DoorOpensAndTheBoyBreaksIt()
    {
        Play.Load(1);
        Transform boy = Play.Get<Transform>("Boy");
        // At 7.9 s the boy has reached z = 31 and the glass door is still there.
        Play.Run(7.9f);
        Assert.Equal(31, boy.position.z);
        Assert.True(Play.Shown("Glass_door"));
        string printed = Play.Run(2.5f);
        Assert.Contains("Boy dead", printed);
        Assert.Contains("Door: doorHit = true", printed);
        Assert.False(Play.Shown("Glass_door"));
        // The glass pieces outlive the door object; one is read after the door is gone.
        Rigidbody piece = Play.Get<Rigidbody>("Glass piece 1");
        float y = piece.transform.position.y;
        Play.Run(0.5f);
        // Within half a second the piece stops being kinematic and falls under physics.
        Assert.False(piece.isKinematic);
        Assert.True(piece.transform.position.y < y);
    }

    [Fact]
    public void GirlWalksToTheCatOnHerTimeThenTwoMoreLegs()
    {
        Play.Load(1);
        // Turning off the cat's situation keeps the cat from interfering with the girl's route.
        Play.Get<CatController>("cat").GetSituation().Fires = false;
        Transform girl = Play.Get<Transform>("Girl");
        Vector3 start = girl.position;
        Play.Run(19.9f);
        // She must not move before her timer, which lies between 19.9 s and the end of the next
        // run.
        Assert.Equal(start, girl.position);
        Play.Run(50);
        // After three legs she is expected within 1.5 units of this end point.
        Assert.InRange(Vector3.Distance(girl.position, new Vector3(-3.742f, 0, 73.623f)), 0f, 1.5f);
    }

    [Fact]
    public void PianoDropsOnTheWalkingGrandma()
    {
        Play.Load(1);
        Assert.Equal(44, Play.Get<Transform>("Grandma").position.z);
        // By 27 s the piano has fallen, the grandma is removed, and blood is placed near where she
        // walked.
        Play.Run(27);
        Assert.False(Play.Shown("Grandma"));
        Assert.Contains(Engine.Objects, o => o.name == "Blood(Clone)" && o.transform.position.x == -14 && o.transform.position.z > 49 && o.transform.position.z < 51);
    }

    [Fact]
    public void MoversHoldTheRope()
    {
        // The rope flag is printed during the two frames Load runs.
        Assert.Contains("Mover 1: holdingRope = true", Play.Load(1));
    }

    [Fact]
    public void AxesMoveThePlayerAlongTheCameraControlAndMouseTurnsIt()
    {
        Play.Load(1);
        Transform player = Play.Get<Transform>("Player");
        Transform control = GameObject.FindGameObjectWithTag("Camera_Control").transform;
        // Half a second of pure right input sets walking to true, moves the player to x = -7.75
        // and faces them to 90 degrees.
        Assert.Contains("Player_Body: walking = true", Play.Run(0.5f, horizontal: 1));
        Assert.Equal(-7.75f, player.position.x, 3);
        Assert.Equal(90, player.eulerAngles.y, 3);
        // One frame without input ends walking but keeps the last heading.
        Assert.Contains("Player_Body: walking = false", Play.Run(0.02f));
        Assert.Equal(90, player.eulerAngles.y, 3);
        // Mouse input turns only the camera control; the player does not turn until they move.
        Play.Run(1, mouseX: 1);
        Assert.Equal(75, control.eulerAngles.y, 3);
        Vector3 from = player.position;
        // Moving forward turns the player to the control's 75 degrees. At 4.5 units a second, one
        // second moves x by 4.5 * sin 75° ≈ 4.347.
        Play.Run(1, vertical: 1);
        Assert.Equal(75, player.eulerAngles.y, 3);
        Assert.Equal(4.5f * Mathf.Sin(75 * Mathf.Deg2Rad), player.position.x - from.x, 3);
        // The camera control follows the player's position.
        Assert.Equal(player.position, control.position);
    }

    [Fact]
    public void AtTheEndThePlayerIsWalkedToTheFamilyScene()
    {
        Play.Load(1);
        // Past 40 s the game takes control from the player and then walks them for up to 45 s
        // until FamilyScene loads.
        Play.Run(40.1f);
        Assert.False(Play.Get<PlayerMovement>("Player").playerHasControl);
        Play.Run(45);
        Assert.Equal("FamilyScene", Engine.SceneName);
    }

    [Fact]
    public void CrowdWalksBetweenSpawnPoints()
    {
        Play.Load(1);
        GameObject first = null;
        int most = 0;
        for (int frame = 0; frame < 30 / Engine.DeltaTime; frame++)
        {
            Assert.DoesNotContain("Exception", Play.Run(Engine.DeltaTime));
            List<GameObject> walkers = Engine.Objects.Where(o => o.name == "Walker(Clone)").ToList();
            // The most walkers seen at once must be from 2 to 20.
            most = System.Math.Max(most, walkers.Count);
            if (first == null && walkers.Count > 0)
            {
                first = walkers[0];
                // Every first walker appears at x = -1.5.
                Assert.Equal(-1.5f, first.transform.position.x);
            }
        }
        Assert.InRange(most, 2, 20);
        // By 30 s that first walker has been removed.
        Assert.DoesNotContain(first, Engine.Objects);

        // With one spawn point a walker's path is one node long.
        foreach (GameObject point in GameObject.FindGameObjectsWithTag("SpawnPoint").Skip(1))
        {
            Object.Destroy(point);
        }
        // One frame runs between the destroys and the new controller's start.
        Play.Run(Engine.DeltaTime);
        // The new controller shares the npc of the Crowd object, so it spawns from the single
        // point left.
        new GameObject("One point").AddComponent<NPCController>().npc = Play.Get<NPCController>("Crowd").npc;
        Assert.DoesNotContain("Exception", Play.Run(1));
    }

    [Fact]
    public void GridIsDrawnOnlyWithDrawNodes()
    {
        Play.Load(1, drawNodes: true);
        // With drawNodes, each node draws one line for itself plus one per connection.
        int lines = GenerateGrid.GetInstance().Grids.SelectMany(g => g.nodes).Sum(n => 1 + n.Connections.Count);
        Assert.Equal(lines, Engine.LinesDrawn);
        // Reloading without drawNodes draws nothing, so the count does not carry over from the
        // earlier load.
        Play.Load(1);
        Assert.Equal(0, Engine.LinesDrawn);
    }

    [Fact]
    public void MenuTurnsTheCameraPlaysAndQuits()
    {
        Play.Load(0);
        Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        float y = camera.eulerAngles.y;
        Play.Run(1);
        // The menu camera turns 5 degrees per second.
        Assert.Equal(y + 5, camera.eulerAngles.y, 3);
        Play.Get<Button>("Quit").onClick();
        Assert.True(Engine.Quitting);
        // Quitting is reset so the flag does not leak into later tests.
        Engine.Quitting = false;
        Play.Get<Button>("Play").onClick();
        // Play takes one frame to load the Street scene.
        Play.Run(Engine.DeltaTime);
        Assert.Equal("Street", Engine.SceneName);
    }

    [Fact]
    public void SignCirclesToFaceThePlayerAndShowsOnlyNearIt()
    {
        Play.Load(1);
        GameObject panel = Play.Get<UIController>("Sign").panel;
        // The panel is fully transparent until the player comes near.
        Assert.Equal(0, panel.GetComponent<Image>().color.a);
        Vector3 stand = new Vector3(-13, 0, 16), start = new Vector3(-13, 2.5f, 16);
        Play.Get<Transform>("Player").position = new Vector3(-11, 0, 14);
        Play.Run(0.04f);
        Assert.NotEqual(0, panel.GetComponent<Image>().color.a);
        Assert.NotEqual(0, Play.Get<Text>("Sign text").color.a);
        // Facing from (-13, 0, 16) to the player at (-11, 0, 14) is the direction (2, 0, -2),
        // which gives a yaw of 135. The panel faces the opposite way, at 315.
        float yaw = Quaternion.LookRotation(new Vector3(-11, 0, 14) - stand).eulerAngles.y;
        Assert.Equal((yaw + 180) % 360, panel.transform.eulerAngles.y, 3);
        Vector3 offset = panel.transform.position - start;
        // The panel sits 0.2 units from its start toward the player: x ≈ 0.141 and z ≈ -0.141 for
        // a yaw of 135.
        Assert.Equal(0.2f * Mathf.Sin(yaw * Mathf.Deg2Rad), offset.x, 3);
        Assert.Equal(0.2f * Mathf.Cos(yaw * Mathf.Deg2Rad), offset.z, 3);
    }

    [Fact]
    public void MathHelpers()
    {
        Assert.Equal(3.14f, MathC.RoundToDecimal(3.14159f, 2));
        // For (1, 2, 3) the result is 6, the sum of the components.
        Assert.Equal(6, MathC.Vector3ToFloat(new Vector3(1, 2, 3)));
    }
}
