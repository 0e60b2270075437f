/*
 * Slides msgPanel to world height onPos or OffPos (default 572) with a one-second DOTween move,
 * with x and z held at zero.
 */
using UnityEngine;
using DG.Tweening;

public class WarningToggle : MonoBehaviour {

    public float onPos;
    public Transform msgPanel;
    public float OffPos = 572;

    public void setOff() {
        msgPanel.transform.DOMove(new Vector3(0, OffPos, 0),1);
    }

    public void setOn() {
        msgPanel.transform.DOMove(new Vector3(0, onPos, 0),1);
    }

}
