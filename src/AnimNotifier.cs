using UnityEngine;

public class AnimNotifier : MonoBehaviour
{
    public delegate void OnEndAnimation();
    public event OnEndAnimation EndAnimation;

    /// <summary>
    /// Raises EndAnimation. With no subscribers it does nothing, so callers need no check.
    /// </summary>
    public void EndPlay()
    {
        if (EndAnimation != null)
            EndAnimation();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
