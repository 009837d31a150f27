using System;
using System.IO;
using Assets._Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FishstandTests
{
    // J4: in the stand's zone "Buy a Fish!" shows; E gives a Fish and clears the text; E again
    // does nothing.
    [Fact]
    public void BuyingAFishGivesOneFishOnce()
    {
        Engine.RegisterScene(100, "Fishstand test", () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene(100);
        Engine.Frame();
        GameObject player = new GameObject("Player");
        player.AddComponent<Collider>();
        PlayerController pc = player.AddComponent<PlayerController>();
        pc.interactionText = new GameObject("Text").AddComponent<Text>();
        GameObject stand = new GameObject("Fishstand");
        stand.transform.position = new Vector3(5, 0, 0);
        stand.AddComponent<Collider>().isTrigger = true;
        stand.AddComponent<FishstandController>().pc = pc;
        Engine.Frame();

        player.transform.position = new Vector3(4.5f, 0, 0);
        Engine.Frame();
        Assert.Equal("Buy a Fish!", pc.interactionText.text);

        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Engine.KeysDown.Add(KeyCode.E);
        Engine.Frame();
        Item fish = pc.item;
        Engine.Frame();
        Engine.KeysDown.Clear();
        Assert.IsType<Fish>(fish);
        Assert.Same(fish, pc.item);
        Assert.Equal("", pc.interactionText.text);
        Assert.Single(output.ToString().Split("GAVE A FISH")[1..]);
    }
}
