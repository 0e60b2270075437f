/*
 * Shows one child object per State and reports when its animation finishes. Awake maps direct
 * children to states by name and hooks each child's end notifier, and OnEnable starts in Idle.
 * When an animation ends, subscribers get the state that just played, and every state except Exit
 * then drops back to Idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvbeVia.TorveRo.UI.Jackpot
{
    public class Woman : MonoBehaviour
    {
        public event Action<State> OnStateAnimationEnd;

        Dictionary<State, GameObject> states;
        GameObject currentStateGameObject;
        State currentState;
        public State CurrentState
        {
            get => currentState;
            set
            {
                if (currentStateGameObject != null)
                    currentStateGameObject.SetActive(false);
                currentState = value;
                currentStateGameObject = states[value];
                currentStateGameObject.SetActive(true);
            }
        }

        private void Awake()
        {
            states = new Dictionary<State, GameObject>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                // Enum.Parse is case-sensitive here, so each child must be named exactly like a
                // State member. An unknown name, or two children with one name, throws.
                states.Add(
                    (State)Enum.Parse(typeof(State), child.name),
                    child.gameObject);
            }
            foreach (var a in states)
            {
                a.Value.GetComponentInChildren<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
                a.Value.SetActive(false);
            }
        }

        private void OnEnable()
        {
            CurrentState = State.Idle;
        }

        private void OnAnimationEnd()
        {
            // Reported before the switch to Idle so handlers see the state that ended.
            OnStateAnimationEnd?.Invoke(CurrentState);
            if (CurrentState != State.Exit)
                CurrentState = State.Idle;
        }

        public enum State
        {
            Idle,
            Win,
            GrandWheel,
            Exit
        }
    }
}
