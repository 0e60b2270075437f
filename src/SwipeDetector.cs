using System;
using UnityEngine;

/// <summary>
/// Arrasto horizontal (toque ou mouse) de pelo menos distanciaMinima: avisa OnSwipeLeft ou OnSwipeRight.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public static event Action OnSwipeLeft;
    public static event Action OnSwipeRight;

    public float distanciaMinima = 50f;

    Vector3 inicio;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            inicio = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            float dx = Input.mousePosition.x - inicio.x;
            if (dx <= -distanciaMinima && OnSwipeLeft != null) OnSwipeLeft();
            else if (dx >= distanciaMinima && OnSwipeRight != null) OnSwipeRight();
        }
    }
}
