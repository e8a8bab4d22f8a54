/*
 * Describes one program run and can format a count of minutes as text.
 */
namespace magneto.DataLayer {
	public class History {		
		/** Program id. */
	    public int ProgramID { get; set; }

	    /** Position. */
	    public int Position { get; set; }

	    /** Number. */
	    public int Number { get; set; }

	    /** Duration. */
	    public int Duration { get; set; }

		/// <summary>
		/// Example: 121 gives "2 ore e 1 minuti", 120 gives "2 ore" and 0 gives "0 minuti".
		/// </summary>
		public static string getStringDuration(int duration) {
			int hours = duration / 60;
			// 2 hours 1 minutes
			string timeEllapsed = "";
			int realMinutes = duration % 60;
			if (hours > 0) {
				timeEllapsed = hours + " ore";
			}
			if (hours > 0 && realMinutes > 0) {
				timeEllapsed += " e ";
			}
			if (realMinutes > 0 || hours == 0) { 
				timeEllapsed += realMinutes + " minuti";
			}
			return timeEllapsed;
		}

	}
}
