/*
 * Mirrors a Toggle's state with an on or off background sprite. Start copies tBase.isOn, and
 * ToggleState flips the stored state, swaps the sprite, writes the state back to tBase and raises
 * onChange.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using UnityEngine.UI;

namespace Quamenix
{
    public class SimpleToggle : MonoBehaviour
    {
        public Image tBack;
        public Sprite imgOn;
        public Sprite imgOff;
        public Toggle tBase;
        public delegate void OnChange(bool a);

        [Serializable]
        public delegate void Changed();

        /// <summary>
        /// A separate copy, so changes made directly to tBase elsewhere aren't reflected here.
        /// </summary>
        bool m_State;

        public event OnChange onChange;

        void Start()
        {
            m_State = tBase.isOn;

            tBack.sprite = m_State ? imgOn : imgOff;
        }

        public void ToggleState()
        {
            m_State = !m_State;
            tBack.sprite = m_State ? imgOn : imgOff;
            // Assigning a changed isOn raises the Toggle's own onValueChanged.
            tBase.isOn = m_State;
            if (onChange != null) onChange(m_State);
        }

        void Update()
        {

        }
    }

}
