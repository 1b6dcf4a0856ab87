using UnityEngine;

public class ConicalHintSetter : MonoBehaviour
{
    public string hintString;
    /// <summary>
    /// Strips every "Left " substring once at startup, so the edited text is what later readers of
    /// hintString get.
    /// </summary>
    void Start()
    {
        //Serve for remove Left from the text, since it's used by other interactors
        hintString = hintString.Replace("Left ", "");
    }
}
