/*
 * Delays a teleport: SetDestination stores the pointer event data and starts the wait, and
 * LateUpdate adds frame time until the total passes 1 second, then calls Teleport on teleFacade
 * and raises Selected with the same data.
 */
using UnityEngine;
using VRTK.Prefabs.Locomotion.Teleporters;
using Zinnia.Pointer;

public class TeleportAfterX : MonoBehaviour
{
    public TeleporterFacade teleFacade;
    public ObjectPointer.UnityEvent Selected = new ObjectPointer.UnityEvent();
    private bool isWaiting;
    private float timer;

    private ObjectPointer.EventData destination;
    /// <summary>
    /// Passing false cancels a pending teleport and LateUpdate then keeps timer at 0; passing true
    /// reuses the last stored destination.
    /// </summary>
    public void SetIsWaiting(bool value)
    {
        isWaiting = value;
    }
    void LateUpdate()
    {
        if (isWaiting)
        {
            timer = timer + Time.deltaTime; 
            if (timer > 1) 
            {
                isWaiting = false;
                    teleFacade.Teleport(destination);
                Debug.LogError(" Hey Time Has Elapsed! ");
                Selected.Invoke(destination);
            }
        }
        else
        {
            timer = 0;
        }
    }


    public void SetDestination(ObjectPointer.EventData tempDestination)
    {
        timer = 0;
        destination = tempDestination;
        isWaiting = true;
        Debug.LogError(" Hey Did It! ");
    }
}
