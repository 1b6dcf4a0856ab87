/*
 * Every frame a forward ray from this object looks for colliders on the Interactable layer and
 * reads InteractableFacade, OutlinerSwitch and ConicalHintSetter from two parents above the hit
 * collider. Hits outline the object, show the help canvas with its hint and move the interactor
 * onto the hit point; Button-tagged hits instead set remoteTouching and park the interactor at the
 * origin. objectGrabbed, set by UpdateGrabbed, ReleaseObject or SetObjectGrabbed, suspends the
 * outline, hint and interactor moves while something is held.
 */
using UnityEngine;
using UnityEngine.UI;
using Zinnia.Tracking.Velocity;
using VRTK.Prefabs.Interactions;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;
using Zinnia.Pointer;

public class InteractorModifier : MonoBehaviour
{
    [Header("objectGrabbed")]
    public bool objectGrabbed;
    private Vector3 initialInteractorPossition;
    private RaycastHit rayHit;
    private GameObject grabbedObject;
    private InteractableFacade iFacade;
    /// <summary>
    /// Position the interactor is sent back to on grab and release.
    /// </summary>
    public GameObject interactorGhost;
    public GameObject interactor;
    public GameObject interactorFacade;
    public GameObject dropHelpImage;

    private GameObject lastHitObject;

    private InteractableFacade iFacadeHit;
    public GameObject helpCanvas;


    public GameObject forcedHelpCanvas;
    public Text hintTarget;
    public Text forcedTextTarget;

    GameObject leftInteractor;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void SetObjectGrabbed(bool value)
    {
        objectGrabbed = value;
    }

    /// <summary>
    /// Marks the hold, shows the drop help image and moves the interactor back to the ghost's
    /// position, so Update stops moving it to hit points.
    /// </summary>
    public void UpdateGrabbed()
    {
        Debug.Log(" Object : " + gameObject.name +  " was Grabbed ");
        objectGrabbed = true;
        dropHelpImage.SetActive(true);
        interactor.transform.position = interactorGhost.transform.position;
    }

    public void ReleaseObject()
    {
        dropHelpImage.SetActive(false);
        Debug.Log(" Object was released ");
        interactor.transform.position = interactorGhost.transform.position;
        objectGrabbed = false;
    }

    public void GenerateHint(string hint)
    {
        forcedHelpCanvas.SetActive(true);
        forcedTextTarget.text = hint;
    }

    public void Hidehint()
    {
        forcedHelpCanvas.SetActive(false);
    }

    /// <summary>
    /// Acts only after Update has recorded an interactable in iFacadeHit; it clears objectGrabbed
    /// and, if the InteractorFacade on interactorFacade holds any objects, calls Ungrab on it.
    /// </summary>
    public void ForceRelease()
    {
        if(iFacadeHit != null)
        { 
            objectGrabbed = false;
                if (interactorFacade.GetComponent<InteractorFacade>().GrabbedObjects.Count > 0)
            {
                Debug.Log("NAME ISSSSSSS" + interactorFacade.GetComponent<InteractorFacade>().GrabbedObjects[0].name);
                interactorFacade.GetComponent<InteractorFacade>().Ungrab();
                Debug.Log("IS IT STILL IN?" + (interactorFacade.GetComponent<InteractorFacade>().GrabbedObjects.Count > 0));
            }
            Debug.Log("SHOULD BE DE ATACHED");
        }

    }


    // Update is called once per frame
    void Update()
    {
        // Unlimited distance, restricted to the Interactable layer; every lookup below reads
        // components from the hit collider's parent's parent, so the collider must sit two levels
        // below that object.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out rayHit, Mathf.Infinity, LayerMask.GetMask("Interactable")))
        {
            
            // A hit always has a collider, so the last recorded interactable loses remoteTouching
            // at the start of every hit frame; the Button branch below sets it again, so it stays
            // true only while the ray remains on a button.
            if (iFacadeHit != null)
            {
                if (rayHit.collider.gameObject)
                {
                    iFacadeHit.remoteTouching = false;
                }
            }


            // The previous target's outline is cleared before lastHitObject moves to the current
            // hit, so an object's outline goes off once the ray leaves it.
            if(lastHitObject != null)
                if (lastHitObject.transform.parent.parent.GetComponent<OutlinerSwitch>())
                {
                    lastHitObject.transform.parent.parent.GetComponent<OutlinerSwitch>().ActivateOutline(false);
                }

            lastHitObject = rayHit.collider.gameObject;


            if (rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>() && !objectGrabbed)
            {
                if (rayHit.collider.transform.parent.parent.GetComponent<OutlinerSwitch>())
                {
                    rayHit.collider.transform.parent.parent.GetComponent<OutlinerSwitch>().ActivateOutline(true);
                }
                if (rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>())
                {
                    helpCanvas.SetActive(true);
                }
                // A missing ConicalHintSetter makes the hintString access throw; the empty catch
                // swallows it and hintTarget keeps its previous text.
                try
                {
                var conical = rayHit.collider.transform.parent.parent.GetComponent<ConicalHintSetter>();
                hintTarget.text = conical.hintString;
                }
                catch
                { }
            }
            else
            if (rayHit.collider.transform.parent.parent.GetComponent<ConicalHintSetter>() && !objectGrabbed)
            {
                helpCanvas.SetActive(true);
                try
                {
                    var conical = rayHit.collider.transform.parent.parent.GetComponent<ConicalHintSetter>();
                    hintTarget.text = conical.hintString;
                }
                catch
                { }
            }
            else
            {
                // This outline-off acts on lastHitObject, which already holds the current hit.
                helpCanvas.SetActive(false);

                if (lastHitObject != null)
                    if (lastHitObject.transform.parent.parent.GetComponent<OutlinerSwitch>())
                    {
                        lastHitObject.transform.parent.parent.GetComponent<OutlinerSwitch>().ActivateOutline(false);
                    }
            }
            
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * rayHit.distance, Color.red);


            // Plain interactables pull the interactor to the hit point and become iFacadeHit and
            // grabbedObject; the position check skips the move when it is already there.
            if (rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>() != null && interactor.transform.position != rayHit.point && !objectGrabbed && !rayHit.collider.CompareTag("Button"))
            {
                interactor.transform.position = rayHit.point;
                    iFacadeHit = rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>();
                    grabbedObject = rayHit.collider.transform.parent.parent.gameObject;
            }
            else if (!objectGrabbed && rayHit.collider.CompareTag("Button"))
            {
                if (rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>() != null)
                {
                    iFacadeHit = rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>();
                    iFacadeHit.remoteTouching = true;
                }
                try
                {
                    var conical = rayHit.collider.transform.parent.parent.GetComponent<ConicalHintSetter>();
                    hintTarget.text = conical.hintString;
                }
                catch
                { }
                // Buttons are reached through remoteTouching, so the interactor is parked at the
                // world origin instead of the hit point.
                interactor.transform.position = Vector3.zero;
            }

        }
        else
        {
            // No hit: outline off for the last target, help canvas hidden and remote touch
            // cleared.
            if (lastHitObject != null)
                if (lastHitObject.transform.parent.parent.GetComponent<OutlinerSwitch>())
                {
                    lastHitObject.transform.parent.parent.GetComponent<OutlinerSwitch>().ActivateOutline(false);
                }
            helpCanvas.SetActive(false);
            if (iFacadeHit != null)
            {
                iFacadeHit.remoteTouching = false;
            }
        }
    }
}
