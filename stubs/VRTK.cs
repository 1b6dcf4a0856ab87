// Stand-in for the VRTK 4 facades that the project's scripts use. VRTK is engine code that needs Zinnia
// and the Unity engine, so it is not rebuilt: these hold only the members that are called, doing
// their plain part (holding grabbed objects, moving the teleport target).
using System.Collections.Generic;
using UnityEngine;
using Zinnia.Pointer;

namespace VRTK.Prefabs.Interactions.Interactables
{
    public class InteractableFacade : MonoBehaviour
    {
        public bool remoteTouching;
    }
}

namespace VRTK.Prefabs.Interactions.Interactors
{
    using VRTK.Prefabs.Interactions.Interactables;

    public class InteractorFacade : MonoBehaviour
    {
        private readonly List<GameObject> grabbed = new List<GameObject>();

        public IReadOnlyList<GameObject> GrabbedObjects => grabbed;

        public void Grab(InteractableFacade interactable)
        {
            grabbed.Add(interactable.gameObject);
        }

        /// <summary>Releases what this interactor holds.</summary>
        public void Ungrab()
        {
            grabbed.Clear();
        }
    }
}

namespace VRTK.Prefabs.Interactions.InteractableSnapZone
{
    using VRTK.Prefabs.Interactions.Interactables;

    /// <summary>The zone's own placement of a snapped object is engine work and is not rebuilt.</summary>
    public class SnapZoneFacade : MonoBehaviour
    {
        public virtual void Snap(GameObject objectToSnap) { }

        public virtual void Snap(InteractableFacade interactableToSnap) { }
    }
}

namespace VRTK.Prefabs.Locomotion.Teleporters
{
    public class TeleporterFacade : MonoBehaviour
    {
        /// <summary>What a teleport moves, such as the play area.</summary>
        public GameObject Target { get; set; }

        public void Teleport(ObjectPointer.EventData destination)
        {
            Target.transform.position = destination.Position;
        }
    }
}
