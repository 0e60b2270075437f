// Stand-in for the cabinet's PHP server (not the real server): the state of the PIX endpoints and of the update
// download. PIX is a payment service: every charge it opens stays "pendente" (unpaid); nothing here pays it. Only a
// test's own call to MarcarPixPago marks a charge paid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CabinetServer
{
    public partial class ServerState
    {
        /// <summary>A charge opened by pix.php (a deposit into the cabinet).</summary>
        public class CobrancaPix
        {
            public string TransactionId, Idprod, Documento, Plataforma, QrCode;
            public decimal Valor;
            public string Status = "pendente";
        }

        // pix.php / consultar_pix.php, by transaction id
        public Dictionary<string, CobrancaPix> CobrancasPix = new Dictionary<string, CobrancaPix>();
        public int ConsultasPix;

        // cobrar_pix.php: every payout the cabinet asked for (its query: idprod, valor, tipo_chave, chave, documento, plataforma)
        public List<NameValueCollection> PagamentosPix = new List<NameValueCollection>();

        /// <summary>The file served as the update download (update.apk); setting CABINET_UPDATE_FILE.</summary>
        public string ArquivoAtualizacao = Environment.GetEnvironmentVariable("CABINET_UPDATE_FILE");

        /// <summary>For tests only: the payer paid this charge.</summary>
        public void MarcarPixPago(string transactionId)
        {
            lock (this) CobrancasPix[transactionId].Status = "pago";
        }
    }
}
