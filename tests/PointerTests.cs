/*
 * Checks how InteractorModifier reacts to what its ray hits: each Aim turns the hand and runs one
 * frame, and the test then reads outline, help canvas, hint text, remote touch and the
 * interactor's position. Grab, release, the objectGrabbed switch, forced hints and ForceRelease
 * are checked through the canvases and holder they change. The fields build a fresh scene for each
 * test, since xUnit makes a new instance per test and SceneTest clears the engine after it.
 */
using UnityEngine;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;
using Xunit;

/// <summary>A hand at (0, 1, 0) that points at a can straight ahead and at a bell button 45 degrees right.</summary>
public class PointerTests : SceneTest
{
    private readonly GameObject can = Scene.Interactable("Can", new Vector3(0, 1, 3), "Left Trigger grabs the Left Can", new Material("Outline"));
    private readonly GameObject bell = Scene.Interactable("Bell", new Vector3(2, 1, 2), "Press to ring", new Material("Outline"), "Button");
    private readonly InteractorModifier hand = Scene.Hand(new Vector3(0, 1, 0));

    private float CanOutline => can.GetComponent<OutlinerSwitch>().materials[0].GetFloat("_OutlineAT");
    private Vector3 Interactor => hand.interactor.transform.position;
    private InteractorFacade Holder => hand.interactorFacade.GetComponent<InteractorFacade>();

    private void Aim(float yaw)
    {
        // Euler(0, yaw, 0) turns forward (0, 0, 1) to (sin yaw, 0, cos yaw); 45 gives (0.71, 0,
        // 0.71), the bell body's direction from the hand.
        hand.transform.rotation = Quaternion.Euler(0, yaw, 0);
        Engine.Frame(0.02f);
    }

    [Fact]
    public void HintSetterStripsEveryLeftOnStart()
    {
        Engine.Frame(0.02f);
        Assert.Equal("Trigger grabs the Can", can.GetComponent<ConicalHintSetter>().hintString);
    }

    [Fact]
    public void RayOnInteractableOutlinesHintsAndMovesInteractorOntoIt()
    {
        // The wall is on layer 0 while the bodies are on Interactable (8); it would be entered at
        // z 1.0, nearer than the can, yet the interactor is expected on the can.
        new GameObject("Wall").AddComponent<SphereCollider>().transform.position = new Vector3(0, 1, 1.5f);
        Aim(0);
        Assert.Equal(2.5f, CanOutline);
        Assert.True(hand.helpCanvas.activeSelf);
        Assert.Equal("Trigger grabs the Can", hand.hintTarget.text);
        // The can's sphere entry point: centre z 3 minus radius 0.5.
        Assert.Equal(new Vector3(0, 1, 2.5f), Interactor);
    }

    [Fact]
    public void RayOnButtonRemoteTouchesAndParksInteractorThenMissClearsAll()
    {
        Aim(0);
        Aim(45);
        Assert.Equal(0, CanOutline);
        Assert.True(bell.GetComponent<InteractableFacade>().remoteTouching);
        Assert.Equal("Press to ring", hand.hintTarget.text);
        // Parked at the origin rather than at the bell's hit point near (1.65, 1, 1.65).
        Assert.Equal(Vector3.zero, Interactor);

        Aim(180);
        Assert.Equal(0, bell.GetComponent<OutlinerSwitch>().materials[0].GetFloat("_OutlineAT"));
        Assert.False(hand.helpCanvas.activeSelf);
        Assert.False(bell.GetComponent<InteractableFacade>().remoteTouching);
    }

    [Fact]
    public void GrabShowsDropHelpAndReleaseHidesIt()
    {
        Aim(0);
        hand.UpdateGrabbed();
        Assert.True(hand.dropHelpImage.activeSelf);
        Assert.Equal(hand.interactorGhost.transform.position, Interactor);

        hand.ReleaseObject();
        Assert.False(hand.dropHelpImage.activeSelf);
        Aim(0);
        Assert.Equal(new Vector3(0, 1, 2.5f), Interactor);
    }

    [Fact]
    public void RayNeitherOutlinesNorMovesWhileObjectGrabbedIsSet()
    {
        hand.SetObjectGrabbed(true);
        Aim(0);
        Assert.Equal(0, CanOutline);
        Assert.False(hand.helpCanvas.activeSelf);
        Assert.Equal(hand.interactorGhost.transform.position, Interactor);

        hand.SetObjectGrabbed(false);
        Aim(0);
        Assert.Equal(2.5f, CanOutline);
        Assert.Equal(new Vector3(0, 1, 2.5f), Interactor);
    }

    [Fact]
    public void ForcedHintShowsTextThenHides()
    {
        hand.GenerateHint("Pour slowly");
        Assert.True(hand.forcedHelpCanvas.activeSelf);
        Assert.Equal("Pour slowly", hand.forcedTextTarget.text);
        hand.Hidehint();
        Assert.False(hand.forcedHelpCanvas.activeSelf);
    }

    [Fact]
    public void ForceReleaseUngrabsOnlyOnceTheRayHasHit()
    {
        Holder.Grab(can.GetComponent<InteractableFacade>());
        // No ray has hit yet, so the held can is expected to stay.
        hand.ForceRelease();
        Assert.Single(Holder.GrabbedObjects);

        Aim(0);
        hand.objectGrabbed = true;
        hand.ForceRelease();
        Assert.Empty(Holder.GrabbedObjects);
        Assert.False(hand.objectGrabbed);
    }
}
