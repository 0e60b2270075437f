using System;
using UnityEngine;

/// <summary>
/// Trava de pagamento: com creditos iguais ou acima do pagamento automatico (maxCredit, do servidor) a maquina
/// trava (sPgt) ate pagar: nenhum jogo abre e a tecla R chama Paga(), que paga os creditos e avisa onPay.
/// valor (limite negativo) e uPass (codigo de liberacao) vem do servidor. Fica no objeto central da cena "Start".
/// </summary>
public class LockCheck : MonoBehaviour
{
    public static LockCheck instance;

    public bool sPgt;
    public int maxCredit;
    public int valor;
    public string uPass;
    /// <summary>Tela mostrada enquanto trava.</summary>
    public GameObject lockScreen;

    public event Action onPay;

    void Awake()
    {
        instance = this;
    }

    public void checkLock()
    {
        updateCurrentCredit(GlobalDatabase.Instance.Credits);
    }

    public void updateCurrentCredit(int credito)
    {
        sPgt = maxCredit > 0 && credito >= maxCredit;
        if (lockScreen != null) lockScreen.SetActive(sPgt);
    }

    /// <summary>Paga os creditos travados, destrava e avisa onPay.</summary>
    public void Paga()
    {
        Database dbase = new Database("hallo");
        dbase.GetAdmin();
        if (dbase.GetCredito() > 0)
        {
            PlayerPrefs.SetInt("lastPay", dbase.GetCredito());
            dbase.CashOut();
        }
        checkLock();
        if (onPay != null) onPay();
    }
}
