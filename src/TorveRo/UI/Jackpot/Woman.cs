/*
 * Shows one child object per animation state and reports when a state's animation finishes. Awake
 * indexes the children by name and subscribes to each child's end notifier, and OnEnable starts at
 * Idle. After any non-Exit animation ends the character goes back to Idle, while Exit stays
 * active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TorveRo.UI.Jackpot
{
    public class Woman : MonoBehaviour
    {
        public event Action<State> OnStateAnimationEnd;

        private Dictionary<State, GameObject> states;

        private GameObject currentStateGameObject;
        private State currentState;

        public State CurrentState
        {
            get { return currentState; }
            set
            {
                // Hides the previous state's object first, so only one child is active at a time.
                // Setting the same state switches its object off and on again.
                if (currentStateGameObject != null)
                {
                    currentStateGameObject.SetActive(false);
                }

                currentState = value;

                currentStateGameObject = states[value];
                currentStateGameObject.SetActive(true);
            }
        }

        private void Awake()
        {
            states = new Dictionary<State, GameObject>();
            
            for (int i = 0; i < transform.childCount; ++i)
            {
                var child = transform.GetChild(i);
                // Each child's name must be a State name. Enum.Parse throws on any other name, and
                // Dictionary.Add throws on a repeated state.
                states.Add((State)Enum.Parse(typeof(State), child.name), child.gameObject);
            }

            foreach (var i in states)
            {
                i.Value.GetComponentInChildren<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
                i.Value.SetActive(false);
            }
        }

        private void OnEnable()
        {
            CurrentState = State.Idle;
        }

        private void OnAnimationEnd()
        {
            if (OnStateAnimationEnd != null)
            {
                // Reports the state whose animation just ended, before switching back to Idle.
                OnStateAnimationEnd(CurrentState);
            }

            if(CurrentState != State.Exit)
            {
                CurrentState = State.Idle; 
            }
        }

        public enum State
        {
            Idle, Win, GrandWheel, Exit
        }
    }
}
