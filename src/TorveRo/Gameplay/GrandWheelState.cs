/*
 * Declares an empty State subclass; all behaviour comes from State.
 */
using UnityEngine;
using UnityEngine.UI;
using OPS.Obfuscator.Attribute;

namespace TorveRo.Gameplay
{
    public class GrandWheelState : State
    {
        public GrandWheelState()
        {
        }
    }
}
