/*
 * Checks how BaseCommand frames a request and judges a reply. The expected frames show the layout:
 * 0x02, then 0x00 0xAA 0xBB, the command, an optional length and data, a two-byte sum high byte
 * first, and 0x03. NotifyResponse answers completed, retry or abort, and one command object
 * carries its count of bad replies from call to call.
 */
using magneto;
using Xunit;

public class CommandTests
{
    [Fact]
    public void FrameWithoutDataEndsWithTheSumOfItsBytes()
    {
        // 0x00 + 0xAA + 0xBB + 0x08 = 0x16D
        Assert.Equal(new byte[] { 0x02, 0x00, 0xAA, 0xBB, 0x08, 0x01, 0x6D, 0x03 },
            new BaseCommand(8).GetRequestMessage());
    }

    [Fact]
    public void FrameWithDataCarriesItsLengthAndSumsIt()
    {
        // 0x00 + 0xAA + 0xBB + 0x0A + 0x02 + 0x01 + 0x02 = 0x174
        Assert.Equal(new byte[] { 0x02, 0x00, 0xAA, 0xBB, 0x0A, 0x02, 0x01, 0x02, 0x01, 0x74, 0x03 },
            new BaseCommand(Constants.SELECT_PROGRAM_COMMAND, new byte[] { 1, 2 }).GetRequestMessage());
    }

    [Fact]
    public void WholeReplyAndAckComplete()
    {
        // A frame built with data serves as a whole reply that carries data.
        byte[] reply = new BaseCommand(Constants.GET_MACHINE_INFO_COMMAND, new byte[] { 5, 6, 7 }).GetRequestMessage();
        byte[] ack = new BaseCommand(Constants.ACK).GetRequestMessage();
        Assert.Equal(Constants.NOTIFY_RESULT_BASE_COMMAND_COMPLETED, new BaseCommand(8).NotifyResponse(reply, null));
        Assert.Equal(Constants.NOTIFY_RESULT_BASE_COMMAND_COMPLETED, new BaseCommand(8).NotifyResponse(ack, null));
    }

    [Fact]
    public void BadRepliesAskForRetryAndTheThirdAborts()
    {
        BaseCommand command = new BaseCommand(8);
        byte[] badSum = new BaseCommand(Constants.ACK).GetRequestMessage();
        // Byte 6 is the low byte of the sum, so raising it breaks the checksum.
        badSum[6]++;
        // An 8-byte reply that is no ACK must carry a length byte, so it is not whole.
        byte[] notAck = new BaseCommand(Constants.NACK).GetRequestMessage();

        Assert.Equal(Constants.NOTIFY_RESULT_BASE_COMMAND_RETRY, command.NotifyResponse(badSum, null));
        // Two bytes are far too short to be a frame.
        Assert.Equal(Constants.NOTIFY_RESULT_BASE_COMMAND_RETRY, command.NotifyResponse(new byte[] { 0x02, 0x03 }, null));
        // After two retries on the same command, this third bad reply gives abort instead of
        // retry.
        Assert.Equal(Constants.NOTIFY_RESULT_COMPLEX_COMMAND_ABORT, command.NotifyResponse(notAck, null));
    }

    [Fact]
    public void UnterminatedReplyAsksForRetry()
    {
        byte[] reply = new BaseCommand(Constants.ACK).GetRequestMessage();
        // Byte 7 is where 0x03 ends the 8-byte frame; zeroing it leaves the reply unterminated.
        reply[7] = 0;
        Assert.Equal(Constants.NOTIFY_RESULT_BASE_COMMAND_RETRY, new BaseCommand(8).NotifyResponse(reply, null));
    }

    [Fact]
    public void ComplexCommandGivesTheFrameOfItsCommandAndCompletes()
    {
        BaseCommand command = new BaseCommand(Constants.GET_MACHINE_INFO_COMMAND);
        ComplexCommand complex = new ComplexCommand(command);

        // The complex command's request list holds just the frame of the command it wraps.
        Assert.Equal(new object[] { command.GetRequestMessage() }, complex.GetAllRequests().ToArray());
        Assert.Equal(Constants.NOTIFY_RESULT_BASE_COMMAND_COMPLETED, complex.NotifyResponse(new byte[0], command));
    }
}
