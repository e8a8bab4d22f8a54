/*
 * Carries a byte payload plus an optional command byte, progress counts and a result code. Each
 * constructor fills one subset and leaves the rest at their default of zero or null.
 */
namespace magneto.Events
{
    public class ByteArrayEvent
    {
        public byte[] Data { get; set; }
        public byte Command { get; set; }
        public int TotalCommands { get; set; }
        public int CompletedCommands { get; set; }
        public int Result { get; set; }

        /// <summary>
        /// Default constructor so we can use the "new" and "with object initialization" operator
        /// </summary>
        public ByteArrayEvent() { }

        public ByteArrayEvent(byte[] data)
        {
            Data = data;
            Command = 0;
        }

        /// <summary>
        /// Completed comes before total in the argument list. For example, (data, 3, 10) means 3 of
        /// 10 commands are done.
        /// </summary>
        public ByteArrayEvent(byte[] data, int completed, int total)
        {
            Data = data;
            Command = 0;
            TotalCommands = total;
            CompletedCommands = completed;
        }

        public ByteArrayEvent(byte command, byte[] data)
        {
            Data = data;
            Command = command;
        }
        /// <summary>
        /// Command is not set here and stays 0, and the progress counts also stay 0.
        /// </summary>
        public ByteArrayEvent(byte[] data, int result)
        {
            Data = data;
            Result = result;
        }
    }
}
