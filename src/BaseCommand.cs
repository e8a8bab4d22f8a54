/*
 * Builds one framed request for a device and judges the replies to it. A constructor lays out the
 * frame: start byte, protocol, both addresses, the command, an optional size byte and payload, two
 * checksum bytes and the end byte. The checksum is filled in last because it is summed over the
 * finished header and payload. NotifyResponse checks each reply's length, checksum, declared size
 * and end byte. A retry count kept in the instance turns repeated bad replies into an abort.
 */
using System;
using System.Collections;

namespace magneto {
    public class BaseCommand: ICommand {
        //Constants used for common Command services
        private const int MAX_RETRY = 3;

        //Fields used in command methods
        public byte[] m_message;
        private byte[] m_response;
        /// <summary>
        /// Counts bad replies over the life of the instance and is not reset after a good one.
        /// </summary>
        private int m_retry;

        /// <summary>
        /// data must not be null, since AddData reads data.Length. AddCrc must run after AddData so
        /// that the payload is included in the sum.
        /// </summary>
        public BaseCommand(byte command, byte[] data) {
            InitMessage(command, data);
            AddData(data);
            AddCrc();
        }

		public int completedCommands() {
			return 1; // base command must always complete itself
		}

		public int totalCommand() {
			return 1; // base command must always complete itself
		}

        public BaseCommand(byte command) {
			InitMessage(command, null);
            AddCrc();
        }

        public byte[] GetRequestMessage() {
            return m_message;
        }

        public EventArgs GetEventArg() {
            return null;
        }

        public int NotifyResponse(byte[] response, ICommand command) {
            // Length is checked first, so the index arithmetic in IsCRCValid never runs on a reply
            // shorter than the minimal frame.
            if (response.Length >= Constants.MIN_MESSAGE_LENGTH && 
                IsCRCValid(response) &&
                IsValid(response) &&
                IsTerminated(response)) {
                    return Constants.NOTIFY_RESULT_BASE_COMMAND_COMPLETED;
            } else {
                // Example: the first and second bad replies return BASE_COMMAND_RETRY, and the
                // third returns COMPLEX_COMMAND_ABORT.
                m_retry++;
                return m_retry >= MAX_RETRY? Constants.NOTIFY_RESULT_COMPLEX_COMMAND_ABORT: Constants.NOTIFY_RESULT_BASE_COMMAND_RETRY;
            }
        }

        /// <summary>
        /// Size example: no data gives 8 bytes, and a 3-byte payload gives 8+3+1 = 12; the extra
        /// byte is the size field.
        /// </summary>
        private void InitMessage(byte command, byte[] data) {
            int size = Constants.MIN_MESSAGE_LENGTH;
            if (data != null && data.Length != 0) {
                size += data.Length + 1;
            }
            
            m_message = new byte [size];

            m_message[0] = Constants.START_MESSAGE;
            m_message[1] = Constants.PROTOCOL;
            m_message[2] = Constants.MAGNETO_ADDR;
            m_message[3] = Constants.APP_ADDR;
            m_message[Constants.COMMAND_POS] = command;

            m_message[m_message.Length - 1] = Constants.END_MESSAGE;
        }

        /// <summary>
        /// The payload starts at index 6, right after the size byte at SIZE_POS, and only the low 8
        /// bits of the length are stored.
        /// </summary>
        private void AddData(byte[] data) {
            m_message[Constants.SIZE_POS] = (byte)(data.Length & 0xFF);
            int i = 0;
            foreach (byte dbyte in data) {
                m_message[i + 6] = data[i];
                i++;
            }
        }

        /// <summary>
        /// The high byte goes to Length-3 and the low byte to Length-2, just before the end byte;
        /// for an 8-byte frame these are indexes 5 and 6.
        /// </summary>
        private void AddCrc() {
            byte[] crc = GetCrc(m_message);
            m_message[m_message.Length - 2] = crc[1];
            m_message[m_message.Length - 3] = crc[0];
        }

        public bool IsCRCValid(byte[] data) {
            byte[] crc = GetCrc(data);
            if (data[data.Length - 2] == crc[1] &&
                    data[data.Length - 3] == crc[0]) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Sums every byte from index 1 up to, but not including, the two checksum bytes and the
        /// end byte, so the start byte is left out. Example for an 8-byte frame with command 0x09:
        /// 0x00+0xAA+0xBB+0x09 = 0x16E, which gives {0x01, 0x6E}. Bits above 16 are dropped.
        /// </summary>
        private byte[] GetCrc(byte[] message) {
            int crc = 0;
            int i;
            for (i = 1; i < message.Length-3; i++) {
                crc = crc + (message[i] & 0xff);
            }
            return ByteUtils.Get2BytesFromInt(crc);
        }

        private bool IsValid(byte[] response) {
            if (response.Length < Constants.MIN_MESSAGE_LENGTH) {
                return false;
            }
            // An 8-byte ACK reply carries no size byte and is accepted as it is.
            if (response.Length == Constants.MIN_MESSAGE_LENGTH && response[Constants.COMMAND_POS] == Constants.ACK) {
                return true;
            }
            int length = response[Constants.SIZE_POS] & 0xff;
            // 9 is the 8-byte frame plus the size byte, so a reply that declares 4 data bytes must
            // be 13 bytes long.
            length += 9;
            if (length == response.Length) {
                return true;
            }
            return false;
        }

        private bool IsTerminated(byte[] response) {
            if (response[response.Length - 1] == Constants.END_MESSAGE) {
                return true;
            } else {
                return false;
            }
        }

        /* (non-Javadoc)
         * @see magneto.ICommand#getAllRequests()
         */
        public ArrayList GetAllRequests() {
            return null;
        }
    }
}/* end BaseCommand */
