/*
 * Checks OutlinerSwitch and TeleportAfterX, building objects through Scene and moving time only
 * with Engine.Frame. The outline tests expect outline and glow values on each renderer's own
 * material copy, with glow requests made before the first frame settled by Start. The teleport
 * tests expect the play area to move once, more than one second after a destination is set, with a
 * new destination restarting the wait and SetIsWaiting(false) dropping it.
 */
using System.Collections.Generic;
using UnityEngine;
using Zinnia.Pointer;
using Xunit;

public class OutlineAndTeleportTests : SceneTest
{
    [Fact]
    public void OutlinerWorksOnEachRenderersOwnMaterialCopies()
    {
        var shared = new Material("Outline");
        var outliner = Scene.Interactable("Can", Vector3.forward, "", shared).GetComponent<OutlinerSwitch>();
        // Material's copy constructor carries floats over, so the 0 expected on the copy below
        // means this 9 is not kept there.
        shared.SetFloat("_OutlineAT", 9);

        Engine.Frame(0.02f);
        // Single: the root has one renderer, on its body two levels down.
        Material own = Assert.Single(outliner.materials);
        Assert.NotSame(shared, own);
        Assert.Equal(0, own.GetFloat("_OutlineAT"));

        outliner.ActivateOutline(true);
        outliner.MakeGlow(true);
        Assert.Equal(2.5f, own.GetFloat("_OutlineAT"));
        Assert.Equal(1, own.GetFloat("_glowAmount"));
        Assert.Equal(9, shared.GetFloat("_OutlineAT"));
    }

    [Fact]
    public void StartAppliesTheLastGlowAskedForBeforeIt()
    {
        var material = new Material("Outline");
        var dimmed = Scene.Interactable("Can", Vector3.forward, "", material).GetComponent<OutlinerSwitch>();
        var lit = Scene.Interactable("Bell", Vector3.forward, "", material).GetComponent<OutlinerSwitch>();
        dimmed.MakeGlow(true);
        dimmed.MakeGlow(false);
        lit.MakeGlow(true);

        Engine.Frame(0.02f);
        Assert.Equal(0, dimmed.materials[0].GetFloat("_glowAmount"));
        Assert.Equal(1, lit.materials[0].GetFloat("_glowAmount"));
    }

    private static (TeleportAfterX, GameObject, List<ObjectPointer.EventData>) Teleporter()
    {
        var playArea = new GameObject("Play Area");
        var teleporter = Scene.Teleporter(playArea);
        var selected = new List<ObjectPointer.EventData>();
        teleporter.Selected.AddListener(selected.Add);
        return (teleporter, playArea, selected);
    }

    [Fact]
    public void TeleportsOnceAfterMoreThanOneSecond()
    {
        var (teleporter, playArea, selected) = Teleporter();
        var destination = new ObjectPointer.EventData { Position = new Vector3(4, 0, 4) };

        teleporter.SetDestination(destination);
        // After 1 second the play area is still at the origin; the second pair of frames, 2
        // seconds in all, moves it.
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        Assert.Equal(Vector3.zero, playArea.transform.position);
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        Assert.Equal(destination.Position, playArea.transform.position);
        Assert.Equal(new[] { destination }, selected);
    }

    [Fact]
    public void ReplacedDestinationRestartsTheWaitAndAStoppedWaitNeverTeleports()
    {
        var (teleporter, playArea, selected) = Teleporter();
        var replaced = new ObjectPointer.EventData { Position = new Vector3(-3, 0, 1) };
        var destination = new ObjectPointer.EventData { Position = new Vector3(5, 0, -2) };

        teleporter.SetDestination(replaced);
        Engine.Frame(0.75f);
        teleporter.SetDestination(destination);
        // 0.75 seconds after the replacement nothing is selected; at 1.5 seconds only the new
        // destination is.
        Engine.Frame(0.75f);
        Assert.Empty(selected);
        Engine.Frame(0.75f);
        Assert.Equal(new[] { destination }, selected);

        teleporter.SetDestination(replaced);
        // Waiting is stopped before any frame, so a 2-second frame neither moves the play area
        // from its last destination nor fires Selected.
        teleporter.SetIsWaiting(false);
        Engine.Frame(2);
        Assert.Equal(destination.Position, playArea.transform.position);
        Assert.Single(selected);
    }
}
