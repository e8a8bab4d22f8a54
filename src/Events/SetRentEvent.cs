/*
 * Event arguments with an untyped ArrayList of programs and a rent date held as separate day,
 * month and year ints.
 */
using System;

namespace magneto.Events
{
    public class SetRentEvent : EventArgs
    {
        public System.Collections.ArrayList Programs { get; set; }
        public int RentDay { get; set; }
        public int RentMonth { get; set; }
        public int RentYear { get; set; }

        public SetRentEvent() { }

        /// <summary>
        /// The date parts are stored with no check that they form a valid date. Programs keeps the
        /// caller's list reference rather than a copy.
        /// </summary>
        public SetRentEvent(System.Collections.ArrayList programs, int rentDay, int rentMonth, int rentYear)
        {
            this.Programs = programs;
            this.RentDay = rentDay;
            this.RentMonth = rentMonth;
            this.RentYear = rentYear;
        }
    }


}
