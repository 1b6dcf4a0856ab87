/*
 * Turns a snapped price tag into feedback: the object's tag picks a cradle texture index and a
 * message for yellowMessages, and a match with victoryPriceTag fires VictoryCondition. Both Snap
 * overloads skip the base Snap and pass the snapped GameObject to SwapMainTexture, which sets the
 * texture last, after any victory event.
 */
using UnityEngine;
using UnityEngine.UI;
using VRTK.Prefabs.Interactions;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.InteractableSnapZone;
//HERE WE SWAP THE CRADLE TEXTURES BASE ON PRICE DECLARING!

public class ConicalSnapZoneFacade : SnapZoneFacade
{
    /// <summary>
    /// Only the member names matter here: SwapMainTexture compares victoryPriceTag.ToString(), such
    /// as "pt99", with a name chosen per tag, and the numeric values are never read.
    /// </summary>
    public enum PriceTags { pt50 = 50, pt75 = 75, pt99 = 99, pt100 = 100, pt150 = 150 }
    public Texture[] textures;
    public Renderer extRenderer;//Reference for the material from Cradle in general.

    private Material mat;

    public PriceTags victoryPriceTag;

    /// <summary>
    /// Index into textures set by the switch; it keeps its last value between snaps and starts at
    /// 0.
    /// </summary>
    private int textureNumber; //Control the crdle base on the digits.
    public Text yellowMessages;
    
    public UnityEngine.Events.UnityEvent VictoryCondition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public override void Snap(GameObject objectToSnap)
    {
        SwapMainTexture(objectToSnap);
        Debug.LogError("Name Tag is: " + objectToSnap.tag);
    }

    public override void Snap(InteractableFacade interactableToSnap)
    {
        SwapMainTexture(interactableToSnap.gameObject);
        Debug.LogError("Name Tag is: " + interactableToSnap.gameObject.tag);
    }

    public void SwapMainTexture(GameObject go)
    {
        string tagForCheck = "";//this is to check against our enum class with our string taking from tags
        // Each recognised tag sets the index, the enum name to compare and a visible message, for
        // example "75TAG" gives index 3, "pt75" and "That's still a bit cheap". Any other tag
        // leaves the message alone, tagForCheck empty and textureNumber at its previous value.
        switch (go.tag)
        {
            case "99TAG":
                textureNumber = 2;
                tagForCheck = "pt99";
                yellowMessages.gameObject.SetActive(true);
                yellowMessages.text = "That's the perfect price!";

                break;
            case "100TAG":
                tagForCheck = "pt100";
                yellowMessages.gameObject.SetActive(true);
                yellowMessages.text = "That's a bit too high!";
                textureNumber = 1;
                break;
            case "150TAG":
                tagForCheck = "pt150";
                textureNumber = 0;
                yellowMessages.gameObject.SetActive(true);
                yellowMessages.text = "That's expensive!";
                break;
            case "75TAG":
                tagForCheck = "pt75";
                textureNumber = 3;
                yellowMessages.gameObject.SetActive(true);
                yellowMessages.text = "That's still a bit cheap";
                break;
            case "50TAG":
                tagForCheck = "pt50";
                textureNumber = 4;
                yellowMessages.gameObject.SetActive(true);
                yellowMessages.text = "That's too cheap!";
                break;
        }

        // With victoryPriceTag set to pt99, a "99TAG" object yields "pt99" here and the event
        // fires; the empty string from an unrecognised tag never matches.
        if (tagForCheck == victoryPriceTag.ToString())
        {
            VictoryCondition.Invoke();
        }

        // textures needs at least five entries, since indices 0 to 4 are used.
        extRenderer.material.SetTexture("_MainTexture", textures[textureNumber]);
    }
}
