#pragma warning disable 0618 // Desabilitar warnings de APIs obsoletas temporariamente
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
using UnityEngine;
using Leguar.TotalJSON;
using UnityEngine.UI;
using OPS.Obfuscator.Attribute;

using BestHTTP;

[DoNotObfuscateClass]
public class MenuScript : MonoBehaviour
{
    public GameObject pgtScreen;
    public GameObject[] noPayButtonMode;
    public Text pgtCredito;
    public Text pgtDinheiro;
    public Text pgtValida;
    public Text pgtDisp;
    public InputField pgPass;
    bool sPgt;
    int cliques,pgClick;
    public Database dbase;
    public GameObject creditPriceUI;
    public Text versaoTxt,txtGanho,txtDispositivo;
    public GameObject kioskButton;
    public GameObject pixButton;
    public int credito = 0;
    public string dispositivo;
    public double acumMin=0, acumMed=0, acumMax=0, acumMax2=0, acumBingoIni=0, acumBingo=0, acumBingoMax=0;
    public int lastversion=0;
    public CultureInfo ci;
    public int waiter=0;
    public double eFix = 0;
    public int lastSync = 0;
    public int lastActivity = 0;
    public bool kioskAtivado;
	//! Valores de botões do MENU JOGAR.
	private static readonly int[] ValoresInterface1 = { 100, 200, 500, 1000, 2000, 5000, 10000 };

	//! Valores de botões do MENU JOGAR.
	private static readonly int[] ValoresInterface2 = { 100, 500, 1000, 2000, 5000, 10000, 20000 };

	//! Teclas de Números.
	private static readonly KeyCode[] TeclasNumero = {
		KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3,
		KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7
	};

	//! Teclas do Numpad.
	private static readonly KeyCode[] TeclasNumpad = {
		KeyCode.Keypad1, KeyCode.Keypad2, KeyCode.Keypad3,
		KeyCode.Keypad4, KeyCode.Keypad5, KeyCode.Keypad6, KeyCode.Keypad7
	};

    void OnEnable()
    {
        Configs.AtualizarBotoesCobrar(noPayButtonMode);
    }

    public void showPix()
    {
        if (PixManager.instance != null && PixManager.instance.pixUI != null && PixManager.instance.enablePix)
        {
            PixManager.instance.pixUI.SetActive(true);
            PixManager.instance.onPix -= onPix;
            PixManager.instance.onPix += onPix;
        }
    }

    // Mostra/esconde o botão de PIX conforme flag do servidor (PixManager.instance.enablePix).
    private void AtualizaBotaoPix()
    {
        if (pixButton == null) return;
        pixButton.SetActive(PixManager.instance != null && PixManager.instance.enablePix);
    }

    public void clickPGT()
    {
        cliques++;
        if(cliques>=3){
            if(!sPgt){
                Paga();
            }
        }
    }
    public void showPass()
    {
         pgClick++;
        if(pgClick >2){
            pgPass.gameObject.SetActive(true);
            pgClick =0;
        }
    }

    public void pagamentoManual(){
        if(sPgt){
            if(pgPass.text == PlayerPrefs.GetString("pgtPass", "1234")) {
                pgPass.gameObject.SetActive(false);
                pgClick = 0;
                Paga();
            }
        }
    }

    
    public void Paga(){
        credito = GlobalDatabase.Instance.Credits; // Usando o GlobalDatabase
        print("paga: "+credito+" "+sPgt);
        lastActivity = 0;
        if(sPgt==false && credito>0){
            System.DateTime moment = DateTime.Now;
            string _data = moment.ToString("d", ci) + " - " + moment.ToString("t", ci);
            System.DateTime unixStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc); 
            double unixTimeStampUTC = (System.DateTime.UtcNow - unixStart).TotalSeconds;  
            sPgt=true;
            pgtScreen.SetActive(sPgt);
            pgtDinheiro = GameObject.Find("pgt_Dinheiro").GetComponent<Text>();
            pgtCredito = GameObject.Find("pgt_Credito").GetComponent<Text>();
            pgtValida = GameObject.Find("pgt_Valida").GetComponent<Text>();
            pgtCredito.text = Idioma.Get("Credits")+": "+credito;
            pgtDinheiro.text = GetCreditosFormatado();
            pgtValida.text = Idioma.Get("Validation")+": "+unixTimeStampUTC;
            pgPass.gameObject.SetActive(false);
            pgtDisp.text = Idioma.Get("Device") + ": " + dispositivo;
            pgClick=0;
		}else if(sPgt){
            if(GlobalDatabase.Instance.Credits>0){
                PlayerPrefs.SetInt("lastPay", GlobalDatabase.Instance.Credits); // Guarda o valor pago
                PlayerPrefs.Save();
                dbase.CashOut();
			}
            credito = 0;
            cliques = 0;
            sPgt=false;
            pgtScreen.SetActive(sPgt);
            txtGanho.text = GetCreditosFormatado();
            // Força o LockCheck a atualizar o estado visual
            if(LockCheck.instance != null) {
                LockCheck.instance.checkLock();
            }
        }
    }
    
    void Awake()
    {
		Screen.SetResolution(800, 600, true);
		ScreenHelper.SetResolution(800, 600);

        kioskAtivado = SystemConfig.Instance.KioskStart;
        txtGanho = GameObject.Find("creditos").GetComponent<Text>();
        txtDispositivo = GameObject.Find("dispositivo").GetComponent<Text>();
        versaoTxt.text = "v "+Application.version;
        dbase = new Database("hallo");
        dbase.GetAdmin();

        if (Application.platform == RuntimePlatform.WebGLPlayer) {
            AdjustToWebGLVersion();
        }
        
        UpdateCI();
    }
    
    void AdjustToWebGLVersion()
    {
        // No WebGL, esconder o botão Kiosk
        kioskButton.SetActive(false);
        
        // Ajustar posição e tamanho do dispositivo text
        RectTransform dispositivoRect = txtDispositivo.GetComponent<RectTransform>();
        Vector3 pos = dispositivoRect.localPosition;
        pos.x = 274.49f;
        dispositivoRect.localPosition = pos;
        
        Vector2 size = dispositivoRect.sizeDelta;
        size.x = 550.9f;
        dispositivoRect.sizeDelta = size;
    }
    void UpdateCI() {
        string country = PlayerPrefs.GetString("Country", string.Empty);
        if(country=="Brazil") ci = CultureInfo.CreateSpecificCulture("pt-BR");
        else if(country=="Portugal") ci = CultureInfo.CreateSpecificCulture("pt-PT");
        else if(country=="Spain") ci = CultureInfo.CreateSpecificCulture("es-ES");
        else if(country=="France") ci = CultureInfo.CreateSpecificCulture("fr-FR");
        else if(country=="England") ci = CultureInfo.CreateSpecificCulture("en-GB");
        else if(country=="Germany") ci = CultureInfo.CreateSpecificCulture("de-DE");
    }
    string GetCreditosFormatado() {
        return (dbase.GetCredito()/100f).ToString("C", ci);
    }
	void Start () {
		credito = GlobalDatabase.Instance.Credits;
        dispositivo = GlobalDatabase.Instance.DeviceID;
        txtDispositivo.text = "ID: " + dispositivo;

        // Buscar acumulados do Database
        acumMin = dbase.GetAcumulado(0);
        acumMed = dbase.GetAcumulado(1);
        acumMax = dbase.GetAcumulado(2);
        acumMax2 = dbase.GetAcumulado(3);
        acumBingoIni = dbase.Acum6Ini();
        acumBingo = dbase.GetAcumulado(5);
        acumBingoMax = dbase.acum6max;

        // Buscar última versão
        lastversion = PlayerPrefs.GetInt("lastversion", 0);

        StartCoroutine(SincronizarParametros());
        StartCoroutine(realtimeServer());

        if(dbase.GetDestrava()==-1){
            StartCoroutine(TravarAcumulado());
        }
        GlobalDatabase.Instance.OnLeituraUpdate -= onPaga;  // remover se já havia
        GlobalDatabase.Instance.OnLeituraUpdate += onPaga;
        int prize =(int)dbase.GetCreditoBingo();
        if(prize<0){
            int last = PlayerPrefs.GetInt("lastPrizeBingo", 0);
            if(last>0){
                dbase.SetCreditoBingo(prize+(last));
                PlayerPrefs.SetInt("lastPrizeBingo", 0);
                PlayerPrefs.Save();
            }
        }
        int RealLock = PlayerPrefs.GetInt("rllc", 0);
        if(RealLock>0){
            credito = credito+RealLock;
            dbase.SetCredito(credito);
            PlayerPrefs.SetInt("rllc", 0);
        }
        txtGanho.text = GetCreditosFormatado();
        AtualizaBotaoPix();
	}

    void OnDestroy() {
        if (GlobalDatabase.Instance != null)
            GlobalDatabase.Instance.OnLeituraUpdate -= onPaga;
    }
    // Update is called once per frame
    void Update () {
    	onKey();
    }
    void OnApplicationPause(bool pauseStatus) {
        if(!pauseStatus){
            // Atualiza créditos ao retornar
            credito = GlobalDatabase.Instance.Credits;
            txtGanho.text = GetCreditosFormatado();
        }
    }

    private bool PixAberto()
    {
        return PixManager.instance != null && PixManager.instance.pixUI != null && PixManager.PixAberto;
    }

    void onKey() {
        int ip = SystemConfig.Instance.InterfaceMode;
		if (Input.GetKeyDown(KeyCode.R))
		{
			// Se for R (Pagar), ignorar se PIX estiver aberto ou se estiver em processo de pagamento (para desbloqueio)
			if (!PixAberto() && (LockCheck.instance == null || !LockCheck.instance.sPgt)) {
				Paga();
				return;
			}
			else if (LockCheck.instance != null && LockCheck.instance.sPgt) { // Se estiver bloqueado, é para liberar o pagamento
				LockCheck.instance.Paga();
				return;
			}
		}

        // Se o PIX estiver aberto, BLOQUEAR estas teclas para não atrapalhar o pagamento
		if (PixAberto()) return; // Sai da função sem processar mais nada do teclado

        // Ativar modo ADM..
        bool keyP = false;
        if(ip==0) keyP = Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4);
        else keyP = Input.GetKeyDown(KeyCode.L);

        if(keyP && !sPgt && AdmScreen.Instance != null)
        {
            AdmScreen.Instance.showAdm();
            return;
        }
            if(dbase.GetCreditosPorTeclado())
            {
                if(ip == 1 || ip == 2)
                {
                    int[] valoresAtivos = ip == 2 ? ValoresInterface2 : ValoresInterface1;

                    for(int i=0; i<valoresAtivos.Length; i++)
                    {
                        if(Input.GetKeyDown(TeclasNumero[i]) || Input.GetKeyDown(TeclasNumpad[i]))
                        {
                            lastActivity = 0;
                            poeCredito(valoresAtivos[i]);
                        }
                    }
                }
                else if(Input.GetKeyDown(KeyCode.P))
                {
                    lastActivity = 0;
                    poeCredito(100);
                }
                if(Input.GetKeyDown(KeyCode.X))
                {
                    lastActivity = 0;
                    poeCredito(50);
                }
            }
    }
    public void poeCredito(int a){
		Debug.Log("[Menu.poeCredito] valor=" + a);
		if(a > 0){
			if(dbase == null) dbase = new Database("hallo");
			try {
				dbase.GetAdmin();
				dbase.InsertCreditsFromExternal(a, 1);
				// Reler credito DEPOIS de InsertCreditsFromExternal
				credito = dbase.GetCredito();
				if(txtGanho != null) txtGanho.text = GetCreditosFormatado();
				LockCheck.instance.checkLock();
				eFix = 0;
				waiter = 0;
				Debug.Log("[Menu.poeCredito] gravado, credito agora=" + credito);
			} catch(Exception e) {
				Debug.LogWarning("[Menu.poeCredito] excecao: " + e.Message);
			}
		}
	}
    public IEnumerator preFix(){
        if(waiter<1){
            if(eFix>0){
                FixEntrada();
            }
            waiter=0;
        }else{
            yield return new WaitForSeconds(0.001f);
            waiter--;
            callPrefix();
        }
    }
    public void callPrefix(){
        StartCoroutine(preFix());
    }
    public void addTicket(int a){
	    dbase.InsertCreditsFromExternal(a, 4);
		txtGanho.text = GetCreditosFormatado();
		credito = dbase.GetCredito();
    }
    public void FixEntrada(){
        if(eFix>0){
           if(sPgt){
               sPgt=false;
               pgtScreen.SetActive(sPgt);
           }
            credito=credito+((int)eFix);
           dbase.InsertCreditsFromExternal((int)eFix, 1);
		   txtGanho.text = GetCreditosFormatado();
		   // Re-ler credito salvo (InsertCreditsFromExternal pode normalizar/limitar)
		   credito = dbase.GetCredito();
           eFix=0;
        }
    }

    IEnumerator realtimeServer()
    {
        while(true) {
        string url = Configs.Instance.Server.Address + "verificar_realtime_novo.php?idprod=" + dispositivo
        + "&acum1=" + acumMin + "&acum2=" + acumMed + "&acum3=" + acumMax + "&acum4=" + acumMax2
        + "&dispversion=" + lastversion + "&platform=" + SystemInfo.operatingSystem
        + "&version=" + Application.version;
        HTTPRequest www = new HTTPRequest(new Uri(url));
        yield return www.Send();
        if (www.Response != null) {
				try {
				Leguar.TotalJSON.JSON jsonrealtimeServer = JSON.ParseString(www.Response.DataAsText.Trim());
                
                lastSync = 0;
                int minSend = jsonrealtimeServer.GetInt("limiteNegativo");
                if(minSend > 0){ // garante o não envio negativo
                    minSend = minSend -(minSend+minSend);
                }
                LockCheck.instance.valor = minSend;
				
				int lockCheck = jsonrealtimeServer.GetInt("pagamentoAutomatico");
				if (lockCheck != LockCheck.instance.maxCredit)
				{
					LockCheck.instance.maxCredit = lockCheck;
					LockCheck.instance.checkLock();
				}

				LockCheck.instance.uPass = jsonrealtimeServer.GetString("codigoLiberacao");

				if (Configs.AplicarPermissaoCobrar(jsonrealtimeServer))
				{
					Configs.AtualizarBotoesCobrar(noPayButtonMode);
				}
				
				if (jsonrealtimeServer.GetString("servidor") == "OFF")
				{
					SceneManager.LoadScene("Bloqueado");
				}
				else
				{
					if (dbase.GetDestrava() != -1)
					{
						dbase.SetDestrava(int.Parse(jsonrealtimeServer.GetString("destrava")));
						
						if (dbase.GetDestrava2() != -1)
						{
							dbase.SetDestrava2(Database.SafeInt(jsonrealtimeServer.GetString("destrava2")));
						}
					}
				}

				if(int.Parse(jsonrealtimeServer.GetString("zerarLeituraVirtual")) == 1 && credito < 1) {
					dbase.ClearVirtual();
					if(int.Parse(jsonrealtimeServer.GetString("zerarLeituraVirtual")) == 1 && credito < 1) {
						dbase.ClearVirtual();
						SceneUtils.LoadGameMenu(false);
						UnityEngine.Debug.Log("Limpou Virtual");
					}
					UnityEngine.Debug.Log("Limpou Virtual");
				}

				if(jsonrealtimeServer.GetString("enviar_leitura")== "1" && AdmScreen.Instance.uiScr.activeInHierarchy==false) {
					AdmScreen.Instance.showAdm();
				} else if( jsonrealtimeServer.GetString("enviar_leitura")== "0" && AdmScreen.Instance.uiScr.activeInHierarchy == true) {
					AdmScreen.Instance.showAdm();
				}

				if(jsonrealtimeServer.GetString("creditos") != "SC") {
						lastActivity = 0;
						int val = int.Parse(jsonrealtimeServer.GetString("creditos"));
						if(val>0){
							val = val*100;
							dbase.GetAdmin();
							dbase.InsertCreditsFromExternal(val, 2);
							txtGanho.text = GetCreditosFormatado();
							credito = dbase.GetCredito();
							LockCheck.instance.checkLock();
						}
						// -7: servidor mandou cobrar
						if(val == -7){ // chamada do servidor
							if(!LockCheck.instance.sPgt){
								Paga();
							}else{
								Paga2();
							}
						}
					}
				} catch (Exception e) {
					Debug.LogWarning("realtimeServer: " + e.Message);
				}
                } else {
                    if(lastSync >= 40){
                        SceneManager.LoadScene("Bloqueado");
                    }
					Debug.Log("WWW Error: "+url);
                }
                yield return new WaitForSeconds(5);
                lastSync=lastSync+5;
                // Mantém tempo com atividade
                lastActivity=lastActivity+6;
                if(lastActivity>350){
                    if(kioskAtivado){
						SceneUtils.LoadMainScene();
                    }
                }
        }
        
    }
    void onPaga() {
		credito = 0;
		txtGanho.text = GetCreditosFormatado();
		LockCheck.instance.checkLock();
	}
    void onPix() {
		credito = dbase.GetCredito();
		txtGanho.text = GetCreditosFormatado();
		LockCheck.instance.checkLock();
	}

	void Paga2(){
		lastActivity = 0;
		PlayerPrefs.SetInt("lastPay", credito);
		PlayerPrefs.Save();
		dbase.CashOut();
		credito = 0;
		txtGanho.text = GetCreditosFormatado();
		LockCheck.instance.checkLock();
	}

	IEnumerator SincronizarParametros() {
		if(dbase.GetCredito() > 0) {
			// NÃO zerar os arquivos de crédito - preservar vendas pendentes
		}

		string url = Configs.Instance.Server.Address + "verificar_parametros_novo.php?idprod=" + dispositivo;
        HTTPRequest www = new HTTPRequest(new Uri(url));
        yield return www.Send();
        if(www.Response != null) {
					Leguar.TotalJSON.JSON jsonparametros = JSON.ParseString(www.Response.DataAsText.Trim());
					int paramversion = int.Parse(jsonparametros.GetString("lastversion")); // versao no php
                    // Difere da versao atual aqui
                    if(paramversion > lastversion) {
                        acumMin = double.Parse(jsonparametros.GetString("acum1med"), CultureInfo.InvariantCulture);
                        acumMed = double.Parse(jsonparametros.GetString("acum2med"), CultureInfo.InvariantCulture);
                        acumMax = double.Parse(jsonparametros.GetString("acum3med"), CultureInfo.InvariantCulture);
                        acumMax2 = double.Parse(jsonparametros.GetString("acum4med"), CultureInfo.InvariantCulture);
                        acumBingo = double.Parse(jsonparametros.GetString("acum6med"), CultureInfo.InvariantCulture);
                        dbase.SetAcumulado(0, acumMin); 
                        dbase.SetAcumulado(1, acumMed); 
                        dbase.SetAcumulado(2, acumMax); 
                        dbase.SetAcumulado(3, acumMax2);
                        dbase.SetAcumulado(5, acumBingo*100); // 👈 Agora o Bingo

						PlayerPrefs.SetInt("GrandHM", (int)(double.Parse(jsonparametros.GetString("acum10med"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MajorHM", (int)(double.Parse(jsonparametros.GetString("acum9med"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MinorHM", (int)(double.Parse(jsonparametros.GetString("acum8med"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MiniHM", (int)(double.Parse(jsonparametros.GetString("acum7med"), CultureInfo.InvariantCulture) * 100));

                        Debug.LogError("Site Alterou parametro: ");
                        Debug.LogError("Anterior: " + lastversion + " atual: " + paramversion);
                        dbase.SetAcum1Ini(double.Parse(jsonparametros.GetString("acum1min"), CultureInfo.InvariantCulture));
                        dbase.SetAcum2Ini(double.Parse(jsonparametros.GetString("acum2min"), CultureInfo.InvariantCulture));
                        dbase.SetAcum3Ini(double.Parse(jsonparametros.GetString("acum3min"), CultureInfo.InvariantCulture));
                        dbase.SetAcum4Ini(double.Parse(jsonparametros.GetString("acum4min"), CultureInfo.InvariantCulture));
                        dbase.SetAcum1Max(double.Parse(jsonparametros.GetString("acum1max"), CultureInfo.InvariantCulture));
                        dbase.SetAcum2Max(double.Parse(jsonparametros.GetString("acum2max"), CultureInfo.InvariantCulture));
                        dbase.SetAcum3Max(double.Parse(jsonparametros.GetString("acum3max"), CultureInfo.InvariantCulture));
                        dbase.SetAcum4Max(double.Parse(jsonparametros.GetString("acum4max"), CultureInfo.InvariantCulture));
                        dbase.SetAcumulado(4, double.Parse(jsonparametros.GetString("acum5max"), CultureInfo.InvariantCulture));
                        dbase.SetAcuPor(double.Parse(jsonparametros.GetString("porcent_acumu"), CultureInfo.InvariantCulture));
                        dbase.SetAcum6Ini(double.Parse(jsonparametros.GetString("acum6min"), CultureInfo.InvariantCulture)*100);
                        dbase.setAcum6Max(double.Parse(jsonparametros.GetString("acum6max"), CultureInfo.InvariantCulture)*100);

						PlayerPrefs.SetInt("GrandHMMin", (int)(double.Parse(jsonparametros.GetString("acum10min"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MajorHMMin", (int)(double.Parse(jsonparametros.GetString("acum9min"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MinorHMMin", (int)(double.Parse(jsonparametros.GetString("acum8min"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MiniHMMin", (int)(double.Parse(jsonparametros.GetString("acum7min"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("GrandHMMax", (int)(double.Parse(jsonparametros.GetString("acum10max"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MajorHMMax", (int)(double.Parse(jsonparametros.GetString("acum9max"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MinorHMMax", (int)(double.Parse(jsonparametros.GetString("acum8max"), CultureInfo.InvariantCulture) * 100));
						PlayerPrefs.SetInt("MiniHMMax", (int)(double.Parse(jsonparametros.GetString("acum7max"), CultureInfo.InvariantCulture) * 100));

                        dbase.SetCentavosBingo(int.Parse(jsonparametros.GetString("centavosbingo")));
						dbase.SetMatematicaSlot(int.Parse(jsonparametros.GetString("matematica_slot")));
						dbase.SetModoSlot(int.Parse(jsonparametros.GetString("modo_slot")));
                        dbase.SetDificul(int.Parse(jsonparametros.GetString("dificuldade")));
                        lastversion = paramversion;
                        PlayerPrefs.SetInt("lastversion", lastversion);
                        
                    }

					bool zerarVirtual = int.Parse(jsonparametros.GetString("zerarleituravirtual")) == 1;
					bool zerarParcial = int.Parse(jsonparametros.GetString("zerarleituraparcial")) == 1;
					if (zerarVirtual)
					{
							GlobalDatabase.Instance.ClearVirtual(dbase);
							Debug.LogError("Recebeu zerar virtual do site");
					}
					if (zerarParcial)
					{
							GlobalDatabase.Instance.ZeraParcial();
							Debug.LogError("Recebeu zerar parcial do site");
					}

                    dbase.SetCreditosPorTeclado(int.Parse(jsonparametros.GetString("creditoteclado")) == 1);
					Configs.AplicarPermissaoCobrar(jsonparametros);
					Configs.Instance.showCobrar = int.Parse(jsonparametros.GetString("creditoteclado")) == 1;
					UnityEngine.MonoBehaviour.print("Botao cobrar: " + Configs.Instance.showCobrar);
					Configs.AtualizarBotoesCobrar(noPayButtonMode);


                    if(dbase.GetDestrava()!=-1){ // desativado
                        dbase.SetDestrava(int.Parse(jsonparametros.GetString("destrava")));
                        if(dbase.GetDestrava2()!=-1){ // desativado
                            dbase.SetDestrava2(Database.SafeInt(jsonparametros.GetString("destrava2")));
                        }
                    }

                    int lockCheck = LockCheck.instance.maxCredit;
                    if(int.TryParse(jsonparametros.GetString("pagamento_automatico"), out lockCheck)) {
                        if(lockCheck != LockCheck.instance.maxCredit) {
                            LockCheck.instance.maxCredit = lockCheck;
                            LockCheck.instance.checkLock();
                        }
                    }

					// Roleta multi
					Leguar.TotalJSON.JSON dadosroleta = jsonparametros.GetJSON("dadosroleta");

					GlobalDatabase.Instance.RoletaMulti = false;

					if (dadosroleta.GetString("roleta_multi") == "1")
					{
						GlobalDatabase.Instance.RoletaMulti = true;
					}

					// Sync do modo PIX (flag habilitado ou não no servidor)
					if(PixManager.instance != null){
						PixManager.instance.setPixState(int.Parse(jsonparametros.GetString("pix_habilitado")) == 1);
					}
					AtualizaBotaoPix();

                    // Marca que já tentamos até no servidor.
                    SystemConfig.Instance.pixChecked = true;
        } else {
					Debug.Log("WWW Error: "+url);
        }

	}

	IEnumerator SincronizarParametrosOLD() {
		if(dbase.GetCredito() > 0) {
		}

		string url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + dispositivo;
        HTTPRequest www = new HTTPRequest(new Uri(url));
        yield return www.Send();
        if(www.Response != null) {
					string[] campos = www.Response.DataAsText.Trim().Split('#');
					int paramversion = int.Parse(campos[0]);
                    if(paramversion > lastversion) {
                        acumMin = double.Parse(campos[4]);
                        acumMed = double.Parse(campos[7]);
                        acumMax = double.Parse(campos[10]);
                        acumMax2 = double.Parse(campos[15]);
                        acumBingo = double.Parse(campos[21]);
                        dbase.SetAcumulado(0, acumMin);
                        dbase.SetAcumulado(1, acumMed);
                        dbase.SetAcumulado(2, acumMax);
                        dbase.SetAcumulado(3, acumMax2);
                        dbase.SetAcumulado(5, acumBingo*100);
                    }
                    dbase.SetAcum1Ini(double.Parse(campos[3]));
                    dbase.SetAcum2Ini(double.Parse(campos[6]));
                    dbase.SetAcum3Ini(double.Parse(campos[9]));
                    dbase.SetAcum4Ini(double.Parse(campos[14]));
                    dbase.SetAcum1Max(double.Parse(campos[5]));
                    dbase.SetAcum2Max(double.Parse(campos[8]));
                    dbase.SetAcum3Max(double.Parse(campos[11]));
                    dbase.SetAcum4Max(double.Parse(campos[16]));
                    dbase.SetAcumulado(4, double.Parse(campos[19]));
                    dbase.SetAcuPor(double.Parse(campos[12]));
                    dbase.SetAcum6Ini(double.Parse(campos[20])*100);
                    dbase.setAcum6Max(double.Parse(campos[22])*100);

                    bool zerarVirtual = int.Parse(campos[29]) == 1;
                    bool mudouDificuldade = dbase.dificul() != int.Parse(campos[1]);
                    bool mudouMatematica = dbase.GetMatematicaSlot() != int.Parse(campos[30]);
                    bool mudouModo = dbase.GetModoSlot() != int.Parse(campos[31]);
                    if(zerarVirtual || mudouDificuldade || mudouMatematica || mudouModo){
                        GlobalDatabase.Instance.ClearVirtual(dbase);
                    }

                    dbase.SetDificul(int.Parse(campos[1]));
                    dbase.SetCreditosPorTeclado(int.Parse(campos[23]) == 1);
                    dbase.SetCentavosBingo(int.Parse(campos[24]));
                    creditPriceUI.SendMessage("UpdateValue");
                    dbase.SetMatematicaSlot(int.Parse(campos[30]));
                    dbase.SetModoSlot(int.Parse(campos[31]));
                    if(dbase.GetDestrava()!=-1){
                        dbase.SetDestrava(int.Parse(campos[13]));
                    }
                    lastversion = paramversion;
                    PlayerPrefs.SetInt("lastversion", lastversion);

                    int lockCheck = LockCheck.instance.maxCredit;
                    if(int.TryParse(campos[44], out lockCheck)) {
                        if(lockCheck != LockCheck.instance.maxCredit) {
                            LockCheck.instance.maxCredit = lockCheck;
                            LockCheck.instance.checkLock();
                        }
                    }
        } else {
					Debug.Log("WWW Error: "+url);
        }
	}

	IEnumerator TravarAcumulado() {
		if(dbase.GetDestrava()!=-1) {
			dbase.SetDestrava(-1);
		}
		string url = Configs.Instance.Server.Address+"travar_acumulado.php?idprod="+dispositivo;
		while(true)	{
			Debug.Log("Travando...");
			HTTPRequest www = new HTTPRequest(new Uri(url));
			yield return www.Send();
			if (www.Response != null) {
				// Trava confirmada: sai do loop
				if (www.Response.DataAsText.Trim().Equals("OK"))
				{
					break;
				}
				else
				{
					// Erro do servidor: notifica via log e continua tentando
					Debug.Log("Server Error: " + url);
				}
			}
			else {
				Debug.Log("WWW Error: "+url);
			}
			yield return new WaitForSeconds(1);
		}
		Debug.Log("Travado!");
		dbase.SetDestrava(0);
	}
    #pragma warning restore 0618
}
public class MenuUtils : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}

    public void LoadScene(string sceneName){
        SceneManager.LoadScene(sceneName);
    }
}
