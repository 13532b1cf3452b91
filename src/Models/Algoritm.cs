/*
 * Hashes a password with MD5 over its bytes in the system default encoding and returns 32
 * lowercase hex characters without dashes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GalleTra.Models
{
    public static class Algoritm
    {
        static public string getSecuretyPassword(string password)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            return BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(password))).ToLower().Replace("-", "");
        }
    }
}
