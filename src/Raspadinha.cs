using UnityEngine;

/// <summary>O jogo de raspadinha que o LongPressMonitor aponta (a cena do jogo nao esta neste repositorio).</summary>
public class Raspadinha : MonoBehaviour
{
}
