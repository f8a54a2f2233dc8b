using System;
using System.Collections.Generic;
using System.Net;

namespace Net2Com.Net2Protocol {

    public delegate void MsgHandlerType(int sourceAddress, int targetAddress, byte[] message);

    public class Utils {

        private static byte[] NET2_IPV6P_PREFIX = new byte[] { 0xFE, 0x80, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02, 0x0B, 0xD6, 0xFF, 0xFE};
        private static int MAX_MODULE_NUMBER = 16777215;    // ffffff

        // Calculate CRC for a byte array (start and lengh optional)
        public static byte CalcCRC(byte[] bytes, int start = 0, int length = 0) {
            if (bytes == null) throw new Exception("Byte array should not be null");
            if (length <= 0) length = bytes.Length - start;
            int sum = 0;
            for (int i = start; i < start + length; i++) {
                sum += bytes[i];
                while (sum >= 100) sum -= 100;
            }
            return (byte)sum;
        }

        // Calculate module number from 4-byte array
        public static int CalcModuleNumber(byte[] bytes, int offset = 0) {
            if (offset + 4 > bytes.Length) throw new Exception("Not enough bytes to calculate module number");
            int multiplicand = 1;
            int sum = 0;

            for (int i = offset + 3; i >= offset; i--) {
                sum += multiplicand * bytes[i];
                multiplicand *= 100;
            }
            return sum;
        }   

        // Calculate the byte array that will be transmitted in a request message to indicate the module number
        public static byte[] CalcModuleNumberBytes(int moduleNumber) {
            byte[] bytes = new byte[4];
            if (moduleNumber < 0 || moduleNumber > MAX_MODULE_NUMBER) throw new Exception("Invalid module number: " + moduleNumber);
            int divisor = 1000000;
            for (int i = 0; i < bytes.Length; i++) {                    // Assume module number is only up to 4 bytes long
                bytes[i] = (byte)(moduleNumber / divisor);
                moduleNumber = moduleNumber - bytes[i] * divisor;
                divisor /= 100;
            }
            return bytes;
        }

        // Calculate module number from IP address
        public static int CalcModuleNumberFromIP(IPAddress ipAddress) {
            byte[] address = ipAddress.GetAddressBytes();
            // Calculate module number
            int decMultiplicand = 1;
            int moduleNumber = 0;

            for (int i = 1; i <= 3; i++) {
                moduleNumber += decMultiplicand * address[address.Length - i];
                decMultiplicand *= 256;
            }
            return moduleNumber;
        }

        /// <summary>
        /// The 13 prefix bytes plus 3 module-number bytes, most significant first, fill the 16-byte
        /// address.
        /// </summary>
        public static IPAddress CalcIPFromModuleNumber(int moduleNumber) {
            if (moduleNumber < 0 || moduleNumber > MAX_MODULE_NUMBER) throw new Exception("Invalid module number: " + moduleNumber);
            byte[] address = new byte[16];
            Array.Copy(NET2_IPV6P_PREFIX, address, NET2_IPV6P_PREFIX.Length);

            int divisor = 65536;
            for (int i = 0; i < 3; i++) {
                address[NET2_IPV6P_PREFIX.Length + i] = (byte)(moduleNumber / divisor);
                moduleNumber = moduleNumber - address[NET2_IPV6P_PREFIX.Length + i] * divisor;
                divisor /= 256;
            }

            return new IPAddress(address);
        }

        // Calculate new 8-digit card number from 5 bytes
        public static int CalcCardNumberMarkII(byte[] bytes, int offset = 0) {
            int length = 5;
            if (offset + length > bytes.Length) throw new Exception("Not enough bytes to calculate new card number");

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = offset; i < offset + length; i++) {            // Concatenate hex digits
                builder.Append(String.Format("{0:x2}", bytes[i]));
            }
            return Int32.Parse(builder.ToString().Substring(1, 8));     // Skip the first digit and keep the next 8 digits
        }

        // Check if an IP address is an Net2 IP address
        public static bool IsValidNet2IPv6(IPAddress ipAddress) {
            if (ipAddress == null) return false;
            byte[] ipAddressBytes = ipAddress.GetAddressBytes();
            // IPv4 addresses give 4 bytes and are rejected here.
            if (ipAddressBytes.Length != 16) return false;
            for (int i = 0; i < NET2_IPV6P_PREFIX.Length; i++) {
                if (ipAddressBytes[i] != NET2_IPV6P_PREFIX[i]) return false;
            }
            return true;
        }

        // Helper to convert bytes to hex codes (useful for logging)
        public static string ToHex(byte[] bytes) {
            if (bytes == null) return "null";
            List<string> allCodes = new List<string>();
            foreach (byte b in bytes) {
                allCodes.Add(string.Format("0x{0:x2}", b));
            }
            return string.Join(",", allCodes);
        }
    }
}
