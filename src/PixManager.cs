using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using BestHTTP;
using Leguar.TotalJSON;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;

// Token: 0x020004C7 RID: 1223
public class PixManager : MonoBehaviour
{
	// Token: 0x17000172 RID: 370
	// (get) Token: 0x06002C83 RID: 11395 RVA: 0x0013B300 File Offset: 0x00139500
	public static bool PixAberto
	{
		get
		{
			// This is false when there is no instance, no UI is assigned, or the UI is inactive in
			// the hierarchy.
			return PixManager.instance != null && PixManager.instance.pixUI != null && PixManager.instance.pixUI.activeInHierarchy;
		}
	}

	// Token: 0x14000032 RID: 50
	// (add) Token: 0x06002C86 RID: 11398 RVA: 0x0013B338 File Offset: 0x00139538
	// (remove) Token: 0x06002C87 RID: 11399 RVA: 0x0013B370 File Offset: 0x00139570
	public event PixManager.OnPix onPix;

	// Token: 0x06002C88 RID: 11400 RVA: 0x0013B3A8 File Offset: 0x001395A8
	private string GetChaveType()
	{
		// The first toggle that is on wins, and its index selects from chaveTypes, so keyToggle
		// must follow that order. It returns empty when none is on.
		for (int i = 0; i < this.keyToggle.Length; i++)
		{
			if (this.keyToggle[i].isOn)
			{
				return this.chaveTypes[i];
			}
		}
		return string.Empty;
	}

	// Token: 0x06002C89 RID: 11401 RVA: 0x0013B3E8 File Offset: 0x001395E8
	public void clr()
	{
		if (this.lastDebugs.Count > 0)
		{
			for (int i = 0; i < this.lastDebugs.Count; i++)
			{
				UnityEngine.Object.Destroy(this.lastDebugs[i]);
			}
		}
	}

	// Token: 0x06002C8A RID: 11402 RVA: 0x0013B42C File Offset: 0x0013962C
	public void receivePix()
	{
		// Both fields must be filled and the credit must be positive. The whole current credit is
		// requested, not a typed amount.
		if (this.txtKey.text.Length > 0 && this.txtDoc.text.Length > 0 && this.jlg.GetCredito() > 0)
		{
			this.SetPixButtons(false);
			this.txtKey.enabled = false;
			this.txtDoc.enabled = false;
			// The formatted credit loses its prefix, e.g. 1234 credits give "R$ 12,34", which
			// becomes "12,34".
			base.StartCoroutine(this.receivePix(this.getFormatCredits().Replace("R$ ", string.Empty)));
		}
	}

	// Token: 0x06002C8B RID: 11403 RVA: 0x0013B4C4 File Offset: 0x001396C4
	private void SetPixButtons(bool enable)
	{
		for (int i = 0; i < this.opToggle.Length; i++)
		{
			this.opToggle[i].interactable = enable;
		}
		for (int j = 0; j < this.keyToggle.Length; j++)
		{
			this.keyToggle[j].interactable = enable;
		}
		this.btClose.interactable = enable;
	}

	// Token: 0x06002C8C RID: 11404 RVA: 0x0013B530 File Offset: 0x00139730
	public void sendPix()
	{
		if (string.IsNullOrEmpty(this.txtValor.text) || string.IsNullOrEmpty(this.txtDoc2.text))
		{
			this.txtStatus.text = Idioma.Get("PixFieldsReq");
			return;
		}
		// The input must be a whole number, since int.Parse throws on "10,5". This value is later
		// multiplied by 100 into credits.
		this.txtValorInt = int.Parse(this.txtValor.text);
		// "25" formats as "R$ 25,00", and the prefix and ",00" are stripped to give "25".
		string amostra = float.Parse(this.txtValor.text).ToString("C", this.culture).Replace("R$ ", string.Empty).Replace(",00", string.Empty);
		UnityEngine.Debug.Log(amostra);
		// Amounts below 1 are ignored with no status message and no controls disabled.
		if (float.Parse(amostra) >= 1f)
		{
			base.StartCoroutine(this.sendPix(amostra));
			this.txtValor.enabled = false;
			this.btSend.enabled = false;
			this.SetPixButtons(false);
			this.btCopy.interactable = false;
		}
	}

	// Token: 0x06002C8D RID: 11405 RVA: 0x0013B60A File Offset: 0x0013980A
	public void OnChangeValue(string s)
	{
		this.btCopy.interactable = false;
	}

	/// <summary>
	/// This asks the server to pay out the given value to the selected key. Controls disabled by
	/// the caller are re-enabled on every outcome.
	/// </summary>
	private IEnumerator receivePix(string valor)
	{
		string str = Configs.Instance.Server.Address + "cobrar_pix.php?idprod=" + GlobalDatabase.Instance.DeviceID + "&valor=" + valor + "&tipo_chave=" + this.GetChaveType() + "&chave=" + Uri.EscapeDataString(this.txtKey.text) + "&documento=" + Uri.EscapeDataString(this.txtDoc.text) + "&plataforma=" + this.PixApi;
		HTTPRequest www = new HTTPRequest(new Uri(str));
		yield return www.Send();
		this.lista(str);
		if (www.Response != null)
		{
			this.lista(www.Response.DataAsText);
			string jr = www.Response.DataAsText.Trim();
			UnityEngine.Debug.Log("veio:  " + jr + " de: " + str);
			JSON jsonnode = JSON.ParseString(jr);
			if (jsonnode.GetInt("success") == 1)
			{
				this.txtStatus.text = Idioma.Get("PixOpSuccess");
				this.btReceive.interactable = true;
				this.txtDoc.enabled = true;
				this.txtKey.enabled = true;
				this.btReceive.interactable = true;
				this.SetPixButtons(true);
				// The cash-out and menu load run before the five-second wait, so the UI closes and
				// onPix is raised afterwards.
				this.setGame();
				yield return new WaitForSeconds(5f);
				this.pixUI.SetActive(false);
				if (null != this.onPix)
				{
					this.onPix();
				}
			}
			else
			{
				this.txtDoc.enabled = true;
				this.txtKey.enabled = true;
				this.txtStatus2.text = jsonnode.GetString("msg");
				this.btReceive.interactable = true;
				this.SetPixButtons(true);
			}
		}
		else
		{
			this.txtDoc.enabled = true;
			this.txtKey.enabled = true;
			this.btReceive.interactable = true;
			this.SetPixButtons(true);
			// Without a response, the status text is left as it was and the error appears only in
			// the debug list.
			this.lista((www.Exception != null) ? www.Exception.Message : string.Empty);
		}
		yield break;
	}

	// Token: 0x06002C8E RID: 11406 RVA: 0x0013B618 File Offset: 0x00139818
	private IEnumerator sendPix(string valor)
	{
		this.txtStatus.text = Idioma.Get("PixWait");
		// This requests a charge whose QR code the payer scans. The value is already stripped of
		// its currency prefix.
		string str = Configs.Instance.Server.Address + "pix.php?idprod=" + GlobalDatabase.Instance.DeviceID + "&valor=" + valor + "&plataforma=" + this.PixApi + "&documento=" + Uri.EscapeDataString(this.txtDoc2.text);
		HTTPRequest www = new HTTPRequest(new Uri(str));
		yield return www.Send();
		this.lista(str);
		if (www.Response != null)
		{
			string jr = www.Response.DataAsText.Trim();
			this.lista(www.Response.DataAsText);
			UnityEngine.Debug.Log("veio:  " + jr + " de: " + str);
			JSON jsonnode = JSON.ParseString(jr);
			if (jsonnode.GetInt("success") == 1)
			{
				this.qrCode = jsonnode.GetString("qr_code");
				this.imgQr.enabled = true;
				this.imgQr.texture = this.getQrCode(this.qrCode);
				this.txtStatus.text = Idioma.Get("PixScanQR");
				this.lastText = this.txtStatus.text;
				this.transactionId = jsonnode.GetString("transaction_id");
				// Any running countdown is cancelled first so that only one decTimer chain
				// reschedules itself.
				base.CancelInvoke("decTimer");
				this.startPixTimer();
				this.btCopy.interactable = true;
				this.btSend.enabled = true;
				this.txtValor.enabled = true;
				this.SetPixButtons(true);
			}
			else
			{
				this.imgQr.enabled = false;
				this.txtStatus.text = jsonnode.GetString("msg");
				this.lastText = this.txtStatus.text;
				this.btSend.interactable = true;
				this.btCopy.interactable = false;
				this.SetPixButtons(true);
				this.btCopy.interactable = true;
				this.btSend.enabled = true;
				this.txtValor.enabled = true;
			}
		}
		else
		{
			this.btSend.enabled = true;
			this.txtValor.enabled = true;
			this.SetPixButtons(true);
			this.lista((www.Exception != null) ? www.Exception.Message : string.Empty);
		}
		yield break;
	}

	// Token: 0x06002C8F RID: 11407 RVA: 0x0013B637 File Offset: 0x00139837
	public void setValue(string t)
	{
		// While a check reports the charge as pending, the amount cannot be overwritten.
		if (this.fixPd)
		{
			return;
		}
		this.txtValor.text = t;
	}

	// Token: 0x06002C90 RID: 11408 RVA: 0x0013B654 File Offset: 0x00139854
	public void onCopy()
	{
		if (!string.IsNullOrEmpty(this.qrCode))
		{
			UniClipboard.SetText(this.qrCode);
			this.txtStatus.text = Idioma.Get("PixCopied");
			base.Invoke("ShowLast", 3f);
		}
	}

	// Token: 0x06002C91 RID: 11409 RVA: 0x0013B6A4 File Offset: 0x001398A4
	private void ShowLast()
	{
		this.txtStatus.text = this.lastText;
	}

	// Token: 0x06002C92 RID: 11410 RVA: 0x0013B6B8 File Offset: 0x001398B8
	private void OnEnable()
	{
		this.txtStatus.text = Idioma.Get("PixFillValue");
		this.txtStatus2.text = Idioma.Get("PixFillData");
		this.imgQr.enabled = false;
		this.txtValorInt = 0;
		this.btCopy.interactable = false;
	}

	// Token: 0x06002C93 RID: 11411 RVA: 0x0013B718 File Offset: 0x00139918
	private IEnumerator checkPix()
	{
		this.workingCheck = true;
		string str = Configs.Instance.Server.Address + "consultar_pix.php?transaction_id=" + this.transactionId;
		HTTPRequest www = new HTTPRequest(new Uri(str));
		yield return www.Send();
		this.lista(str);
		if (www.Response != null)
		{
			string jr = www.Response.DataAsText.Trim();
			this.lista(www.Response.DataAsText);
			UnityEngine.Debug.Log("veio:  " + jr + " de: " + str);
			JSON jsonnode = JSON.ParseString(jr);
			if (jsonnode.GetInt("success") == 1)
			{
				// Any status other than "pendente" counts as paid.
				this.alreadyPaid = (jsonnode.GetJSON("msg").GetString("status") != "pendente");
				if (this.alreadyPaid)
				{
					base.CancelInvoke("decTimer");
					this.txtStatus.text = Idioma.Get("PixPaid");
					this.fixPd = false;
					int num = this.txtValorInt;
					// Whole reais become credits in cents, e.g. 25 becomes 2500.
					num *= 100;
					this.creditos += num;
					PlayerPrefs.SetInt("lastReceived", num);
					PlayerPrefs.Save();
					this.jlg.GetAdmin();
					this.jlg.InsertCreditsFromExternal(num, 3);
					this.txtValorInt = 0;
					// workingCheck stays true during this wait, which keeps decTimer from starting
					// another check.
					yield return new WaitForSeconds(5f);
					this.pixUI.SetActive(false);
					this.btCopy.interactable = false;
					if (null != this.onPix)
					{
						this.onPix();
					}
				}
				else
				{
					this.fixPd = true;
					UnityEngine.MonoBehaviour.print("pagamento pendente");
				}
			}
			else
			{
				this.txtStatus.text = jsonnode.GetString("msg");
				this.lista(www.Response.DataAsText);
			}
		}
		else
		{
			this.lista((www.Exception != null) ? www.Exception.Message : string.Empty);
		}
		// This is reached on every path, so a failed check does not block later polls.
		this.workingCheck = false;
		yield break;
	}

	// Token: 0x06002C94 RID: 11412 RVA: 0x0013B737 File Offset: 0x00139937
	private void checkPixTime()
	{
		base.StartCoroutine(this.checkPix());
	}

	// Token: 0x06002C95 RID: 11413 RVA: 0x0013B748 File Offset: 0x00139948
	private void startPixTimer()
	{
		this.alreadyPaid = false;
		this.endTime = DateTime.Now;
		MonoBehaviour.print(this.endTime);
		// The payer has five minutes from the moment the QR code is shown.
		this.endTime = this.endTime.AddMinutes(5.0);
		MonoBehaviour.print(this.endTime);
		this.decTimer();
	}

	// Token: 0x06002C96 RID: 11414 RVA: 0x0013B78C File Offset: 0x0013998C
	private void decTimer()
	{
		TimeSpan timeSpan = this.endTime - DateTime.Now;
		// The "> -1" test keeps showing 00:00:00 for one extra second before the failure message.
		if (timeSpan.TotalSeconds > -1.0)
		{
			this.txtStatus.text = Idioma.Get("PixScanQR") + " (" + timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00") + ")";
			// decTimer reschedules itself each second. Only CancelInvoke or expiry ends the chain.
			base.Invoke("decTimer", 1f);
			// Polling happens roughly every ten seconds of remaining time (4:50, 4:40, ...). It is
			// skipped while a check is in flight or once payment is seen.
			if (timeSpan.Seconds % 10 == 0 && !this.workingCheck && !this.alreadyPaid)
			{
				this.checkPixTime();
			}
		}
		else
		{
			this.txtStatus.text = Idioma.Get("PixPayFail");
			this.imgQr.enabled = false;
			this.btSend.interactable = true;
			base.CancelInvoke("decTimer");
			this.btCopy.interactable = false;
			if (null != this.onPix)
			{
				this.onPix();
			}
		}
	}

	// Token: 0x06002C97 RID: 11415 RVA: 0x0013B8A7 File Offset: 0x00139AA7
	private Texture2D getQrCode(string s)
	{
		// Each charge creates a new texture, so the previous one is destroyed here.
		Texture2D result = this.encoded(s, 300, 300);
		if (this.encodedQrCode != null && this.encodedQrCode != result)
		{
			UnityEngine.Object.Destroy(this.encodedQrCode);
		}
		this.encodedQrCode = result;
		return result;
	}

	// Token: 0x06002C98 RID: 11416 RVA: 0x0013B8E7 File Offset: 0x00139AE7
	private void OnDestroy()
	{
		if (this.encodedQrCode != null)
		{
			UnityEngine.Object.Destroy(this.encodedQrCode);
		}
	}

	// Token: 0x06002C99 RID: 11417 RVA: 0x0013BB04 File Offset: 0x00139D04
	private Texture2D encoded(string tt, int wi, int he)
	{
		BarcodeWriter barcodeWriter = new BarcodeWriter();
		barcodeWriter.Format = BarcodeFormat.QR_CODE;
		barcodeWriter.Options = new EncodingOptions
		{
			Height = he,
			Width = wi
		};
		// Write returns width times height pixels, matching the texture size, e.g. 300 by 300
		// gives 90000.
		Color32[] pixels = barcodeWriter.Write(tt);
		Texture2D texture2D = new Texture2D(wi, he);
		texture2D.SetPixels32(pixels);
		texture2D.Apply();
		return texture2D;
	}

	// Token: 0x06002C9A RID: 11418 RVA: 0x0013BB5C File Offset: 0x00139D5C
	public void setPixState(bool newState)
	{
		this.enablePix = newState;
		this.adminPix = newState;
		if (newState)
		{
			this.txtDisp.text = "Dispositivo: " + GlobalDatabase.Instance.DeviceID;
		}
		UnityEngine.Debug.Log("Pix Ativo:  " + newState);
		this.jlg.GetAdmin();
		this.txtCobrar.text = this.getFormatCredits();
		SystemConfig.Instance.pixEnabled = newState;
	}

	// Token: 0x06002C9B RID: 11419 RVA: 0x0013BBE5 File Offset: 0x00139DE5
	private void setGame()
	{
		PlayerPrefs.SetInt("lastPay", this.creditos);
		this.jlg.CashOut();
		this.creditos = 0;
		this.txtCobrar.text = this.getFormatCredits();
		SceneUtils.LoadGameMenu(false);
	}

	// Token: 0x06002C9C RID: 11420 RVA: 0x0013BC20 File Offset: 0x00139E20
	private void getCredits()
	{
		this.jlg.GetAdmin();
		this.creditos = this.jlg.GetCredito();
	}

	// Token: 0x06002C9D RID: 11421 RVA: 0x0013BC39 File Offset: 0x00139E39
	private string getFormatCredits()
	{
		// Credits are counted in cents, e.g. 1234 gives 12.34, shown as "R$ 12,34" in pt-BR.
		return ((double)(this.jlg.GetCredito() / 100f)).ToString("C", this.culture);
	}

	// Token: 0x06002C9E RID: 11422 RVA: 0x0013BC58 File Offset: 0x00139E58
	private void Start()
	{
		// The first instance is kept, and later ones never replace it.
		if (PixManager.instance == null)
		{
			PixManager.instance = this;
		}
		this.culture = CultureInfo.CreateSpecificCulture("pt-BR");
		this.jlg = new Database("hallo");
		this.jlg.GetAdmin();
		this.txtCobrar.text = this.getFormatCredits();
		// pixUI must carry a ClearPix component, or Start throws here.
		this.pixUI.GetComponent<ClearPix>().becameVisible += this.PixManager_becameVisible;
	}

	// Token: 0x06002C9F RID: 11423 RVA: 0x0013BCDC File Offset: 0x00139EDC
	private void PixManager_becameVisible()
	{
		this.txtStatus.text = Idioma.Get("PixFillValue");
		this.txtStatus2.text = Idioma.Get("PixFillData");
		this.imgQr.enabled = false;
		this.txtValorInt = 0;
		this.btCopy.interactable = false;
	}

	// Token: 0x06002CA0 RID: 11424 RVA: 0x0013BD3C File Offset: 0x00139F3C
	public void UpdateCredits()
	{
		this.getCredits();
		this.txtCobrar.text = this.getFormatCredits();
	}

	// Token: 0x06002CA1 RID: 11425 RVA: 0x0013BD5B File Offset: 0x00139F5B
	public void checkConfig()
	{
		base.StartCoroutine(this.checkParams());
	}

	// Token: 0x06002CA2 RID: 11426 RVA: 0x0013BD6C File Offset: 0x00139F6C
	private IEnumerator checkParams()
	{
		string str = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + GlobalDatabase.Instance.DeviceID;
		HTTPRequest www = new HTTPRequest(new Uri(str));
		yield return www.Send();
		this.lista(str);
		if (www.Response != null)
		{
			string jr = www.Response.DataAsText.Trim();
			this.lista(www.Response.DataAsText);
			// The response is '#'-separated. Field index 46 holds the Pix flag, and 1 enables it.
			string[] array = jr.Split("#"[0]);
			if (array.Length >= 47)
			{
				// int.Parse throws if that field is not numeric.
				this.setPixState(int.Parse(array[46]) == 1);
			}
			else
			{
				// A shorter response disables Pix rather than failing.
				this.setPixState(false);
			}
			// This is set only when a response arrives, so a network failure leaves the flag
			// untouched.
			SystemConfig.Instance.pixChecked = true;
		}
		else
		{
			this.lista((www.Exception != null) ? www.Exception.Message : string.Empty);
		}
		yield break;
	}

	// Token: 0x06002CA3 RID: 11427 RVA: 0x0013BD7B File Offset: 0x00139F7B
	private void lista(string txtValor)
	{
		// Without a template and a container, debug lines are silently dropped.
		if (this.txtDebug != null && this.content != null)
		{
			Text text = UnityEngine.Object.Instantiate<Text>(this.txtDebug, this.content.transform);
			text.transform.localScale = this.txtDebug.transform.localScale;
			text.text = "Debug: " + txtValor;
			this.lastDebugs.Add(text.gameObject);
			text.gameObject.SetActive(true);
		}
	}

	// Token: 0x06002CA4 RID: 11428 RVA: 0x000023B2 File Offset: 0x000005B2
	private void Update()
	{
	}

	// Token: 0x0400215D RID: 8541
	public Text txtDebug;

	// Token: 0x0400215E RID: 8542
	public GameObject content;

	// Token: 0x0400215F RID: 8543
	public UnityEngine.UI.Toggle[] opToggle;

	// Token: 0x04002160 RID: 8544
	public UnityEngine.UI.Toggle[] keyToggle;

	// Token: 0x04002161 RID: 8545
	public string PixApi = "virtualpay";

	// Token: 0x04002162 RID: 8546
	public GameObject pixUI;

	// Token: 0x04002163 RID: 8547
	public SubmitInputField txtValor;

	// Token: 0x04002164 RID: 8548
	public SubmitInputField txtKey;

	// Token: 0x04002165 RID: 8549
	public SubmitInputField txtDoc;

	// Token: 0x04002166 RID: 8550
	public SubmitInputField txtDoc2;

	// Token: 0x04002167 RID: 8551
	public RawImage imgQr;

	// Token: 0x04002168 RID: 8552
	public UnityEngine.UI.Button btSend;

	// Token: 0x04002169 RID: 8553
	public UnityEngine.UI.Button btReceive;

	// Token: 0x0400216A RID: 8554
	public UnityEngine.UI.Button btClose;

	// Token: 0x0400216B RID: 8555
	public UnityEngine.UI.Button btCopy;

	// Token: 0x0400216C RID: 8556
	public UnityEngine.UI.Text txtStatus;

	// Token: 0x0400216D RID: 8557
	public UnityEngine.UI.Text txtDisp;

	// Token: 0x0400216E RID: 8558
	public UnityEngine.UI.Text txtCobrar;

	// Token: 0x0400216F RID: 8559
	public UnityEngine.UI.Text txtStatus2;

	// Token: 0x04002170 RID: 8560
	private int txtValorInt;

	// Token: 0x04002171 RID: 8561
	[NonSerialized]
	public bool enablePix;

	// Token: 0x04002172 RID: 8562
	private bool adminPix;

	// Token: 0x04002173 RID: 8563
	private bool workingCheck;

	// Token: 0x04002174 RID: 8564
	private string transactionId = string.Empty;

	// Token: 0x04002175 RID: 8565
	private string qrCode = string.Empty;

	// Token: 0x04002176 RID: 8566
	private string[] chaveTypes = new string[]
	{
		"chave_aleatoria",
		"cpf",
		"cnpj",
		"email",
		"telephone"
	};

	// Token: 0x04002177 RID: 8567
	private string lastText = string.Empty;

	// Token: 0x04002178 RID: 8568
	private bool fixPd;

	// Token: 0x0400217A RID: 8570
	private bool alreadyPaid;

	// Token: 0x0400217B RID: 8571
	private DateTime endTime;

	// Token: 0x0400217C RID: 8572
	private List<GameObject> lastDebugs = new List<GameObject>();

	// Token: 0x0400217D RID: 8573
	public static PixManager instance;

	// Token: 0x0400217F RID: 8575
	private Texture2D encodedQrCode;

	// Token: 0x04002181 RID: 8577
	private CultureInfo culture;

	// Token: 0x04002182 RID: 8578
	private Database jlg;

	// Token: 0x04002183 RID: 8579
	private int creditos;

	// Token: 0x020004C8 RID: 1224
	// (Invoke) Token: 0x06002CA7 RID: 11431
	public delegate void OnPix();
}
