// Stand-in for iTween (not the real iTween library): only iTween.Stop(GameObject). iTween is a
// MonoBehaviour in the global namespace; each running tween is one iTween component on its object.
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>Stops (destroys) the iTween components on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }
}
