/*
 * Downloads an update package from a URL passed to Inicio, shows progress on a slider and in a
 * status text, saves it to a local file, and launches it when begins runs. pathToSaveAPK is the
 * shared state: Start picks a default under persistentDataPath and deletes any old copy,
 * GetContentTeste replaces it on Android with a path in the app's external files directory, and
 * begins opens whatever path was left there. On Android the package goes to the system installer
 * through an Intent, with a file URI or a FileProvider content URI chosen by API level; elsewhere
 * the file is started through the shell. UrlAtualizar keeps the last URL so Repeat can retry it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using BestHTTP;
using System.IO;
using UnityEngine.UI;


public class DownloadMannager : MonoBehaviour
{

    /// <summary>
    /// Receives the download progress as a fraction, computed by both download routines.
    /// </summary>
    public Slider pBar;
    /// <summary>
    /// Made interactable only after a download has been written to disk, and disabled again when a
    /// download or write fails.
    /// </summary>
    public Button btInstall;

    public Text txtStatus;

    /// <summary>
    /// Toggled together with btInstall's interactable state at the end of GetContentTeste; hidden
    /// in Start and after begins.
    /// </summary>
    public GameObject seta;


    /// <summary>
    /// Shown only when GetContentTeste gets a download error; Repeat hides it again.
    /// </summary>
    public GameObject btRepeat;


    /// <summary>
    /// Path of the downloaded package: set in Start, replaced on Android by GetContentTeste, and
    /// read by begins and both download routines.
    /// </summary>
    string pathToSaveAPK;


     string url = "http://downloads.example/update.apk";
     string urlRepeat = "https://drive.google.com/uc?export=download&id=1XiGA3o8UDxrSTczREFp7O6jLonWYmPfK&confirm=t";
     /// <summary>
     /// Holds the last URL given to Inicio and stays empty until Inicio runs; Repeat reuses it as
     /// is.
     /// </summary>
     string UrlAtualizar = string.Empty;

    public void Repeat()
    {
        // Hides the retry button first so it reappears only if this new attempt also fails.
        btRepeat.SetActive(false);
        StartCoroutine(GetContentTeste(UrlAtualizar));
    }

    #region subindo

    private void Awake()
    {
        // Raises BestHTTP's per-server connection limit to six; it governs HTTPRequest traffic
        // such as GetContentBestHttp, not the WWW request in GetContentTeste.
        HTTPManager.MaxConnectionPerServer = 6;
    }

    /// <summary>
    /// Launches the package at pathToSaveAPK as the last download left it, and hides seta
    /// afterwards whether or not the launch succeeded.
    /// </summary>
    public void begins()
    {
        

        if (Application.platform == RuntimePlatform.Android)
        {
          

            if (GetAndroidApiLevel() < 24)
            {
                installApp(pathToSaveAPK);
            }
            else
            {

                AndroidInstall22(pathToSaveAPK);
            }
                
        }
        else
        {
            OpenApp(pathToSaveAPK);
        }


        seta.SetActive(false);

    }

    /// <summary>
    /// Starts the file through the operating system shell; any exception is only written to the
    /// console.
    /// </summary>
    void OpenApp(string path)
    {
        Debug.Log("Executar: " + path);
        try
        {
            // Disposing the Process object releases its handle only; the started program keeps
            // running.
            using (System.Diagnostics.Process exeProcess = new System.Diagnostics.Process())
            {
                exeProcess.StartInfo.UseShellExecute = false;
                exeProcess.StartInfo.FileName = path;
                exeProcess.StartInfo.CreateNoWindow = false;
                // This later assignment is the one in effect when Start runs, so the file is
                // opened through the shell.
                exeProcess.StartInfo.UseShellExecute = true;
               exeProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                exeProcess.Start();
            }
        }
        catch (Exception exc)
        {
            System.Console.WriteLine(exc.Message);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The retry button, install button and arrow all start hidden or disabled until a download
        // finishes.
        btRepeat.SetActive(false);


        if (Application.platform == RuntimePlatform.Android)
        {            
            pathToSaveAPK = Application.persistentDataPath + "/newVersion.apk";
        }
        else
        {
            pathToSaveAPK = Application.persistentDataPath + "/newVersion.exe";

        }

        btInstall.interactable = false;
        seta.SetActive(false);


        // Removes a package left by an earlier run at the default path; on Android the download
        // later goes to NewVer.apk in the external files directory, so this covers only
        // newVersion.apk.
        if (File.Exists(pathToSaveAPK))
        {
            File.Delete(pathToSaveAPK);
        }
    }

    /// <summary>
    /// The coroutine receives url directly, so storing UrlAtualizar after starting it does not
    /// affect this download; it only feeds later Repeat calls.
    /// </summary>
    public void Inicio(string url)
    {
        StartCoroutine(GetContentTeste(url));
        UrlAtualizar = url;
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion



    /// <summary>
    /// Reads Build.VERSION.SDK_INT through JNI; it works only on Android, and both callers invoke
    /// it only inside an Android branch.
    /// </summary>
    protected static int GetAndroidApiLevel()
    {
        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            return version.GetStatic<int>("SDK_INT");
        }
    }
 
    void OnDownloadStarted(HTTPRequest request, HTTPResponse response)
    {
        UnityEngine.Debug.Log("Download Started");
    }

    void OnDownloadProgress(HTTPRequest request, long downloaded, long downloadLength)
    {
        // The division gives the completed fraction and the *100 then /100 cancels, so 512 of 2048
        // bytes sets the slider to 0.25. A zero downloadLength gives NaN or infinity in float
        // division.
        float progressPercent = (((float)downloaded / (float)downloadLength) * 100f) / 100f;
        pBar.value = progressPercent;
        print(progressPercent);
    }

    /// <summary>
    /// Download through BestHTTP: yields until the request finishes, then writes the whole response
    /// body to pathToSaveAPK.
    /// </summary>
    IEnumerator GetContentBestHttp(string url)
    {

        var uri = new Uri(url);

        var request = new HTTPRequest(new System.Uri(url));

        txtStatus.text = "baixando";

        request.OnProgress += OnDownloadProgress;
        request.UseAlternateSSL = true;
        yield return request.Send();

        // A null Response means no response arrived, so the exception message is shown; a
        // non-success response leaves the status at "baixando".
        if (request.Response != null)
        {
            if (request.Response.IsSuccess)
            {
                if(File.Exists(pathToSaveAPK))
                {
                    File.Delete(pathToSaveAPK);
                }


                System.IO.File.WriteAllBytes(pathToSaveAPK, request.Response.Data);

                request.Response.Dispose();
                
                // Here the install button is enabled only on Android.
                if (Application.platform == RuntimePlatform.Android)
                {
                    btInstall.interactable = true;
                }

                
                txtStatus.text = "Por Favor clique em Instalar";
            }
        }
        else
        {
            txtStatus.text = (request.Exception != null) ? request.Exception.Message : string.Empty;
        }

    }



    /// <summary>
    /// Returns the app-specific external storage directory on Android, and persistentDataPath off
    /// Android, when getExternalFilesDir gives null or an empty path, or when a JNI call throws.
    /// </summary>
    static string GetAndroidExternalFilesDir()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return Application.persistentDataPath;
        }

        try
        {
            // The null argument is cast to string so the call resolves with a String parameter,
            // which asks for the root of the app's external files directory.
            using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = up.GetStatic<AndroidJavaObject>("currentActivity"))
            using (var dir = activity.Call<AndroidJavaObject>("getExternalFilesDir", (string)null))
            {
                if (dir != null)
                {
                    string path = dir.Call<string>("getAbsolutePath");
                    if (!string.IsNullOrEmpty(path)) return path;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("getExternalFilesDir falhou, usando interno: " + e.Message);
        }
        return Application.persistentDataPath;
    }


    /// <summary>
    /// Main download routine, started by Inicio and Repeat: downloads with WWW while updating
    /// slider and status each frame, writes the bytes to pathToSaveAPK, then enables installing
    /// only when the write succeeded.
    /// </summary>
    IEnumerator GetContentTeste(string url)
    {

        bool BtInstallInteractable = false;


        // On Android the target becomes NewVer.apk under the external files directory, replacing
        // the default set in Start.
        if (Application.platform == RuntimePlatform.Android)
            pathToSaveAPK = Path.Combine(GetAndroidExternalFilesDir(), "NewVer.apk");

        Dictionary<string, string> headers = new Dictionary<string, string>();
        // A desktop browser User-Agent is sent with the request; with null post data WWW performs
        // a GET.
        string userAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/55.0.2883.87 Safari/537.36";
        headers.Add("User-Agent", userAgent);

        WWW www = new WWW(url, null, headers);

        while (!www.isDone)
        {
            float progressPercent = ((www.progress) * 100f) / 100f;
           
            txtStatus.text = "Baixando por favor Aguarde...";
            pBar.value = progressPercent;
            yield return null;
        }

       


        // An empty error string means success; any error text shows the retry button and is put in
        // the status.
        if (string.IsNullOrEmpty(www.error))
        {
            byte[] getInfo = www.bytes;
            txtStatus.text = "Fim do Download. Tamanho: " + getInfo.Length;

            // WriteAllBytes does not create missing folders, so the parent directory is created
            // first.
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(pathToSaveAPK)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(pathToSaveAPK));
                txtStatus.text = "Diretorio Criado";
            }

            try
            {
                System.IO.File.WriteAllBytes(pathToSaveAPK, getInfo);
                // Backslashes are substituted only in the log text; pathToSaveAPK itself is
                // unchanged.
                Debug.Log("Saved Data to: " + pathToSaveAPK.Replace("/", "\\"));
                txtStatus.text = "Download Completo...";

                BtInstallInteractable = true;


            }
            catch (Exception exc)
            {
                Debug.LogWarning("Failed To Save Data to: " + pathToSaveAPK.Replace("/", "\\"));
                Debug.LogWarning("Error: " + exc.Message);
                txtStatus.text = "Erro ao Salvar os Dados";
                BtInstallInteractable = false;
            }
        }
        else
        {
            btRepeat.SetActive(true);
            txtStatus.text = "Contate o administrador (" + www.error + ")";
        }

        // One flag drives both the install button and the arrow, so a failed download or write
        // leaves both off, while a saved file enables them on every platform.
        btInstall.interactable = BtInstallInteractable;
        seta.SetActive(BtInstallInteractable);

    }


    public bool installApp(string path)
    {
        bool retorno = false;

        try
        {

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            string actionView = intentClass.GetStatic<string>("ACTION_VIEW");
            int flagActivityNewTask = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");

            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", actionView);

            AndroidJavaObject file = new AndroidJavaObject("java.io.File", path);
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", file);

            intentObject.Call<AndroidJavaObject>("setDataAndType", uriObject, "application/vnd.android.package-archive");

            intentObject.Call<AndroidJavaObject>("addFlags", flagActivityNewTask);
            // Targets the package installer activity by explicit class name instead of letting the
            // system resolve the intent.
            intentObject.Call<AndroidJavaObject>("setClassName", "com.android.packageinstaller", "com.android.packageinstaller.PackageInstallerActivity");

            AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);


            txtStatus.text = "Sucesso";
            retorno = true;
        }
        catch (Exception ex)
        {

            txtStatus.text = "Erro: " + ex.Message;


            retorno = false;
        }

        // After a caught exception this message replaces the "Erro:" text, so the generic message
        // is what stays shown.
        if (!retorno)
        {
            txtStatus.text = "Falha ao abrir o instalador. Tente de novo.";
        }

        return retorno;
    }
    bool AndroidInstall22(string path)
    {
        bool retorno = true;

        txtStatus.text = "Instalando";

        try
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            string pkg = context.Call<string>("getPackageName");
            // The authority must match a FileProvider declared for this package, and the file must
            // lie under one of its configured paths; otherwise getUriForFile throws and the catch
            // reports failure.
            string authority = pkg + ".fileprovider";

            // Intent e flags
            AndroidJavaClass intentClassOld = new AndroidJavaClass("android.content.Intent");
            string ACTION_VIEW = intentClassOld.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);

            int FLAG_NEW_TASK = intentClassOld.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            // FLAG_GRANT_READ_URI_PERMISSION lets the installer open the content URI owned by this
            // app.
            int FLAG_GRANT_READ = intentClassOld.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");

            // File(path)
            AndroidJavaObject fileObj = new AndroidJavaObject("java.io.File", path);

            // content:// URI via FileProvider
            AndroidJavaClass fileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");
            AndroidJavaObject contentUri = fileProvider.CallStatic<AndroidJavaObject>(
                "getUriForFile",
                context,     // Context
                authority,
                fileObj      // File (o nosso APK)
            );

            // Preenche a Intent com URI de CONTENT e tipo APK
            intentObj.Call<AndroidJavaObject>("setDataAndType", contentUri, "application/vnd.android.package-archive");
            intentObj.Call<AndroidJavaObject>("addFlags", FLAG_NEW_TASK);
            intentObj.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ);

            // Android 8+ pedir permissão de instalar por este app
            const int ANDROID_O = 26;
            // From API 26 installing packages needs this app's "install unknown apps" permission;
            // without it the settings page for this package is opened instead of the installer.
            if (GetAndroidApiLevel() >= ANDROID_O)
            {
                AndroidJavaObject pm = context.Call<AndroidJavaObject>("getPackageManager");
                bool canRequest = pm.Call<bool>("canRequestPackageInstalls");
                if (!canRequest)
                {
                    using (var device = new AndroidJavaClass("android.provider.Settings"))
                    using (var uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        string ACTION_SETTINGS = device.GetStatic<string>("ACTION_MANAGE_UNKNOWN_APP_SOURCES");
                        AndroidJavaObject packageUri = uriClass.CallStatic<AndroidJavaObject>("parse", "package:" + pkg);
                        AndroidJavaObject settingsIntent = new AndroidJavaObject("android.content.Intent", ACTION_SETTINGS, packageUri);

                        settingsIntent.Call<AndroidJavaObject>("addFlags", FLAG_NEW_TASK);
                        currentActivity.Call("startActivity", settingsIntent);
                      
                        txtStatus.text = "Autorize instalar apps desconhecidos e toque atualizar de novo";
                        // Returning here skips the failure message below, so the authorization
                        // prompt stays on screen and begins must run again after permission is
                        // granted.
                        return false;
                    }
                }
            }

            // Abre o instalador
            currentActivity.Call("startActivity", intentObj);
            txtStatus.text = "Sucesso";
        }
        catch (Exception ex)
        {
            txtStatus.text = "Erro: " + ex.Message;
            retorno = false;
        }

        if (!retorno)
        {
            // Replaces the exception text from the catch, matching installApp's failure message.
            txtStatus.text = "Falha ao abrir o instalador. Tente de novo.";
        }
        return retorno;
    }





}
