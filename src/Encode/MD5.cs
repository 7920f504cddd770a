/*
 * Computes MD5 digests, either as the 16 raw bytes or as a 32-character lowercase hex string. The
 * string entry points first encode the input as ASCII, and every path ends in ToMD5ByteArray,
 * which creates a new provider on each call.
 */
using System.Linq;
using System.Text;
using System.Security;
using System.Security.Cryptography;

namespace SFAdministrationTool.Encode
{
    public class MD5
    {
        public static string ToMD5String(string strInput)
        {
            // Encoding.ASCII turns any character above 127 into '?', so "é" and "?" give the same
            // digest.
            byte[] bufferString = Encoding.ASCII.GetBytes(strInput);
            return ByteArrayToMD5String(bufferString, 0, bufferString.Length);
        }

        public static byte[] StringToMD5ByteArray(string strInput)
        {
            byte[] bufferString = Encoding.ASCII.GetBytes(strInput);
            return ToMD5ByteArray(bufferString, 0, bufferString.Length);
        }

        public static string ByteArrayToMD5String(byte[] buffer, int offset, int count)
        {
            byte[] bufferMD5 = ToMD5ByteArray(buffer, offset, count);

            StringBuilder builder = new StringBuilder();

            foreach (byte b in bufferMD5)
            {
                // Each byte becomes two zero-padded lowercase hex digits, so 0x0A gives "0a".
                builder.Append(b.ToString("x2"));
            }

            return builder.ToString();
        }

        public static byte[] ToMD5ByteArray(byte[] buffer, int offset, int count)
        {
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            byte[] bufferMD5 = md5Provider.ComputeHash(buffer, offset, count);
            return bufferMD5;
        }
    }
}
