using BestHTTP.SignalRCore.Messages;
using UnityEngine;
using UnityEngine.UI;

public class AutoVer : MonoBehaviour
{
    public Text txtVer;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the build version and the device OS, separated by a hyphen.
        txtVer.text = Application.version + "-" + SystemInfo.operatingSystem;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
