/*
 * Converts between ints and byte arrays in both byte orders, slices and reverses byte arrays, and
 * turns strings into byte arrays. Strings can be cut to fit a fixed byte buffer, and hyphenated
 * hex text can be read back into bytes. Every method is static and works only on its arguments.
 * BaseCommand uses Get2BytesFromInt for its checksum bytes.
 */
using System;
using System.Text;

namespace magneto {
    public class ByteUtils {
        /// <summary>
        /// Writes the least significant byte first: 0x12345678 gives {0x78, 0x56, 0x34, 0x12}.
        /// </summary>
        public static byte[] Get4BytesFromIntBigEnd(int value) {
            return new byte [] {
                (byte)(((value >> 0) & 0xFF)),
                (byte)(((value >> 8) & 0xFF)),
                (byte)(((value >> 16) & 0xFF)), 
                (byte)(((value >> 24) & 0xFF)), 
                }; 
        }

        /// <summary>
        /// Writes the most significant byte first: 0x12345678 gives {0x12, 0x34, 0x56, 0x78}.
        /// </summary>
        public static byte[] Get4BytesFromInt(int value) {
            byte[] array = new byte[4];

            array[3] =(byte) (value & 0xFF);   
            array[2] =(byte) ((value >> 8) & 0xFF);   
            array[1] =(byte) ((value >> 16) & 0xFF);   
            array[0] =(byte) ((value >> 24) & 0xFF);

            return array;
        }
  
		/// <summary>
		/// BitConverter follows the host's byte order, so the array is reversed on little-endian
		/// hosts. The result is most significant byte first on every host, the same as
		/// Get4BytesFromInt.
		/// </summary>
		public static byte[] GetBytesFromInt(int value) {
			byte[] bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian) {
				Array.Reverse(bytes);
			}
			return bytes;
		}

        /// <summary>
        /// Writes the low byte first and keeps only the low 16 bits: 0x1234 gives {0x34, 0x12}.
        /// </summary>
        public static byte[] Get2BytesFromIntBigEnd(int value) {
            return new byte [] {
                (byte)(((value >> 0) & 0xFF)),
                (byte)(((value >> 8) & 0xFF))
                }; 
        }
  
        /// <summary>
        /// Writes the high byte first and keeps only the low 16 bits: 0x12345 gives {0x23, 0x45}.
        /// </summary>
        public static byte[] Get2BytesFromInt(int value) {
            byte[] array = new byte[2];

            array[1] = (byte)(value & 0xFF);   
            array[0] = (byte)((value >> 8) & 0xFF);   

            return array;
        }

        /// <summary>
        /// Throws IndexOutOfRangeException if start+length runs past the end of source.
        /// </summary>
        public static byte[] GetSubByteArray(byte[] source, int start, int length) {
            byte[] dest = new byte [length];
            for (int i = 0; i < length; i++) {
                dest[i] = source[i + start];
            }
            return dest;
        }

        /// <summary>
        /// Copies the same span in reverse order: source {1,2,3,4}, start 1 and length 3 give
        /// {4,3,2}.
        /// </summary>
        public static byte[] GetSubByteArrayInverted(byte[] source, int start, int length) {
            byte[] dest = new byte [length];
            for (int i = 0; i < length; i++) {
                dest[i] = source[start + length - i - 1];
            }
            return dest;
        } 

        /// <summary>
        /// Stops at the first zero byte or after maxLenght bytes, whichever comes first, and does
        /// not copy the zero. Example: {0x41,0x42,0x00,0x43} from index 0 with a maximum of 4 gives
        /// {0x41,0x42}.
        /// </summary>
        public static byte[] GetSubByteArrayZeroTerminated(byte[] source, int start, int maxLenght) {
            int length = 0;
            while (length < maxLenght && source[start + length] != '\0') {
                length++;
            }

            byte[] dest = new byte [length];
            for (int i = 0; i < length && source[start + i] != '\0'; i++) {
                dest[i] = source[i + start];
            }
            return dest;
        }

        /// <summary>
        /// Reads the least significant byte first: {0x34, 0x12} gives 0x1234.
        /// </summary>
        public static int GetIntFrom2Bytes(byte[] bytes, int start) {
            int value = bytes[start + 1] & 0xFF;
            value = (value << 8) + (bytes[start + 0] & 0xFF);
            return value;
        }

        /// <summary>
        /// Reads the most significant byte first: {0x12, 0x34} gives 0x1234.
        /// </summary>
        public static int GetIntFrom2BytesInv(byte[] bytes, int start) {
            int value = bytes[start] & 0xFF;
            value = (value << 8) + (bytes[start + 1] & 0xFF);
            return value;
        }

        /// <summary>
        /// Reads the least significant byte first, so the result is at most 0xFFFFFF and never
        /// negative.
        /// </summary>
        public static int GetIntFrom3Bytes(byte[] bytes, int start) {
            int value = bytes[start] & 0xFF;
            value += (bytes[start + 1] & 0xFF) << 8;
            value += (bytes[start + 2] & 0xFF) << 16;
            return value;
        }

        /// <summary>
        /// Reads the least significant byte first; a last byte of 0x80 or more sets the sign bit
        /// and gives a negative int.
        /// </summary>
        public static int GetIntFrom4Bytes(byte[] bytes, int start) {
            int value = bytes[start + 3] & 0xFF;
            value = (value << 8) + (bytes[start + 2] & 0xFF);
            value = (value << 8) + (bytes[start + 1] & 0xFF);
            value = (value << 8) + (bytes[start + 0] & 0xFF);
            return value;
        }

        /// <summary>
        /// Reads the most significant byte first; a first byte of 0x80 or more gives a negative
        /// int.
        /// </summary>
        public static int GetIntFrom4BytesInv(byte[] bytes, int start) {
            int value = bytes[start] & 0xFF;
            value = (value << 8) + (bytes[start + 1] & 0xFF);
            value = (value << 8) + (bytes[start + 2] & 0xFF);
            value = (value << 8) + (bytes[start + 3] & 0xFF);
            return value;
        }
        
        /// <summary>
        /// create a byte array from str to fit into a buffer of maxLength bytes 
        /// </summary>
        public static byte[] GetTruncatedByteArrayFromString(string str, int maxLength) {
            if (str == null || str.Length == 0) {
                return new byte[0];
            } else {
                // Chinese characters occupate 3 bytes!!
                // This means that even if the text is only 20 chars, 
                // we cannot assume that 20 chars fit into 20 bytes!
                byte[] fullString = Encoding.UTF8.GetBytes(str);

                // Each pass drops one char and encodes again, so the recursion depth equals the
                // number of chars removed. Example with maxLength 4: "ab€" encodes to 5 bytes
                // because € takes 3, so the call is retried with "ab", which fits in 2. A
                // maxLength of 0 or less ends at the empty string and returns an empty array.
                if (fullString.Length > maxLength) {
                    // message is too long, we must truncate!
                    // try by subtracting last character...
                    str = str.Substring(0, str.Length - 1);
                    return GetTruncatedByteArrayFromString(str, maxLength);
                } else {
                    // OK it fits!!!
                    return fullString;
                }
            }
        }

        /// <summary>
        /// Copies the first length bytes; Buffer.BlockCopy throws ArgumentException if original is
        /// shorter than length.
        /// </summary>
        public static byte[] CopyArray(byte[] original, int length) {
			byte[] copy = new byte[length];
			Buffer.BlockCopy(original, 0, copy, 0, length);
			return copy;
        }

        /// <summary>
        /// Produces uppercase hex pairs joined by hyphens, such as "02-00-AA", which is the format
        /// DecodeStringByteArray reads back.
        /// </summary>
        public static string PrintByteArray(byte[] data) {
            return BitConverter.ToString(data);
        }
        
        public static byte[] DecodeStringByteArray(string data) {
            // Newline characters are removed before splitting, and each piece is parsed as base
            // 16, so "02-00-AA" gives {0x02, 0x00, 0xAA}.
            string [] bytes = data.Trim().Replace ("\n", "").Split (new char[] { '-' });
            byte [] decodedBytes = new byte [bytes.Length];
            for (int i = 0; i < bytes.Length; i++) {
                decodedBytes[i] = Convert.ToByte (bytes[i], 16);
            }
            return decodedBytes;
        } 
    }
}
