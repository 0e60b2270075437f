/*
 * Subscribes two handlers to static FBholder events in Start and removes them in OnDestroy; both
 * handler bodies are empty, so these events change nothing here.
 */
using UnityEngine;

namespace SelnoTro
{

  public class FbEvents : MonoBehaviour
  {

    #region Properties

    FBholder FB => FBholder.Instance;

    #endregion

    #region Methods

    private void Start()
    {
      FBholder.LoadTextEvent += SetPlayerName;
      FBholder.LogoutEvent += SetDefName;
    }

    /// <summary>
    /// Unsubscribing keeps the static events from holding onto this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
      FBholder.LoadTextEvent -= SetPlayerName;
      FBholder.LogoutEvent -= SetDefName;
    }

    public void SetPlayerName(bool success, string playerName, string playerId)
    {

    }

    public void SetDefName()
    {

    }

    #endregion

  }

}
