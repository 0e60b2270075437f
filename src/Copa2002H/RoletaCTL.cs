/*
 * Drives a ring of lamp symbols from a bitmask, where bit i of roulette lights simbolos[i]. Update
 * redraws the ring through setMainLed, and the spin coroutines change the pattern by calling
 * singleOn. beginSpin picks a target bit, a music clip and a direction, saves the direction in
 * PlayerPrefs, and starts Back. Back moves the lit pattern through timed phases until it lands on
 * the target. Copa.spining is raised while a sequence runs, and OnStop reports the symbol that was
 * landed on. doReplay runs a short replay that reads the saved direction back.
 */
using System.Collections;
using UnityEngine;

namespace Copa2002H
{

    public class RoletaCTL : MonoBehaviour
    {
        public AudioCtrl audioCtrl;

        /// <summary>
        /// Entry k is 1 &lt;&lt; k, so sequencia[state] is a mask with only the bit of symbol state
        /// set. For example, state 5 gives 32. The 32 entries cover indexes 0 to 31.
        /// </summary>
        private long[] sequencia = { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384, 32768, 65536, 131072, 262144, 524288, 1048576, 2097152, 4194304, 8388608, 16777216, 33554432, 67108864, 134217728, 268435456, 536870912, 1073741824, 2147483648 };

        //controle luzes frontais
        #region frontal
        public SoundCTL snd;
        public float speed;
        public OnOffSimbol[] simbolos;
        #endregion

        #region eventos
        /// <summary>
        /// Raised at the end of a sequence with the symbol the ring stopped on.
        /// </summary>
        public delegate void OnEndSpin(OnOffSimbol selecionado);
        public event OnEndSpin OnStop;
        /// <summary>
        /// Raised by the replay in fLed before its lamps start.
        /// </summary>
        public delegate void OnStartSpin();
        public event OnStartSpin OnSpin;
        #endregion

        /// <summary>
        /// The live lamp pattern; the coroutines rewrite it and Update draws it.
        /// </summary>
        public long roulette;

        #region variaveis private
        private long nextSeq;
        private long endSeq;
        /// <summary>
        /// The mask last drawn by setMainLed, so the next call can compare against it.
        /// </summary>
        private long idRoulette;
        private float timeSeq = 0.01f;
        private float slowTimeSeq = 0.44f;
        private float timeScale = 0;
        /// <summary>
        /// Time.time of the last beep, used by singleOn to throttle beeps.
        /// </summary>
        private float lastTime;
        /// <summary>
        /// Index of the last chosen music clip, so the next spin can avoid repeating it.
        /// </summary>
        private int selected = 0;
        private int lastSelected = 0;
        private AudioClip musicClip;
        private bool spinning = false;
        /// <summary>
        /// 1 or -1; it is passed as the shift to singleOn and is also saved for fLed.
        /// </summary>
        private int lastSide = 1;
        #endregion

        private void Start()
        {
           
        }
        /// <summary>
        /// Only symbols whose bit differs between state and idRoulette get a new sprite. For
        /// example, going from 0b0110 to 0b0011 touches symbols 0 and 2 only. This requires at
        /// least 32 entries in simbolos.
        /// </summary>
        public void setMainLed(long state)
        {
            long s = 1;

            for(int i=0;i<32; i++)
            {
                if ((state & s) != (idRoulette & s))
                {
                    simbolos[i].simbolImg.sprite = (state & s) != 0 ? simbolos[i].sOn : simbolos[i].sOff;
                }
                s <<= 1;
            }
            idRoulette = state;
        }
        private void Update()
        {
            // Nothing shown sets spinning to true, so roulette is redrawn every frame, including
            // the frames while a coroutine is changing it.
            if (!spinning)
            {
                setMainLed(roulette);
            }
        }
        public void beginSpin(int state)
        {
            Copa.spining = true;
            spinning = false;
            // Keeps the pattern from before the spin, which singleDuo uses to pick which bits to
            // clear.
            nextSeq = roulette;
            endSeq = sequencia[state];
            timeScale = 0.5f;
            int clipQt = audioCtrl.spinMusic.Length;
            int clip;
            // Rerolls while the pick equals the previous clip. The clipQt > 1 check stops this
            // from looping forever when only one clip exists.
            do
            {
                clip = Random.Range(0, clipQt);
            } while (clipQt>1 && clip == selected);
            selected = clip;
            musicClip = audioCtrl.spinMusic[selected];

            lastSide = 1;
            int v = Random.Range(0,100);
            // Random.Range(0, 100) returns 0 to 99, so 38 of the 100 values reverse the direction.
            if (Random.Range(0, 100) < 38 )
            {
                lastSide = -1;
            }

            PlayerPrefs.SetInt("lastSide", lastSide);
            PlayerPrefs.Save();

            // Symbols are switched off first so the sprite-only updates start from a known look.
            foreach (OnOffSimbol sim in simbolos)
                sim.turnOff();
            StartCoroutine(Back(lastSide, state));
        }
        /// <summary>
        /// Runs five phases. First, one lap with shrinking delays (0.092 s at i = 0, 0.032 s at i =
        /// 20). Second, the music starts and one lap runs at timeSeq. Third, 60 double-size steps.
        /// Fourth, up to two laps until the target is reached. Fifth, a slowing lap. Afterwards the
        /// target symbol flashes.
        /// </summary>
        private IEnumerator Back(int value, int index)
        {
            Copa.spining = true;
            for (int i = 0; i < simbolos.Length; i++)
            {

                singleOn(value);
                yield return new WaitForSeconds(0.092f - i * 0.003f);
            }

            audioCtrl.Play(musicClip, slowTimeSeq);

            timeScale = 0.75f;
            for (int i = 0; i < simbolos.Length; i++)
            {
                singleOn(value);
                yield return new WaitForSeconds(timeSeq);
            }

            timeScale = 0.6f;
            for (int i = 0; i < 60; i++)
            {
                singleOn(value * 2);
                // While bit 0 is lit, the whole pattern is cut down to that single lamp. This
                // leaves one moving light for the next phase to match against endSeq.
                if ((roulette & 1) == 1)
                    roulette = 1;
                yield return new WaitForSeconds(timeSeq);
            }

            timeScale = 0.75f;
            for (int i = 0; i < simbolos.Length * 2; i++)
            {
                singleOn(value);
                // The target may only stop the loop after one full lap, and it matches only when
                // the single lit bit equals endSeq.
                if (i >= simbolos.Length && roulette == endSeq)
                    break;

                yield return new WaitForSeconds(timeSeq);
            }

            float dif = 0;
            timeScale = 1;
            for (int i = 0; i < simbolos.Length; i++)
            {
                singleOn(value);
                // The delay grows 0.016 s per step, plus 0.2 s for the last three steps. For 32
                // symbols, i = 31 waits 0.01 + 0.496 + 0.2 = 0.706 s.
                if (i == simbolos.Length - 3)
                    dif = 0.2f;
                yield return new WaitForSeconds(0.01f + 0.016f * i + dif);
            }
            // Flash, off, flash, with half a second between each. Then the other symbols are set
            // to their stopped state.
            simbolos[index].flash();
            yield return new WaitForSeconds(0.5f);
            simbolos[index].turnOff();
            yield return new WaitForSeconds(0.5f);
            simbolos[index].flash();
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < simbolos.Length; i++)
                if (i != index)
                    simbolos[i].setStoped();

            if (OnStop != null)
                OnStop(simbolos[index]);
            Copa.spining = false;
        }
        public void doReplay(int value)
        {
            StartCoroutine(fLed(value));
        }

        /// <summary>
        /// Follows the same phases as Back. The catch phase is capped at 60 steps, the extra delay
        /// starts at step 22, and the result gets a single flash.
        /// </summary>
        private IEnumerator noWin(int value, int index)
        {
            Copa.spining = true;
            for (int i = 0; i < simbolos.Length; i++)
            {
                singleOn(value);
                yield return new WaitForSeconds(0.092f - i * 0.003f);
            }

            audioCtrl.Play(musicClip, slowTimeSeq);

            timeScale = 0.75f;
            for (int i = 0; i < simbolos.Length; i++)
            {
                singleOn(value);
                yield return new WaitForSeconds(timeSeq);
            }

            timeScale = 0.6f;
            for (int i = 0; i < 60; i++)
            {
                singleOn(value * 2);
                if ((roulette & 1) == 1)
                    roulette = 1;
                yield return new WaitForSeconds(timeSeq);
            }

            timeScale = 0.75f;
            for (int i = 0; i < 60; i++)
            {
                singleOn(value);
                if (i >= simbolos.Length && roulette == endSeq)
                    break;


                yield return new WaitForSeconds(timeSeq);
            }

            float dif = 0;
            timeScale = 1;
            for (int i = 0; i < simbolos.Length; i++)
            {
                singleOn(value);
                if (i == 22)
                    dif = 0.2f;
                yield return new WaitForSeconds(0.01f + 0.016f * i  + dif);
            }

            
            simbolos[index].flash();
            
            if (OnStop != null)
                OnStop(simbolos[index]);
            Copa.spining = false;
        }

        private IEnumerator singleWin(int shift, int index)
        {
            int i;
            for (i = 0; i < simbolos.Length; i++)
            {
                singleOn(shift);
                yield return new WaitForSeconds(0.092f - i * 0.003f);
            }

            audioCtrl.Play(musicClip, slowTimeSeq);
            timeScale = 0.75f;
            for (i = 0; i < simbolos.Length; i++)
            {
                singleOn(shift);
                // A pattern reduced to bit 0 is widened to 63, the six lowest lamps, so a block of
                // lights moves on.
                if (roulette == 1)
                    roulette = 63;
                yield return new WaitForSeconds(timeSeq);
            }

            timeScale = 0.6f;
            for (i = 0; i < 60; i++)
            {
                singleOn(shift * 2);
                yield return new WaitForSeconds(timeSeq);
            }

            timeScale = 0.75f;
            for (i = 0; i < 60; i++)
            {
                singleOn(shift);
                // Stops when any lit lamp overlaps the target bit, instead of requiring an exact
                // match.
                if (i >= simbolos.Length && (roulette & endSeq) != 0)
                    break;


                yield return new WaitForSeconds(timeSeq);
            }

            long saida = endSeq;
            float dif = 0;
            timeScale = 1;
            for (i = 0; i < simbolos.Length; i++)
            {
                singleOn(shift);
                // saida moves in step with the ring from the target bit. At step 17 it replaces
                // roulette, so the last steps carry only that one lamp.
                saida = BitShift.mainLed(saida, shift, simbolos.Length);
                if (i == 17)
                    roulette = saida;
                if (i == 22)
                    dif = 0.2f;
                yield return new WaitForSeconds(0.01f + 0.016f * i + dif);
            }

            simbolos[index].flash();
            
            if (OnStop != null)
                OnStop(simbolos[index]);
        }

        /// <summary>
        /// Builds up lamps by ORing in the starting pattern. It then clears the lamps that were lit
        /// before the spin, runs double steps, trims the pattern until it equals endSeq, and slows
        /// down.
        /// </summary>
        private IEnumerator singleDuo(int shift, int index)
        {
            long saida = roulette;

            int i;
            for (i = 0; i < 23; i++)
            {
                singleOn(shift);
                roulette |= saida;
                // Once all 24 low bits are lit on an odd step, the pattern resets to alternating
                // lamps (0x555555).
                if (roulette == 0xFFFFFF && i % 2 == 1)
                    saida = roulette = 0x555555;
                yield return new WaitForSeconds(0.061f);
            }
            
            audioCtrl.Play(musicClip, slowTimeSeq);

            // Every lamp lit in nextSeq is masked out on each of the next 20 steps.
            saida = 0xFFFFFF & ~nextSeq;
            roulette = 0xFFFFFF;
            for (i = 0; i < 20; i++)
            {
                roulette &= saida;
                singleOn(shift);
                yield return new WaitForSeconds(0.051f);
            }

            for (i = 0; i < 49; i++)
            {
                singleOn(shift);
                yield return new WaitForSeconds(0.051f-timeSeq*i);
            }


            timeScale = 0.75f;
            for (i = 0; i < 60; i++)
            {
                singleOn(shift * 2);
                yield return new WaitForSeconds(timeSeq);
            }
        
            saida = endSeq;
            timeScale = 0.6f;

            for (i = 0; i < 150; i++)
            {
                if (roulette == saida)
                    break;
                if (shift > 0)
                {
                    // For positive shifts, when lamp 0 and lamp 23 are lit but lamp 22 is not,
                    // bits 20 to 23 are cleared.
                    if ((roulette & 1) == 1 && (roulette & 0xC00000) == 0x800000)
                        roulette &= 0x0FFFFF;

                }
                else
                {
                    // For negative shifts, when lamp 23 is lit and lamps 0 and 1 read 1 and 0,
                    // bits 0 to 3 are cleared.
                    if ((roulette & 0x800000) == 0x800000 && (roulette & 0x3) == 0x1)
                        roulette &= 0xFFFFF0;
                }
                singleOn(shift);
                
                yield return new WaitForSeconds(timeSeq);
            }

            float dif = 0;
            timeScale = 1;
            for (i = 0; i < 24; i++)
            {
                singleOn(shift);
                if (i == 22)
                    dif = 0.2f;
                yield return new WaitForSeconds(0.01f + 0.016f * i + dif);
            }


            simbolos[index].flash();
            
            if (OnStop != null)
                OnStop(simbolos[index]);
        }

        /// <summary>
        /// Beeps at most once per 0.02 s of game time, then advances roulette one step of shift
        /// through BitShift.mainLed across simbolos.Length lamps.
        /// </summary>
        private void singleOn(int shift)
        {
            if (Time.time - lastTime > 0.02f)
            {
                lastSelected = 0;
                audioCtrl.Play(audioCtrl.ledBeep[lastSelected], 0.8f);
                lastTime = Time.time;
            }
            roulette = BitShift.mainLed(roulette, shift, simbolos.Length);
        }

        #region controle_frontal
        /// <summary>
        /// Lights five lamps one by one, each speed * 5 seconds apart and each with a sound,
        /// walking up when the saved side is 1 and down otherwise. It then flashes simbolos[side].
        /// </summary>
        private IEnumerator fLed(int side)
        {
            Copa.spining = true;
            int l = PlayerPrefs.GetInt("lastSide", 1);
            if (OnSpin != null)
                OnSpin();

            foreach (OnOffSimbol sim in simbolos)
            {
                sim.AutoOn();
            }
            int i = side;

            // The start lamp depends on side. For example, side 0 with saved side 1 lights 27 to
            // 31, and with saved side -1 it lights 6 down to 2.
            if (l==1)
            {
                if (side == 0)
                    i = 27;
                else if (side == 8)
                    i = 3;
                else if (side == 16)
                    i = 11;
                else i = 19;

                snd.playLed(1);
                simbolos[i].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i + 1].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i + 2].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i + 3].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i + 4].AutoOn();
                yield return new WaitForSeconds(speed * 5);
            }
            else
            {
                if (side == 0)
                    i = 6;
                else if (side == 8)
                    i = 13;
                else if (side == 16)
                    i = 21;
                else i = 29;

                
                snd.playLed(1);
                simbolos[i].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i - 1].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i - 2].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i - 3].AutoOn();
                yield return new WaitForSeconds(speed * 5);
                snd.playLed(1);
                simbolos[i - 4].AutoOn();
                yield return new WaitForSeconds(speed * 5);
            }

            // The flash and OnStop use side itself, not the start lamp i.
            simbolos[side].flash();
            Copa.spining = false;
            if (OnStop != null)
                OnStop(simbolos[side]);
        }
        #endregion
    }
}
