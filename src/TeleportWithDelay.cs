using UnityEngine;
using VRTK.Prefabs.Locomotion.Teleporters;
using Zinnia.Pointer;

/// <summary>
/// Has no behaviour yet; delayed teleporting is handled by TeleportAfterX.
/// </summary>
public class TeleportWithDelay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
