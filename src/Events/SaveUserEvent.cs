/*
 * Event arguments for a user's name, surname, code and position. The parameterless constructor
 * leaves all strings null and Position zero.
 */
using System;

namespace magneto.Events
{
    public class SaveUserEvent : EventArgs
    {
        public String Name { get; set; }
        public String Surname { get; set; }
        public String Code { get; set; }
        public int Position { get; set; }

        public SaveUserEvent() { }

        public SaveUserEvent(String name, String surname, String code, int position)
        {
            Name = name;
            Surname = surname;
            Code = code;
            Position = position;
        }
    }
}
