/*
 * Wraps a single command and exposes its request as a one-item list through GetAllRequests. It
 * builds no frame of its own, and every response is reported as completed.
 */
using System;
using System.Collections;

namespace magneto {
	public class ComplexCommand: ICommand {

		private ICommand m_baseCommand;

		public ComplexCommand(ICommand baseCommand) {
			m_baseCommand = baseCommand;
		}

		public int completedCommands() {
			return 0;
		}

		public int totalCommand() {
			return 0;
		}

	    public byte[] GetRequestMessage() {
	        return null;
	    }

		public EventArgs GetEventArg() {
			return null;
		}

		/// <summary>
		/// Returns COMPLETED for any response, without looking at it or counting retries.
		/// </summary>
		public int NotifyResponse(byte[] response, ICommand command) {
			return Constants.NOTIFY_RESULT_BASE_COMMAND_COMPLETED;
		}

	    /* (non-Javadoc)
	     * @see magneto.ICommand#getAllRequests()
	     */
	    public ArrayList GetAllRequests() {
	    	ArrayList allMessages = new ArrayList();

	    	allMessages.Add(m_baseCommand.GetRequestMessage());
	    		    			
	    	return allMessages;
	    }
	}

}/* end ComplexCommand */
