using UnityEngine;

public class SystemBlockerManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector. The class has no behaviour of its own.
    /// </summary>
    [SerializeField] ConfigUI configUI;
}
