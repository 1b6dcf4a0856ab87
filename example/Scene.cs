using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;
using VRTK.Prefabs.Locomotion.Teleporters;

/// <summary>
/// What a scene would hold: the project's objects, laid out as the prefabs do, with the fields an
/// inspector would set and the events it would create. Textures and materials are blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>A price-tag zone whose cradle renderer shares one material.</summary>
    public static ConicalSnapZoneFacade PriceZone(ConicalSnapZoneFacade.PriceTags victoryPriceTag)
    {
        var zone = new GameObject("Price Zone").AddComponent<ConicalSnapZoneFacade>();
        zone.extRenderer = new GameObject("Cradle").AddComponent<Renderer>();
        zone.extRenderer.sharedMaterial = new Material("Cradle");
        zone.textures = new[] { "150", "100", "99", "75", "50" }.Select(price => new Texture { name = "Cradle " + price }).ToArray();
        zone.victoryPriceTag = victoryPriceTag;
        zone.yellowMessages = new GameObject("Yellow Messages").AddComponent<Text>();
        zone.yellowMessages.gameObject.SetActive(false);
        zone.VictoryCondition = new UnityEvent();
        return zone;
    }

    public static ConicalHatSnap HatZone(params string[] hatTags)
    {
        var zone = new GameObject("Hat Zone").AddComponent<ConicalHatSnap>();
        zone.hats = hatTags.Select(tag => new ConicalHatSnap.HatGroup { hatTag = tag, hatEvent = new UnityEvent() }).ToArray();
        return zone;
    }

    /// <summary>
    /// An interactable as the prefabs lay it out: InteractableFacade, OutlinerSwitch and
    /// ConicalHintSetter on the root, the collider and renderer two levels under it.
    /// </summary>
    public static GameObject Interactable(string name, Vector3 position, string hint, Material material, string colliderTag = "Untagged")
    {
        var root = new GameObject(name);
        root.AddComponent<InteractableFacade>();
        root.AddComponent<OutlinerSwitch>();
        root.AddComponent<ConicalHintSetter>().hintString = hint;
        var model = new GameObject(name + " Model");
        model.transform.parent = root.transform;
        var body = new GameObject(name + " Body") { tag = colliderTag, layer = LayerMask.NameToLayer("Interactable") };
        body.transform.parent = model.transform;
        body.transform.position = position;
        body.AddComponent<SphereCollider>();
        body.AddComponent<Renderer>().sharedMaterial = material;
        return root;
    }

    /// <summary>A hand that points with InteractorModifier, with its interactor, ghost, canvases and texts.</summary>
    public static InteractorModifier Hand(Vector3 position)
    {
        var hand = new GameObject("Right Hand").AddComponent<InteractorModifier>();
        hand.transform.position = position;
        hand.interactor = new GameObject("Interactor");
        hand.interactorGhost = new GameObject("Interactor Ghost");
        hand.interactorGhost.transform.position = position;
        hand.interactor.transform.position = position;
        hand.interactorFacade = new GameObject("Interactor Facade");
        hand.interactorFacade.AddComponent<InteractorFacade>();
        hand.dropHelpImage = Hidden("Drop Help Image");
        hand.helpCanvas = Hidden("Help Canvas");
        hand.forcedHelpCanvas = Hidden("Forced Help Canvas");
        hand.hintTarget = hand.helpCanvas.AddComponent<Text>();
        hand.forcedTextTarget = hand.forcedHelpCanvas.AddComponent<Text>();
        return hand;
    }

    public static TeleportAfterX Teleporter(GameObject playArea)
    {
        var teleporter = new GameObject("Teleporter").AddComponent<TeleportAfterX>();
        teleporter.teleFacade = teleporter.gameObject.AddComponent<TeleporterFacade>();
        teleporter.teleFacade.Target = playArea;
        return teleporter;
    }

    private static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }
}
