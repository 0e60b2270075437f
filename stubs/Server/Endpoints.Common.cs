// Stand-in for the cabinet's PHP server (not the real server): endpoint list. Each area writes its
// handlers in stubs/Server/Endpoints.<Area>.cs as
//     [Php("name.php")] static string Handler(ServerState state, NameValueCollection query)
// (or returning byte[], Reply or object), with its state in State.<Area>.cs. Nothing is registered here.
//
// Scripts the game calls (GET, Configs.Instance.Server.Address/address + script + hand-built query):
//   sendleiturarealtime.php                      MainUI.cs:55 (zero-meters report)
//   insere_matematica_giraluz.php                LogJogada.cs:83   \  round logs; must answer
//   insere_matematica_bingo.php                  LogJogada.cs:142   > {"msg":"Jogada cadastrada"};
//   insere_matematica.php                        LogJogada.cs:354,458,491  / a 414 drops the log
//   ler_estatistica_eltenor.php                  Statistics.cs:96
//   insere_estatistica_eltenor.php               Statistics.cs:209
//   verificar_realtime_novo.php                  MenuScript.cs:370 (realtime polling)
//   verificar_parametros_novo.php                MenuScript.cs:490 (parameter sync)
//   verificar_parametros.php                     MenuScript.cs:610 (old, unused), PixManager.cs:454
//   travar_acumulado.php                         MenuScript.cs:677 (answer "OK")
//   ler_matematica.php                           ScrJogadasTigre.cs:38
//   cobrar_pix.php, pix.php, consultar_pix.php   PixManager.cs:112, 158, 242
//   get_jogos_habilitados.php                    MenuFiltroCategoria.cs:56
namespace CabinetServer
{
}
