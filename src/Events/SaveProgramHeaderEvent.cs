/*
 * Event arguments for a program header: its ID, total and completed run counts, and position, all
 * copied as given.
 */
using System;

namespace magneto.Events
{
    public class SaveProgramHeaderEvent : EventArgs
    {
        public int ID { get; set; }
        public int RunsTotal { get; set; }
        public int RunsCompleted { get; set; }
        public int Position { get; set; }

        public SaveProgramHeaderEvent() { }

        /// <summary>
        /// RunsTotal comes before RunsCompleted here, the reverse of the completed-then-total order
        /// in ByteArrayEvent.
        /// </summary>
        public SaveProgramHeaderEvent(int id, int runsTotal, int runsCompleted, int position)
        {
            this.ID = id;
            this.RunsTotal = runsTotal;
            this.RunsCompleted = runsCompleted;
            this.Position = position;
        }
    }
}
