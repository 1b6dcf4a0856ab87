// Stand-in for the Zinnia types that the project's scripts name. Zinnia is engine code that is not
// served here, so it is not rebuilt: only the pointer's event data and event, and the namespace that a
// using names.
using UnityEngine;

namespace Zinnia.Pointer
{
    public class ObjectPointer : MonoBehaviour
    {
        /// <summary>Where the pointer points, such as a teleport destination.</summary>
        public class EventData
        {
            public Vector3 Position { get; set; }
        }

        public class UnityEvent : UnityEngine.Events.UnityEvent<EventData> { }
    }
}

namespace Zinnia.Tracking.Velocity { }
