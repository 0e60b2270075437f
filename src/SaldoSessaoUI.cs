using UnityEngine;

/// <summary>Saldo da sessao no kiosk; com ele na cena o MainUI nao escreve o preco.</summary>
public class SaldoSessaoUI : MonoBehaviour
{
}
