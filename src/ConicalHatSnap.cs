/*
 * Reacts to objects placed in this snap zone by matching the object's tag against the hats list
 * and invoking that entry's event. Both Snap overloads skip the base Snap and pass the snapped
 * GameObject to SwapHat, then log its tag.
 */
using UnityEngine;
using UnityEngine.UI;
using VRTK.Prefabs.Interactions;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.InteractableSnapZone;

public class ConicalHatSnap : SnapZoneFacade
{
    public Texture[] textures;
    public Renderer extRenderer;//Reference for the material from Cradle in general.

    private Material mat;

    public HatGroup[] hats;

    private int textureNumber;

    private AudioClip aclip;

    public UnityEngine.Events.UnityEvent VictoryCondition;

    // Start is called before the first frame update
    void Start()
    {

    }

    public override void Snap(GameObject objectToSnap)
    {
        SwapHat(objectToSnap);
        Debug.LogError("Name Tag is: " + objectToSnap.tag);
    }

    public override void Snap(InteractableFacade interactableToSnap)
    {
        
        SwapHat(interactableToSnap.gameObject);
        Debug.LogError("Name Tag is: " + interactableToSnap.gameObject.tag);
    }

    public void SwapHat(GameObject go)
    {
        string tagHat = go.tag;

        // Scans in array order and stops at the first HatGroup whose hatTag equals the tag
        // exactly, so with duplicate tags only the earlier event fires; a tag with no match does
        // nothing.
        foreach (HatGroup h in hats)
        {
            if (h.hatTag == tagHat)
            {
                h.hatEvent.Invoke();
                return;
            }
        }
        return;
    }




    [System.Serializable]
    public struct HatGroup
    {
        public string hatTag;
        public UnityEngine.Events.UnityEvent hatEvent;
    }
}
