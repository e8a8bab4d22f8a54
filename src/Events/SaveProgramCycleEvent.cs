/*
 * Event arguments for one program cycle's duration, frequency, duty and intensity, plus its cycle
 * number and position. The constructor copies all six ints as given, with no range checks.
 */
using System;

namespace magneto.Events
{
    public class SaveProgramCycleEvent : EventArgs
    {
        public int Duration { get; set; }
        public int Frequency { get; set; }
        public int Duty { get; set; }
        public int Intensity { get; set; }
        public int CycleNum { get; set; }
        public int Position { get; set; }

        public SaveProgramCycleEvent() { }

        /// <summary>
        /// All six parameters are int, so swapping two arguments still compiles and silently stores
        /// wrong values.
        /// </summary>
        public SaveProgramCycleEvent(int duration, int frequency, int duty, int intensity, int cycleNum, int position)
        {
            this.Duration = duration;
            this.Frequency = frequency;
            this.Duty = duty;
            this.Intensity = intensity;
            this.CycleNum = cycleNum;
            this.Position = position;
        }

    }
}
