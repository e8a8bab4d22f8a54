/*
 * Plain property holder for one device's state; nothing in it checks or links its values.
 */
using System;
using System.Collections;

namespace magneto.DataLayer {
	public class Device {
		/**
		 * Determines if the <code>Device</code> is for rent or not
		 */
		public bool IsForRent { get; set; } 

	    public byte SelectedUser { get; set; }

	    public byte SelectedProgram { get; set; }

	    public int RentDay { get; set; }

	    public int RentMonth { get; set; }

	    public int RentYear { get; set; }

	    public int SerialNumber { get; set; }

	    public int ProgramsExecuted { get; set; }

	    public int MinutesExecuted { get; set; }

	    /// <summary>
	    /// Users and Programs start out null and are untyped, so the code that sets them decides
	    /// what they hold.
	    /// </summary>
	    public ArrayList Users { get; set; }

	    public ArrayList Programs { get; set; }
		
		/**
		 * Magneto Type 
		 */
		public int Type { get; set; }
		
		/**
		 * Magneto Password 
		 */
		public string password { get; set; }
	}
}
