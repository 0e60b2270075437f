using UnityEngine;

public class ScreenSet : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Applies 800 by 600 once at startup; Update does nothing.
        ScreenHelper.Apply(800, 600, true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
