using System;
using UnityEngine;

/// <summary>Painel do PIX: avisa becameVisible cada vez que aparece, para o PixManager limpar os campos.</summary>
public class ClearPix : MonoBehaviour
{
    public event Action becameVisible;

    void OnEnable()
    {
        if (becameVisible != null) becameVisible();
    }
}
