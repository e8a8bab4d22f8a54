/*
 * Holds one step of a program; ProgramDBHelper fills every field except Intensity.
 */
namespace magneto.DataLayer {
	public class Cycles {		
	    public int Duration { get; set; }

	    public int Frequency { get; set; }

	    public int Duty { get; set; }

		public int Intensity { get; set; }
	}
}
