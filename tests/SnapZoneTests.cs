/*
 * Checks the snap scripts through both Snap overloads, keyed on the snapped object's tag. A price
 * zone is expected to show a message, set the cradle texture on the renderer's own material copy,
 * and invoke VictoryCondition only for its own price tag; a hat zone is expected to fire the first
 * group whose tag matches.
 */
using UnityEngine;
using VRTK.Prefabs.Interactions.Interactables;
using Xunit;

public class SnapZoneTests : SceneTest
{
    private static GameObject Tagged(string tag) => new GameObject(tag) { tag = tag };

    [Fact]
    public void PriceTagShowsMessageSwapsCradleTextureAndWinsOnItsTag()
    {
        var zone = Scene.PriceZone(ConicalSnapZoneFacade.PriceTags.pt99);
        Material shared = zone.extRenderer.sharedMaterial;
        int victories = 0;
        zone.VictoryCondition.AddListener(() => victories++);

        zone.Snap(Tagged("99TAG"));
        Assert.True(zone.yellowMessages.gameObject.activeSelf);
        Assert.Equal("That's the perfect price!", zone.yellowMessages.text);
        // Index 2 is the 99 texture in Scene's order 150, 100, 99, 75, 50; the shared material
        // keeps none.
        Assert.Same(zone.textures[2], zone.extRenderer.material.GetTexture("_MainTexture"));
        Assert.Null(shared.GetTexture("_MainTexture"));
        Assert.Equal(1, victories);

        zone.Snap(Tagged("50TAG").AddComponent<InteractableFacade>());
        Assert.Equal("That's too cheap!", zone.yellowMessages.text);
        Assert.Same(zone.textures[4], zone.extRenderer.material.GetTexture("_MainTexture"));
        Assert.Equal(1, victories);
    }

    [Fact]
    public void UnlistedPriceTagKeepsMessageAndTextureAndNeverWins()
    {
        var zone = Scene.PriceZone(ConicalSnapZoneFacade.PriceTags.pt75);
        int victories = 0;
        zone.VictoryCondition.AddListener(() => victories++);

        zone.Snap(Tagged("75TAG"));
        // Sticker matches no price, so message and texture stay those of 75TAG.
        zone.Snap(Tagged("Sticker"));
        Assert.Equal("That's still a bit cheap", zone.yellowMessages.text);
        Assert.Same(zone.textures[3], zone.extRenderer.material.GetTexture("_MainTexture"));
        Assert.Equal(1, victories);
    }

    [Fact]
    public void HatSnapFiresOnlyTheFirstMatchingGroup()
    {
        var zone = Scene.HatZone("Top Hat", "Cowboy Hat", "Top Hat");
        var fired = new int[3];
        for (int i = 0; i < 3; i++)
        {
            int group = i;
            zone.hats[i].hatEvent.AddListener(() => fired[group]++);
        }

        zone.Snap(Tagged("Top Hat"));
        zone.Snap(Tagged("Cowboy Hat").AddComponent<InteractableFacade>());
        zone.Snap(Tagged("Scarf"));
        // The third group repeats Top Hat and never fires.
        Assert.Equal(new[] { 1, 1, 0 }, fired);
    }
}
