/*
 * Shared frame layout, byte values and result codes for the exchange of requests and replies with
 * the device; BaseCommand builds and checks its frames from these.
 */
namespace magneto {
	/// <summary>
	/// A minimal 8-byte frame holds the start byte, protocol, the two address bytes, the command,
	/// two checksum bytes and the end byte. A frame with data adds a size byte at SIZE_POS plus the
	/// payload.
	/// </summary>
	public class Constants {
	    /** The min message length. */
	    public const int MIN_MESSAGE_LENGTH = 8; // command size is 1 byte

	    /** The command pos. */
	    public const int COMMAND_POS = 4;

	    /** The size pos. */
	    public const int SIZE_POS = 5;

	    //---------------------------------------------------------------
	    public const byte PROTOCOL = 0x00; 
	    /// <summary>
	    /// START_MESSAGE sits at index 0 and END_MESSAGE at the last index of each frame
	    /// BaseCommand builds, and GetCrc leaves both out of the sum.
	    /// </summary>
	    public const byte START_MESSAGE = 0x02;
	    public const byte END_MESSAGE = 0x03; 	
	    
		//---------------------------------------------------------------
		public const byte MAGNETO_ADDR = 0xAA;
		public const byte APP_ADDR = 0xBB;
	   

	    //---------------------------------------------------------------
	    // Control codes
	    public const byte ACK = 0xFF;
		public const byte NACK = 0xFE;

		/// <summary>
		/// Command byte values, written at COMMAND_POS.
		/// </summary>
		public const byte GET_FRAME_SIZE_COMMAND = 0x01;
		public const byte GET_FRAME_N_COMMAND = 0x02;		
		public const byte SAVE_USER_FRAME_N_COMMAND = 0x10;	
		public const byte SAVE_PROGRAM_FRAME_N_COMMAND = 0x15;	
		public const byte SET_RENT_COMMAND = 0x0C;	
		public const byte SELECT_PROGRAM_COMMAND = 0x0A;
		public const byte RESET_USER_HISTORY_MAP_COMMAND = 0x12;
		public const byte GET_MACHINE_INFO_COMMAND = 0x09;
		

	    //---------------------------------------------------------------
	    //notify values
	    public const int NOTIFY_RESULT_BASE_COMMAND_COMPLETED = 1;
	    /// <summary>
	    /// BaseCommand.NotifyResponse returns only BASE_COMMAND_COMPLETED, BASE_COMMAND_RETRY or
	    /// COMPLEX_COMMAND_ABORT, and ComplexCommand returns only BASE_COMMAND_COMPLETED.
	    /// </summary>
	    public const int NOTIFY_RESULT_BASE_COMMAND_ERROR = 2;
	    public const int NOTIFY_RESULT_BASE_COMMAND_RETRY = 3;

	    public const int NOTIFY_RESULT_COMPLEX_COMMAND_COMPLETED = 10;
	    public const int NOTIFY_RESULT_COMPLEX_COMMAND_CONTINUE = 11;
	    public const int NOTIFY_RESULT_COMPLEX_COMMAND_ERROR = 12;
	    public const int NOTIFY_RESULT_COMPLEX_COMMAND_ABORT = 13;
	}
}
