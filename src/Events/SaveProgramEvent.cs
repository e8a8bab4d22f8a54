/*
 * Event arguments that pass a MagnetoProgram to a subscriber together with its position, user
 * index and for-rent flag.
 */
using System;

namespace magneto.Events
{
    public class SaveProgramEvent : EventArgs
    {
        public MagnetoProgram Program { get; set; }
        public int Position { get; set; }
        public int UserIndex { get; set; }
        public bool IsForRent { get; set; }

        public SaveProgramEvent() { }

        /// <summary>
        /// The user argument fills UserIndex. Values are stored without any checks, and Program
        /// keeps the caller's reference.
        /// </summary>
        public SaveProgramEvent(MagnetoProgram program, int position, int user, bool isForRent)
        {
            this.Program = program;
            this.Position = position;
            this.UserIndex = user;
            this.IsForRent = isForRent;
        }
    }
}
