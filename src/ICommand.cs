using System;
using System.Collections;

namespace magneto {
    /// <summary>
    /// A request to the device: BaseCommand frames one, ComplexCommand wraps one.
    /// </summary>
    public interface ICommand {
        int completedCommands();

        int totalCommand();

        byte[] GetRequestMessage();

        EventArgs GetEventArg();

        int NotifyResponse(byte[] response, ICommand command);

        ArrayList GetAllRequests();
    }
}
