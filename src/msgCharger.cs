/*
 * Moves a sprite panel toward EndPos[index]. On arrival, ShowMsg waits msgDelay, advances the
 * index, swaps the sprite, jumps to startPos[index], waits msgStay, then resumes moving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class msgCharger : MonoBehaviour
{
    public SpriteRenderer msgPanel;
    public Sprite[] msgs;
    public float msgStay;
    public float MoveSpeed = 1f;
    public Transform[] EndPos;
    public Transform[] startPos;
    private int index;
    public float msgDelay = 1f;
    private bool isMoving;

    private IEnumerator ShowMsg()
    {
        yield return new WaitForSeconds(msgDelay);
        // The index wraps around, so with three sprites it runs 0, 1, 2, 0.
        if (index + 1 < msgs.Length)
        {
            index++;
        }
        else
            index = 0;
        msgPanel.sprite = msgs[index];
        transform.position = startPos[index].position;
        yield return new WaitForSeconds(msgStay);
        isMoving = true;
    }

    void OnEnable()
    {
        isMoving = true;
    }

    void Update()
    {
        if (isMoving)
        {
            // Exact equality works because MoveTowards lands on the target once the step reaches
            // the remaining distance.
            if (transform.position != EndPos[index].position)
            {
                transform.position = Vector3.MoveTowards(transform.position, EndPos[index].transform.position, Time.deltaTime * MoveSpeed);
            }
            else
            {
                isMoving = false;
                StartCoroutine(ShowMsg());
            }
        }
    }
}
