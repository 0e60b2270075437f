/*
 * Localizes the labels of a roulette table interface. Each caption is held in a three-entry string
 * array ordered Portuguese, English, Spanish, and UpLang writes every inspector-assigned Text
 * label from the entry chosen by soundsListRol.instance.LangID. Many labels on the last-bets panel
 * and the second board copy the text of a label already set earlier in the same pass instead of
 * indexing an array, so the order of assignments inside UpLang matters. getPago exposes one more
 * localized string, and the public message arrays hold further texts, most of which this class
 * only exposes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradRoullet : MonoBehaviour {
	/// <summary>
	/// Inspector-assigned labels. UpLang writes every one of them, so an unassigned label makes it
	/// throw at that point and leaves the labels after it in the old language.
	/// </summary>
	public Text capCode1;
	public Text capCode2;
	public Text capSai;
	/// <summary>
	/// capWait shows the wait message from gei, and capSai shows gej, which reads MENU in all three
	/// languages.
	/// </summary>
	public Text capWait;
	public Text capAposta;
	public Text capValorCred;
	public Text capGanho;
	public Text capRodada;
	public Text capTempo;
	public Text capEstatisticas;
	public Text capImpar;
	public Text capPar;
	public Text capPreto;
	public Text capVermelho;
	public Text cap1A18;
	public Text cap19A36;
	public Text cap1Coluna;
	public Text cap2Coluna;
	public Text cap3Coluna;
	public Text capQuentes;
	public Text capFrios;
	public Text cap1Duzia;
	public Text cap2Duzia;
	public Text cap3Duzia;
	/// <summary>
	/// The P1 pair gets the Maior and Menor words, while the P2 pair is given the range texts
	/// instead: with LangID 1, capMaiorP2 shows 19 to 36 and capMenorP2 shows 1 to 18.
	/// </summary>
	public Text capMaiorP1;
	public Text capMenorP1;
	public Text capMaiorP2;
	public Text capMenorP2;
	public Text capBtCobrar;
	public Text capBtHelp;
	public Text capBtApagar;
	public Text capBtApagarTudo;
	public Text capBtDobrar;
	public Text capBtRepete;
	public Text capBtCoroar;
	public Text capValor;
	/// <summary>
	/// The dozen labels of P1 and P2 receive the same three texts, gdv, gdw and gdx.
	/// </summary>
	public Text cap1DuziaP1;
	public Text cap2DuziaP1;
	public Text cap3DuziaP1;
	public Text cap1DuziaP2;
	public Text cap2DuziaP2;
	public Text cap3DuziaP2;
	public Text capBtImparP1;
	public Text capBtParP1;
	public Text capBtImparP2;
	public Text capBtParP2;
	public Text capJogoZero;
	public Text capSetorZero;
	public Text capSetorOito;
	/// <summary>
	/// Both orphan labels show the same ged text.
	/// </summary>
	public Text capOrfaos1;
	public Text capOrfaos2;
	public Text capBtHistorico;
	public Text capMusic;
	public Text capSound;
	public Text capAllPlenos;

	/// <summary>
	/// Second copies of the P1 and P2 dozen and odd/even labels, which UpLang fills from those
	/// labels' text rather than from the arrays.
	/// </summary>
	public Text cap1DuziaLP1;
	public Text cap2DuziaLP1;
	public Text cap3DuziaLP1;
	public Text cap1DuziaLP2;
	public Text cap2DuziaLP2;
	public Text cap3DuziaLP2;
	public Text capBtImparLP1;
	public Text capBtParLP1;
	public Text capBtImparLP2;
	public Text capBtParLP2;

	//Last Bets
	public Text capApostaL;
	/// <summary>
	/// Last Bets panel labels. Most mirror the text of a main label, while capCreditosL, capValorL,
	/// capGanhoL2, capDataHora, capFechar, capJogadas and capNumeroSorteado read arrays directly.
	/// </summary>
	public Text capValorCredL;
	public Text capCreditosL;
	public Text capValorL;
	public Text capGanhoL2;
	public Text capDataHora;
	public Text capFechar;
	public Text capGanhoL;
	public Text capJogadas;
	public Text cap1A18L;
	public Text cap19A36L;
	public Text capMaiorP1L;
	public Text capMenorP1L;
	public Text capJogoZeroL;
	public Text capSetorZeroL;
	public Text capSetorOitoL;
	public Text capOrfaos1L;
	public Text capOrfaos2L;
	public Text capNumeroSorteado;



	/// <summary>
	/// Private caption tables, each indexed by LangID with entry 0 Portuguese, 1 English and 2
	/// Spanish. A LangID outside 0 to 2 makes the lookup throw IndexOutOfRangeException.
	/// </summary>
	string[] Aposta = new string[]{"Aposta","Bet","Apuesta"};
	string[] gdl = new string[]{"Valor do Crédito","Credit Value","Valor del Credito"};
	/// <summary>
	/// Credito is read only for capCreditosL.
	/// </summary>
	string[] Credito = new string[]{"Crédito","Credit","Credito"};
	string[] Ganho = new string[]{"Ganho","Gain","Gano"};
	string[] Rodada = new string[]{"Rodada","Round","Rodada"};
	string[] Tempo = new string[]{"Tempo","Time","Tiempo"};
	string[] gdm = new string[]{"Estátisticas","Statistics","Estadísticas"};
	string[] Impar = new string[]{"Ímpar","Odd","Impar"};
	string[] Par = new string[]{"Par","Even","Par"};
	string[] Preto = new string[]{"Preto","Black","Negro"};
	string[] gdn = new string[]{"Vermelho","Red","Rojo"};
	string[] gdo = new string[]{"1 à 18","1 to 18","1 a 18"};
	string[] gdp = new string[]{"19 à 36","19 to 36","19 a 36"};
	string[] gdq = new string[]{"1ª C","1st C","1ª C"};
	string[] gdr = new string[]{"2ª C","2nd C","2ª C"};
	string[] gds = new string[]{"3ª C","3rd C","3ª C"};
	string[] gdt = new string[]{"Números Quentes","Hot Numbers","Numeros Calientes"};
	string[] gdu = new string[]{"Números Frios","Cold Numbers","Números Frios"};
	string[] gdv = new string[]{"1ª Dúzia","1st Dozen","1ª Docena"};
	string[] gdw = new string[]{"2ª Dúzia","2nd Dozen","2ª Docena"};
	string[] gdx = new string[]{"3ª Dúzia","3rd Dozen","3ª Docena"};
	/// <summary>
	/// Maior and Menor label only the P1 pair, while P2 uses gdp and gdo.
	/// </summary>
	string[] Maior = new string[]{"Maior","Bigger","Mayor"};
	string[] Menor = new string[]{"Menor","Minor","Menor"};
	string[] Cobrar = new string[]{"Cobrar","Charge","Cobrar"};
	string[] Ajuda = new string[]{"Ajuda","Help","Ayuda"};
	string[] gdy = new string[]{"Apagar Aposta","Delete Bet","Eliminar Apuesta"};
	string[] gdz = new string[]{"Apagar Todas Apostas","Delete All Bets","Eliminar Todas las Apuestas"};
	string[] Dobrar = new string[]{"Dobrar","Double","Doble"};
	string[] Repete = new string[]{"Repete","Repeat","Repetir"};
	string[] Coroar = new string[]{"Coroar","Crown","Corona"};
	string[] Valor = new string[]{"Valor","Value","Valor"};
	string[] gea = new string[]{"Setor do Zero","Zero Sector","Sector del Zero"};
	string[] geb = new string[]{"Jogo Zero","Zero Game","Juego Zero"};
	string[] gec = new string[]{"Setor Oito","Eight Sector","Sector del Ocho"};
	string[] ged = new string[]{"Orfãos","Orphans","Huérfanos"};
	/// <summary>
	/// gee labels both the history button and capJogadas.
	/// </summary>
	string[] gee = new string[]{"Histórico","Historic","Histórico"};
	string[] gef = new string[]{"Música","Music","Música"};
	string[] Som = new string[]{"Som","Sound","Sonido"};
	/// <summary>
	/// geg is read only by getPago and ends in a space.
	/// </summary>
	string[] geg = new string[]{"Pago: ","Paid: ","Pagado: "};
	string[] geh = new string[]{"Todos de 0 à 36","All from 0 to 36","Todos de 0 a 36"};
	string[] gei = new string[]{"Por Favor, Aguarde...","Please Wait...","Por Favor, Espera"};
	string[] gej = new string[]{"MENU","MENU","MENU"};

	//Cretos da Mensagem
	public string[] makeBet = new string[]{ "Faça sua Aposta...", "Make your Bet...", "Haz tu Apuesta..." };
	/// <summary>
	/// Public message tables in the same language order. Within this class UpLang reads only
	/// numeroSorteado, Fechar, DataHora and capCode, and makeBet and the others are only exposed.
	/// </summary>
	public string[] noCredit = new string[]{ "Créditos Insuficientes...", "Insufficient Credit", "Créditos Insuficientes..." };
	public string[] goodLuck = new string[]{ "Boa Sorte!", "Good Luck!", "Buena Suerte!" };
	public string[] drawing = new string[]{ "Sorteando!", "Sorting!", "Sorteando!" };
	public string[] noBets = new string[]{ "Apostas Encerradas!", "No more Bets!", "Apuestas Cerradas!" };
	/// <summary>
	/// coinLimit and chipLimit keep a %c marker that nothing in this class replaces, so it shows as
	/// written unless the code displaying it substitutes a value.
	/// </summary>
	public string[] coinLimit = new string[]{ "Limite de Moedas: %c", "Coin Limit: %c", "Límite de Monedas: %c" };
	public string[] paying = new string[]{ "Pagando!", "Paying!", "Pagar!" };
	public string[] numeroSorteado = new string[]{ "Número Sorteado", "Drawn Number", "Número Dibujado" };
	public string[] Fechar = new string[]{ "Fechar", "Close", "Cerrar" };
	public string[] DataHora = new string[]{ "Data/Hora", "Date & Time", "Fecha y Hora" };
	public string[] chipLimit = new string[]{ "Limite de Ficha: %c por Rodada", "Chip Limit: %c per Round", "Límite de Ficha: %c por Ronda" };
	public string[] capCode = new string[]{ "INSERIR CÓDIGO", "INSERT CODE", "INSERTA CÓDIGO" };

	/// <summary>
	/// Returns geg for the current LangID, such as "Paid: " for LangID 1, and the trailing space
	/// lets a value follow it directly.
	/// </summary>
	public string getPago () {
		return geg [soundsListRol.instance.LangID];
	}

	void UpdateScreen () {
	}

	/// <summary>
	/// Rewrites every label for the current LangID in one pass. Mirror labels copy labels set
	/// earlier in the same call, so moving a copy above its source would leave it showing the
	/// previous language.
	/// </summary>
	public void UpLang( int a ){
		
		capSai.text = gej [soundsListRol.instance.LangID];
		capWait.text = gei [soundsListRol.instance.LangID];

		capAposta.text = Aposta [soundsListRol.instance.LangID];
		capValorCred.text = gdl  [soundsListRol.instance.LangID];
		capGanho.text = Ganho  [soundsListRol.instance.LangID];
		capRodada.text = Rodada  [soundsListRol.instance.LangID];
		capTempo.text = Tempo  [soundsListRol.instance.LangID];
		capEstatisticas.text = gdm  [soundsListRol.instance.LangID];
		capImpar.text = Impar  [soundsListRol.instance.LangID];
		capPar.text = Par  [soundsListRol.instance.LangID];
		capPreto.text = Preto  [soundsListRol.instance.LangID];
		capVermelho.text = gdn  [soundsListRol.instance.LangID];
		cap1A18.text = gdo  [soundsListRol.instance.LangID];
		cap19A36.text = gdp [soundsListRol.instance.LangID];
		cap1Coluna.text = gdq  [soundsListRol.instance.LangID];
		cap2Coluna.text = gdr  [soundsListRol.instance.LangID];
		cap3Coluna.text = gds  [soundsListRol.instance.LangID];
		capQuentes.text = gdt  [soundsListRol.instance.LangID];
		capFrios.text = gdu  [soundsListRol.instance.LangID];
		cap1Duzia.text = gdv  [soundsListRol.instance.LangID];
		cap2Duzia.text = gdw  [soundsListRol.instance.LangID];
		cap3Duzia.text = gdx  [soundsListRol.instance.LangID];
		capMaiorP1.text = Maior  [soundsListRol.instance.LangID];
		capMenorP1.text = Menor  [soundsListRol.instance.LangID];
		capMaiorP2.text = gdp [soundsListRol.instance.LangID];
		capMenorP2.text = gdo  [soundsListRol.instance.LangID];
		capBtCobrar.text = Cobrar  [soundsListRol.instance.LangID];
		capBtHelp.text = Ajuda  [soundsListRol.instance.LangID];
		capBtApagar.text = gdy [soundsListRol.instance.LangID];
		capBtApagarTudo.text = gdz  [soundsListRol.instance.LangID];
		capBtDobrar.text = Dobrar  [soundsListRol.instance.LangID];
		capBtRepete.text = Repete  [soundsListRol.instance.LangID];
		capBtCoroar.text = Coroar  [soundsListRol.instance.LangID];;
		capValor.text = Valor  [soundsListRol.instance.LangID];
		cap1DuziaP1.text = gdv  [soundsListRol.instance.LangID];
		cap2DuziaP1.text = gdw  [soundsListRol.instance.LangID];
		cap3DuziaP1.text = gdx  [soundsListRol.instance.LangID];
		cap1DuziaP2.text = gdv  [soundsListRol.instance.LangID];
		cap2DuziaP2.text = gdw  [soundsListRol.instance.LangID];
		cap3DuziaP2.text = gdx  [soundsListRol.instance.LangID];
		capBtImparP1.text = Impar  [soundsListRol.instance.LangID];
		capBtParP1.text = Par  [soundsListRol.instance.LangID];
		capBtImparP2.text = Impar  [soundsListRol.instance.LangID];
		capBtParP2.text = Par  [soundsListRol.instance.LangID];
		capJogoZero.text = geb  [soundsListRol.instance.LangID];
		capSetorZero.text = gea [soundsListRol.instance.LangID];
		capSetorOito.text = gec [soundsListRol.instance.LangID];
		capOrfaos1.text = ged  [soundsListRol.instance.LangID];
		capOrfaos2.text = ged  [soundsListRol.instance.LangID];
		capBtHistorico.text = gee  [soundsListRol.instance.LangID];
		capSound.text = Som  [soundsListRol.instance.LangID];
		capMusic.text = gef  [soundsListRol.instance.LangID];

		// These copies depend on the P1 and P2 dozen and odd/even labels having just been set.
		cap1DuziaLP1.text = cap1DuziaP1.text;
		cap2DuziaLP1.text = cap2DuziaP1.text;
		cap3DuziaLP1.text = cap3DuziaP1.text;
		cap1DuziaLP2.text = cap1DuziaP2.text;
		cap2DuziaLP2.text = cap2DuziaP2.text;
		cap3DuziaLP2.text = cap3DuziaP2.text;
		capBtImparLP1.text = capBtImparP1.text;
		capBtParLP1.text = capBtParP1.text;
		capBtImparLP2.text = capBtImparP2.text;
		capBtParLP2.text = capBtParP2.text;

		// The Last Bets headers reuse the main bet, credit value and gain captions, for example
		// Bet, Credit Value and Gain for LangID 1.
		capApostaL.text = capAposta.text;
		capValorCredL.text = capValorCred.text;
		capGanhoL.text = capGanho.text;

		cap1A18L.text = cap1A18.text;
		cap19A36L.text = cap19A36.text;

		// These Last Bets labels index the arrays themselves rather than copying a main label.
		capCreditosL.text = Credito [soundsListRol.instance.LangID];
		capValorL.text = Valor [soundsListRol.instance.LangID];
		capGanhoL2.text = Ganho [soundsListRol.instance.LangID];
		capDataHora.text = DataHora [soundsListRol.instance.LangID];
		capFechar.text = Fechar [soundsListRol.instance.LangID];

		// capJogadas takes gee, so with LangID 1 it reads Historic, the same as the history
		// button.
		capJogadas.text = gee [soundsListRol.instance.LangID];;

		// Copied after capMaiorP1, capMenorP1, capJogoZero, the sector labels and both orphan
		// labels were set earlier in this call.
		capMaiorP1L.text = capMaiorP1.text;
		capMenorP1L.text = capMenorP1.text;
		capJogoZeroL.text = capJogoZero.text;
		capSetorZeroL.text = capSetorZero.text;
		capSetorOitoL.text = capSetorOito.text;
		capOrfaos1L.text = capOrfaos1.text;
		capOrfaos2L.text = capOrfaos2.text;
	
		capNumeroSorteado.text = numeroSorteado [soundsListRol.instance.LangID];

		// geh names the bet on all numbers, for example All from 0 to 36 for LangID 1.
		capAllPlenos.text = geh [soundsListRol.instance.LangID];


		// capCode2 copies capCode1, so both code prompts match after this call.
		capCode1.text = capCode [soundsListRol.instance.LangID];
		capCode2.text = capCode1.text;
	}

	void OnEnable(){
	}
}
