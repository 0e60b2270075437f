// Stand-in for the cabinet's PHP server (not the real server): the play-log tables.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CabinetServer
{
    public partial class ServerState
    {
        /// <summary>Rows of insere_matematica.php (slot rounds), each as sent plus "id" and "data_hora_jogada".</summary>
        public List<NameValueCollection> Jogadas = new List<NameValueCollection>();
        public List<NameValueCollection> JogadasBingo = new List<NameValueCollection>();
        public List<NameValueCollection> JogadasLuz = new List<NameValueCollection>();

        /// <summary>Set by a test or run: the inserts fail (database down) and store nothing.</summary>
        public bool FalhaJogadas;
    }
}
