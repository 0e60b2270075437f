/*
 * Declares a component with no fields or methods of its own.
 */
using UnityEngine;

namespace SelnoTro
{
  public class DotLine : MonoBehaviour
  {
    #region Variables

    #endregion

    #region Methods

    #endregion
  }

}
