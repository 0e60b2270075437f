using UnityEngine;

/// <summary>A tela de configuracao que o SystemBlockerManager aponta.</summary>
public class ConfigUI : MonoBehaviour
{
}
