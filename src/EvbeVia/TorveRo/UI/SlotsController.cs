/*
 * Builds a 3 by 5 grid of slot cells from this object's children at Awake and gives every cell the
 * same sprite lists. It then passes state updates, free-game sprite switching, and TV overlay
 * starts and fade-outs on to those cells. Cells whose overlay is running are kept in a list, so a
 * newly started overlay can copy the first one's phase and a single fade-out call can cover them
 * all with one completion callback.
 */
using System.Collections.Generic;
using TorveRo.Gameplay;
using UnityEngine;

namespace TorveRo.UI
{
    public class SlotsController : MonoBehaviour

    {
        private const string PATH = "Assets/game/images/slot/Refactored/";
        private const string FREEGAME_PATH = "Assets/game/images/free/Refactored/";
        private const string EXTENSION = ".png";

        public bool ShowFreeGameSprites
        {
            set
            {
                // Sets the flag on every cell, which makes each cell apply its current state again
                // with the chosen sprite set.
                var slotsArray = slots;
                var lines = slotsArray.GetLength(0);
                var rows = slotsArray.GetLength(1);
                for (var line = 0; line < lines; line++)
                for (var row = 0; row < rows; row++)
                {
                    var slot = slotsArray[line, row];
                    slot.ShowFreeGameSprites = value;
                }
            }
        }

        [SerializeField] private List<FigureSprites> figuresSprites;
        [SerializeField] private List<Sprite> choosingSprites;
        [SerializeField] private List<Sprite> choosingFreeGameSprites;
        [SerializeField] private List<Sprite> borderSprites;
        [SerializeField] private List<Sprite> freeGameTVAnimatingSprites;
        [SerializeField] private List<Sprite> freeGameTVFadeOutSprites;

        /// <summary>
        /// One entry per figure, in the order of the Figure enum's underlying values, because cells
        /// index this list by the cast figure.
        /// </summary>
        [System.Serializable]
        public class FigureSprites
        {
            public Sprite chosen;
            public Sprite chosenFreeGame;
            public Sprite dimmed;
            public List<Sprite> animating;
        }

        private SlotMilionario[,] slots;
        /// <summary>
        /// Cells whose TV overlay is running, in start order; the first one supplies the shared
        /// phase.
        /// </summary>
        private List<SlotMilionario> activeFreeGameTVSlots;

        private void Awake()
        {
            activeFreeGameTVSlots = new List<SlotMilionario>();
            PopulateSlots();
        }

        private void PopulateSlots()
        {
            slots = new SlotMilionario[3, 5];
            for (var i = 0; i < transform.childCount; i++)
            {
                var slot = transform.GetChild(i).GetComponent<SlotMilionario>();
                // The first two characters of the child's name give the line and row; a child
                // named "24" goes to slots[2, 4], so names must start with two digits inside the 3
                // by 5 bounds.
                var line = int.Parse(slot.name.Substring(0, 1));
                var row = int.Parse(slot.name.Substring(1, 1));
                slots[line, row] = slot;

                // Every cell receives references to these same lists rather than its own copies.
                slot.FiguresSprites = figuresSprites;
                slot.ChoosingSprites = choosingSprites;
                slot.ChoosingFreeGameSprites = choosingFreeGameSprites;
                slot.BorderSprites = borderSprites;
                slot.FreeGameTVAnimatingSprites = freeGameTVAnimatingSprites;
                slot.FreeGameTVFadeOutSprites = freeGameTVFadeOutSprites;
            }
        }

        public void UpdateSlots(List<SlotUpdate> updated)
        {
            foreach (var slotUpdate in updated)
            {
                var slot = GetSlot(slotUpdate);
                slot.SetState(slotUpdate.newState, slotUpdate.figure);
            }
        }

        public void StartFreeGameTV(int line, int row)
        {
            var time = 0f;
            // Copying the first active cell's phase keeps every running overlay on the same frame;
            // the first overlay starts at phase 0.
            if (activeFreeGameTVSlots.Count > 0)
                time = activeFreeGameTVSlots[0].FreeGameTVAnimatingTime;
            var slot = slots[line, row];
            slot.StartFreeGameTV(time);
            activeFreeGameTVSlots.Add(slot);
            // Once its overlay is running, the cell shows the FreeGame figure as Chosen.
            slot.SetState(SlotMilionario.State.Chosen, Figure.FreeGame);
        }

        public void StartFreeGameTVFadeOuts(System.Action onFinish)
        {
            // The callbacks all share this counter, so onFinish runs once, after the last fade-out
            // finishes; with no active slots it is never called.
            var count = 0;
            var total = activeFreeGameTVSlots.Count;
            foreach (var slot in activeFreeGameTVSlots)
            {
                slot.StartFreeGameTVFadeOut(() =>
                {
                    count++;
                    if (count == total && onFinish != null)
                    {
                        onFinish();
                    }
                });
            }
            // The list is emptied right away, while the fade-outs are still playing, so later
            // overlay starts begin from phase 0.
            activeFreeGameTVSlots.Clear();
        }

        private SlotMilionario GetSlot(SlotUpdate slotUpdate)
        {
            return slots[slotUpdate.line, slotUpdate.row];
        }
    }
}
