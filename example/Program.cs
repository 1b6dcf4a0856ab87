// The engine's part for the project's scripts: builds the scene, runs frames through the stand-in
// engine and prints what each script did.
using System;
using UnityEngine;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;
using Zinnia.Pointer;

// Scene gives this zone five cradle textures for the prices 150, 100, 99, 75 and 50, in that
// order.
var priceZone = Scene.PriceZone(ConicalSnapZoneFacade.PriceTags.pt99);
int victories = 0;
priceZone.VictoryCondition.AddListener(() => victories++);
foreach (string priceTag in new[] { "150TAG", "99TAG", "Sticker" })
{
    var snapped = new GameObject(priceTag) { tag = priceTag };
    // Only 99TAG takes the InteractableFacade overload, so both Snap overloads run.
    if (priceTag == "99TAG")
    {
        priceZone.Snap(snapped.AddComponent<InteractableFacade>());
    }
    else
    {
        priceZone.Snap(snapped);
    }
    // material is the renderer's own copy, made on first use, so the snapped texture is read there
    // while the shared Cradle material keeps none.
    Console.WriteLine($"snapped {priceTag}: \"{priceZone.yellowMessages.text}\", cradle texture " +
        $"{priceZone.extRenderer.material.GetTexture("_MainTexture").name}, victories {victories}");
}

var hatZone = Scene.HatZone("Cowboy Hat", "Top Hat");
string hatWorn = "none";
// Each listener writes its own group's tag, since a foreach variable is a new variable on each
// pass and each lambda captures a different one.
foreach (ConicalHatSnap.HatGroup hat in hatZone.hats)
{
    hat.hatEvent.AddListener(() => hatWorn = hat.hatTag);
}
foreach (string hatTag in new[] { "Top Hat", "Scarf" })
{
    // Reset before each snap, so Scarf, which matches no group, prints none.
    hatWorn = "none";
    hatZone.Snap(new GameObject(hatTag) { tag = hatTag });
    Console.WriteLine($"snapped {hatTag}: hat event for {hatWorn}");
}

var outline = new Material("Outline");
GameObject can = Scene.Interactable("Can", new Vector3(0, 1, 3), "Left Trigger to grab the Left Can", outline);
GameObject bell = Scene.Interactable("Bell", new Vector3(2, 1, 2), "Press to ring the bell", outline, "Button");
InteractorModifier hand = Scene.Hand(new Vector3(0, 1, 0));
// A glow asked for, then taken back, before Start ran.
can.GetComponent<OutlinerSwitch>().MakeGlow(true);
can.GetComponent<OutlinerSwitch>().MakeGlow(false);
// All three requests come before the first frame; the tests expect Start to apply only each
// object's last one, leaving the can at 0 and the bell at 1.
bell.GetComponent<OutlinerSwitch>().MakeGlow(true);
var holder = hand.interactorFacade.GetComponent<InteractorFacade>();
holder.Grab(can.GetComponent<InteractableFacade>());
// No ray has hit yet, and the tests expect ForceRelease then to leave the can held.
hand.ForceRelease();
Console.WriteLine($"ForceRelease before any hit: {holder.GrabbedObjects.Count} held");

Material Own(GameObject interactable) => interactable.GetComponent<OutlinerSwitch>().materials[0];
// From (0, 1, 0), yaw 0 enters the can's 0.5 sphere at (0, 1, 2.5); yaw 45 looks along (0.71, 0,
// 0.71) at the bell body and passes the can; yaw 180 meets nothing. The first call also runs every
// Start.
void Aim(string at, float yaw)
{
    hand.transform.rotation = Quaternion.Euler(0, yaw, 0);
    Engine.Frame(0.02f);
    Console.WriteLine($"ray at {at}: hint \"{hand.hintTarget.text}\", help canvas {hand.helpCanvas.activeSelf}, " +
        $"can outline {Own(can).GetFloat("_OutlineAT")}, interactor at {hand.interactor.transform.position}, " +
        $"bell remote touch {bell.GetComponent<InteractableFacade>().remoteTouching}");
}

Aim("the can", 0);
Console.WriteLine($"hints: \"{can.GetComponent<ConicalHintSetter>().hintString}\", \"{bell.GetComponent<ConicalHintSetter>().hintString}\"");
Console.WriteLine($"glow: can {Own(can).GetFloat("_glowAmount")}, bell {Own(bell).GetFloat("_glowAmount")}, " +
    $"shared material {outline.GetFloat("_glowAmount")}");
// The bell body is tagged Button; the tests expect a remote touch, the can's outline back at 0 and
// the interactor parked at (0, 0, 0).
Aim("the bell", 45);
Aim("nothing", 180);

hand.UpdateGrabbed();
Console.WriteLine($"grabbed: drop help {hand.dropHelpImage.activeSelf}, interactor at {hand.interactor.transform.position}");
Aim("the can while held", 0);
hand.ReleaseObject();
Console.WriteLine($"released: drop help {hand.dropHelpImage.activeSelf}");
hand.SetObjectGrabbed(true);
Aim("the can after SetObjectGrabbed(true)", 0);
hand.SetObjectGrabbed(false);
Aim("the can after SetObjectGrabbed(false)", 0);

hand.GenerateHint("Hold the trigger to pour");
Console.WriteLine($"forced hint: canvas {hand.forcedHelpCanvas.activeSelf}, \"{hand.forcedTextTarget.text}\"");
hand.Hidehint();
Console.WriteLine($"hidden: canvas {hand.forcedHelpCanvas.activeSelf}");

hand.ForceRelease();
Console.WriteLine($"ForceRelease after a hit: {holder.GrabbedObjects.Count} held");

var playArea = new GameObject("Play Area");
TeleportAfterX teleporter = Scene.Teleporter(playArea);
teleporter.Selected.AddListener(destination => Console.WriteLine($"Selected fired for {destination.Position}"));
// Runs 0.25-second frames until the play area leaves the origin or 2 seconds pass, so a
// destination at the origin would run the full 2 seconds.
void Wait(string what)
{
    float waited = 0;
    for (; playArea.transform.position == Vector3.zero && waited < 2; waited += 0.25f)
    {
        Engine.Frame(0.25f);
    }
    Console.WriteLine($"{what}: play area at {playArea.transform.position} after {waited}s");
}

teleporter.SetDestination(new ObjectPointer.EventData { Position = new Vector3(4, 0, 4) });
Wait("teleport");
// Back to the origin, so the next Wait loops again.
playArea.transform.position = Vector3.zero;
teleporter.SetDestination(new ObjectPointer.EventData { Position = new Vector3(-3, 0, 1) });
// The tests expect replacing the destination to restart the wait, so only (5, 0, -2) is reached.
Engine.Frame(0.75f);
teleporter.SetDestination(new ObjectPointer.EventData { Position = new Vector3(5, 0, -2) });
Wait("destination replaced after 0.75s");
