// Stand-in for the cabinet's PHP server (not the real server): the PIX endpoints PixManager calls and the update
// download DownloadMannager fetches, answered from ServerState (State.Pix.cs). "success" is a JSON number (read with
// GetInt), everything else a string; the values come as the cabinet sends them, in Brazilian format ("10", "12,50").
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace CabinetServer
{
    static class PixEndpoints
    {
        static readonly CultureInfo Br = CultureInfo.GetCultureInfo("pt-BR");

        static string Json(int success, string key, object value)
        {
            return JsonSerializer.Serialize(new Dictionary<string, object> { ["success"] = success, [key] = value });
        }

        static bool Valor(string s, out decimal v)
        {
            return decimal.TryParse(s, NumberStyles.Number, Br, out v) && v > 0;
        }

        /// <summary>Opens a charge: {success, qr_code, transaction_id, msg}. It stays unpaid.</summary>
        [Php("pix.php")]
        static string Pix(ServerState s, NameValueCollection q)
        {
            decimal valor;
            if (!Valor(q["valor"], out valor) || string.IsNullOrEmpty(q["documento"]) || string.IsNullOrEmpty(q["idprod"]))
                return Json(0, "msg", "Valor ou documento invalido");
            var c = new ServerState.CobrancaPix
            {
                TransactionId = Guid.NewGuid().ToString("N"),
                Idprod = q["idprod"], Documento = q["documento"], Plataforma = q["plataforma"], Valor = valor,
            };
            c.QrCode = "PIX|" + c.Plataforma + "|" + c.TransactionId + "|" + valor.ToString("0.00", CultureInfo.InvariantCulture);
            s.CobrancasPix[c.TransactionId] = c;
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["success"] = 1, ["qr_code"] = c.QrCode, ["transaction_id"] = c.TransactionId, ["msg"] = "Cobranca criada",
            });
        }

        /// <summary>A charge's status: {success, msg: {status}}.</summary>
        [Php("consultar_pix.php")]
        static string Consultar(ServerState s, NameValueCollection q)
        {
            s.ConsultasPix++;
            ServerState.CobrancaPix c;
            if (q["transaction_id"] == null || !s.CobrancasPix.TryGetValue(q["transaction_id"], out c))
                return Json(0, "msg", "Transacao nao encontrada");
            return Json(1, "msg", new Dictionary<string, string> { ["status"] = c.Status });
        }

        /// <summary>A payout from the cabinet to a PIX key: recorded, {success, msg}.</summary>
        [Php("cobrar_pix.php")]
        static string Cobrar(ServerState s, NameValueCollection q)
        {
            decimal valor;
            if (!Valor(q["valor"], out valor) || !ChaveValida(q["tipo_chave"], q["chave"] ?? "") || string.IsNullOrEmpty(q["documento"]))
                return Json(0, "msg", "Dados do PIX invalidos");
            s.PagamentosPix.Add(q);
            return Json(1, "msg", "Pagamento enviado");
        }

        /// <summary>A PIX key of its type: CPF 11 digits, CNPJ 14, phone 10 or more, e-mail with "@", random key a UUID.</summary>
        static bool ChaveValida(string tipo, string chave)
        {
            int digitos = chave.Count(char.IsDigit);
            Guid g;
            switch (tipo)
            {
                case "cpf": return digitos == 11;
                case "cnpj": return digitos == 14;
                case "telephone": return digitos >= 10;
                case "email": return chave.IndexOf('@') > 0;
                case "chave_aleatoria": return Guid.TryParse(chave, out g);
            }
            return false;
        }

        /// <summary>The update download: the file named by ArquivoAtualizacao, 404 without one.</summary>
        [Php("update.apk")]
        static Reply Atualizacao(ServerState s, NameValueCollection q)
        {
            if (string.IsNullOrEmpty(s.ArquivoAtualizacao) || !File.Exists(s.ArquivoAtualizacao))
                return new Reply(404, "Not Found: update.apk");
            return new Reply(200, File.ReadAllBytes(s.ArquivoAtualizacao), "application/vnd.android.package-archive");
        }
    }
}
