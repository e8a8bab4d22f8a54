/*
 * Holds one user's identity fields and run history.
 */
using System.Collections;

namespace magneto.DataLayer {
	public class User {
		/** name */
		public string Name { get; set; }

		/** surname */
		public string Surname { get; set; }

		/** code */
		public string Code { get; set; }

		/** position */
		public int Position { get; set; }
		
		/** history */
		public ArrayList History { get; set; }

		/** historyID */
		public int HistoryID { get; set; }
		
		/// <summary>
		/// Strings start empty and History starts as an empty list, so none of them is null after
		/// construction.
		/// </summary>
		public User() {
			this.History = new ArrayList();
			Position = 0;
			Name = "";
			Surname = "";
			Code = "";
		} 
	}
}
