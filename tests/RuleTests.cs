/*
 * Checks the rules that the scene tests rely on. These are the heading taken from two axis values,
 * how PlayerController shows, cancels and runs interaction offers, and how the path grid is built,
 * linked across surfaces and cut when a node is disabled. The PlayerMovement test builds its
 * object alone, while the others load the street scene first. Paths come from GeneratePath and are
 * checked against GenerateGrid's closest nodes and node links.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts;
using PathFinding;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void DetermineRotation()
    {
        PlayerMovement movement = new GameObject("Player").AddComponent<PlayerMovement>();
        // The results match the counter-clockwise angle of the point (first, second) in the range
        // 0 to 360. For example, (1, -1) lies at -45 degrees and is given as 315.
        Assert.Equal(90, movement.DetermineRotation(0, 1));
        Assert.Equal(135, movement.DetermineRotation(-1, 1));
        Assert.Equal(315, movement.DetermineRotation(1, -1));
        // No input gives -1 rather than an angle.
        Assert.Equal(-1, movement.DetermineRotation(0, 0));
    }

    [Fact]
    public void PlayerControllerOffers()
    {
        Play.Load(1);
        PlayerController pc = Play.Get<PlayerController>("Player");
        int worked = 0;
        // An interaction already used shows no text, and E does not run its work.
        pc.OfferInteraction(new Interaction { Name = "Used", Offer = "Used", Used = true, Work = () => worked++ });
        Assert.Equal("", pc.interactionText.text);
        Play.PressE();
        Assert.Equal(0, worked);

        Interaction current = new Interaction { Name = "Current", Offer = "Current", Work = () => worked++ };
        pc.OfferInteraction(current);
        // Cancelling a different interaction leaves the current offer in place, so E runs it.
        pc.CancelInteractionOffer(new Interaction { Name = "Other" });
        Play.PressE();
        Assert.Equal(1, worked);

        pc.CancelInteractionOffer(current);
        // Once cancelled, pressing E runs nothing and throws nothing.
        Assert.DoesNotContain("Exception", Play.PressE());
        Assert.Equal(1, worked);
    }

    [Fact]
    public void GridsFromEverySurfaceLinkedAndJoined_DisablingANodeCutsItOut()
    {
        Play.Load(1);
        GenerateGrid grid = GenerateGrid.GetInstance();
        // Objects tagged Generate_Grid are gone once the grids are built.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Generate_Grid"));
        // 15 by 30 and 15 by 35 at NodeDistance 1.5: 11 points a row, 21 and 24 rows.
        Assert.Equal(new[] { 231, 264 }, grid.Grids.Select(g => g.nodes.Count));
        GridTracker south = grid.Grids[0], north = grid.Grids[1];
        // Node 60 sits at row 5, column 5 of an 11-wide grid, away from every edge, so it links to
        // all 8 neighbours.
        Assert.Equal(8, south.nodes[5 * 11 + 5].Connections.Count);
        for (int i = 0; i < 11; i++)
        {
            // Every node in south's last row, row 20, links into north, and every node in north's
            // first row links back.
            Assert.Contains(south.nodes[20 * 11 + i].Connections, l => north.nodes.Contains(l.To));
            Assert.Contains(north.nodes[i].Connections, l => south.nodes.Contains(l.To));
        }
        Node cut = grid.findClosestNode(new Vector3(-7.4f, 0, 30.1f));
        // Disabling the node removes its links in both directions, so no path can reach it, while
        // paths between other points still exist.
        grid.disableClosestNode(new Vector3(-7.4f, 0, 30.1f));
        Assert.False(cut.enabled);
        Assert.Empty(cut.Connections);
        Assert.DoesNotContain(grid.Grids.SelectMany(g => g.nodes).SelectMany(n => n.Connections), l => l.To == cut);
        Assert.Null(new GeneratePath(new Vector3(-12, 0, 12), new Vector3(-7.4f, 0, 30.1f)).GetPath());
        Assert.NotNull(new GeneratePath(new Vector3(-12, 0, 12), new Vector3(-3, 0, 70)).GetPath());
    }

    [Fact]
    public void PathsAcrossGridsStartAndEndAtTheClosestNodesAndFollowLinks()
    {
        Play.Load(1);
        GenerateGrid grid = GenerateGrid.GetInstance();
        Vector3[] points = { new Vector3(-12, 0, 12), new Vector3(-3, 0, 70), new Vector3(-14, 0, 45), new Vector3(-1, 0, 20) };
        foreach (Vector3 from in points)
        {
            foreach (Vector3 to in points.Where(p => !p.Equals(from)))
            {
                List<Node> path = new GeneratePath(from, to).GetPath();
                // Every pair of points must have a path; its ends are the closest nodes, and each
                // step follows a link.
                Assert.Same(grid.findClosestNode(from), path[0]);
                Assert.Same(grid.findClosestNode(to), path[^1]);
                for (int i = 1; i < path.Count; i++)
                {
                    Assert.Contains(path[i - 1].Connections, l => l.To == path[i]);
                }
            }
        }
    }
}
