/*
 * Pages through the children as help pieces. Enabling shows the first, and each click or T key
 * press shows the next. Stepping past the last piece deactivates the whole screen, so enabling it
 * again starts over at the first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.Screens
{
    public class HelpScreen : MonoBehaviour
    {
        private List<GameObject> pieces;
        private int index;

        private void Awake()
        {
            pieces = new List<GameObject>();
            for(int i = 0; i < transform.childCount; i++)
            {
                pieces.Add(transform.GetChild(i).gameObject);
            }
        }

        private void OnEnable()
        {
            UpdatePiece(0);
        }

        public void OnClick()
        {
            NextPiece();
        }

        private void NextPiece()
        {
            UpdatePiece(index + 1);
        }

        private void UpdatePiece(int index)
        {
            this.index = index;
            // With three pieces, index 3 hides the screen; with none, it hides as soon as it is
            // enabled.
            if (this.index == pieces.Count)
            {
                gameObject.SetActive(false);
                return;
            }

            for (int i = 0; i < pieces.Count; i++)
            {
                pieces[i].SetActive(i == index);
            }
        }



        

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                NextPiece();
            }
        }
    }
}
