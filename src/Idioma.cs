/*
 * Looks up interface texts by key in a table holding one string per language, choosing the column
 * from the country saved under "Country"; a key missing from the table comes back unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Textos da interface no idioma do pais gravado em "Country": 0 portugues, 1 ingles, 2 espanhol.
/// </summary>
public static class Idioma
{
    public static event Action OnLanguageChanged;

    /// <summary>
    /// Each array lists Portuguese, English and Spanish in that order, matching LangID; every entry
    /// needs all three or a higher index would fall off the end.
    /// </summary>
    static readonly Dictionary<string, string[]> textos = new Dictionary<string, string[]>
    {
        { "Credits", new[] { "Créditos", "Credits", "Créditos" } },
        { "Validation", new[] { "Validação", "Validation", "Validación" } },
        { "Device", new[] { "Dispositivo", "Device", "Dispositivo" } },
        { "Win", new[] { "Ganhou", "Win", "Ganó" } },
        { "No", new[] { "Não", "No", "No" } },
        { "PixFieldsReq", new[] { "Preencha todos os campos", "Fill in all fields", "Complete todos los campos" } },
        { "PixOpSuccess", new[] { "Operação realizada com sucesso", "Operation successful", "Operación realizada con éxito" } },
        { "PixWait", new[] { "Aguarde...", "Please wait...", "Espere..." } },
        { "PixScanQR", new[] { "Leia o QR Code para pagar", "Scan the QR code to pay", "Escanee el código QR para pagar" } },
        { "PixCopied", new[] { "Código copiado", "Code copied", "Código copiado" } },
        { "PixFillValue", new[] { "Informe o valor", "Enter the amount", "Ingrese el valor" } },
        { "PixFillData", new[] { "Informe seus dados", "Enter your details", "Ingrese sus datos" } },
        { "PixPaid", new[] { "Pagamento recebido", "Payment received", "Pago recibido" } },
        { "PixPayFail", new[] { "Falha no pagamento", "Payment failed", "Falla en el pago" } },
    };

    public static int LangID
    {
        get
        {
            // Read on every access rather than cached, so a new "Country" value applies at the
            // next Get.
            string pais = PlayerPrefs.GetString("Country", string.Empty);
            if (pais == "England") return 1;
            if (pais == "Spain") return 2;
            // Any other country, or none saved, falls back to Portuguese.
            return 0;
        }
    }

    /// <summary>Uma chave sem texto volta como veio.</summary>
    public static string Get(string chave)
    {
        string[] t;
        // Example: Get("Win") with Country "Spain" gives LangID 2, so "Ganó"; Get("Bonus") is not
        // in the table and returns "Bonus".
        return textos.TryGetValue(chave, out t) ? t[LangID] : chave;
    }
}
