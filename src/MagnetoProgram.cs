/*
 * Describes one program: its name, ID, run counts and ordered list of Cycles.
 */
using System.Collections;

namespace magneto {
	public class MagnetoProgram {
		/** name. */
		public string Name { get; set; }

		/** runsTotal. */
	    public int RunsTotal { get; set; }

	    /** runsCompleted. */
	    public int RunsCompleted { get; set; }

	    /** id. */
	    public int ID { get; set; }

	    /** cycles. */
	    public ArrayList Cycles { get; set; }
		
		/// <summary>
		/// Cycles starts as an empty list rather than null; ProgramDBHelper.LoadAllCycles replaces
		/// it.
		/// </summary>
		public MagnetoProgram() {
			Cycles = new ArrayList();
		}
	}
}
