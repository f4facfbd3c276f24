using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ScratchPadWeb
{
    class Security
    {
        static string hexKey = "0000000000000000000000000000000000000000000000000000000000000000";
        static string hexIV = "00000000000000000000000000000000";

        /// <summary>
        /// Key and IV are static and shared by every instance, and each constructor call assigns
        /// them again.
        /// </summary>
        static byte[] key = new byte[0];
        static byte[] IV = new byte[0];
        
        ASCIIEncoding textConverter = new ASCIIEncoding();
        UnicodeEncoding textConverterUnicode = new UnicodeEncoding();
        RijndaelManaged myRijndael = new RijndaelManaged();
        HexEncoding myHexEncoder = new HexEncoding();

        internal Security()
        {
            int elements = 0;
            key = HexEncoding.GetBytes(hexKey, out elements);
            IV = HexEncoding.GetBytes(hexIV, out elements);
            myRijndael.Key = key;
            myRijndael.IV = IV;
        }

        private static char bogusPrefixChar = char.MinValue;

        /// <summary>
        /// Allways returns the "same" char
        /// </summary>
        static char BogusChar
        {
            get
            {
                // char.MinValue doubles as the "not yet found" marker. The search starts there and
                // stops at the first surrogate, which is non-zero, so after the first call it is
                // cached for the life of the process.
                if (bogusPrefixChar == char.MinValue)
                {
                    bogusPrefixChar = '\0';

                    while (bogusPrefixChar < char.MaxValue)
                    {
                        if (char.IsSurrogate(bogusPrefixChar))
                            // this char is the unicode lead char of a surrogate pair
                            // using this lead character preceding a normal string 
                            // will prevent the GetString from "consuming" the first character
                            // of that normal string
                            return bogusPrefixChar;
                        ++bogusPrefixChar;
                    }
                }
                
                return bogusPrefixChar;
            }
        }

        /// <summary>
        /// Encrypts a string to a hex string
        /// </summary>
        /// <param name="string2Encrypt"></param>
        /// <returns></returns>
        internal string Encrypt(string string2Encrypt)
        {
            return EncryptToString(string2Encrypt);
        }

        /// <summary>
        /// Encrypts a string to a hex string
        /// </summary>
        /// <param name="string2Encrypt"></param>
        /// <returns></returns>
        private string EncryptToString(string string2Encrypt)
        {
            // Public encryption always takes the Unicode path with the surrogate prefix.
            byte[] encryptedByteArray = Encrypt(string2Encrypt, false);
            string hexEncryptedByteArray = HexEncoding.ToString(encryptedByteArray);
            return hexEncryptedByteArray;
        }

        /// <summary>
        /// Encrypts a string to a byte array, default encoding
        /// to Unicode
        /// </summary>
        /// <param name="string2Encrypt"></param>
        /// <returns></returns>
        private byte[] Encrypt(string string2Encrypt, bool useTextConverter)
        {
            ICryptoTransform transform = myRijndael.CreateEncryptor(key, IV);

            //Create memory streams and encrypt
            MemoryStream csIn = new MemoryStream();
            CryptoStream cs = new CryptoStream(csIn, transform, CryptoStreamMode.Write);

            byte[] dataToWrite;

            if (useTextConverter)
            {
                dataToWrite = textConverter.GetBytes(string2Encrypt);
            }
            else
            {
                // encode as unicode
                byte[] unicodeDataToWrite =
                    textConverterUnicode.GetBytes(string2Encrypt);
                // The two extra bytes hold BogusChar, high byte first. This differs from the
                // little-endian order of the text that follows, and Decrypt reads it back in the
                // same high-first order.
                dataToWrite = new byte[unicodeDataToWrite.Length + 2];
                unicodeDataToWrite.CopyTo(dataToWrite, 2);
                dataToWrite[0] = (byte)((Security.BogusChar & 0xff00) / 0x0100);
                dataToWrite[1] = (byte)(Security.BogusChar & 0x00ff);
            }

            //Write the byte buffer to the encoder stream
            cs.Write(dataToWrite, 0, dataToWrite.Length);
            
            //Flush the encoder stream
            cs.FlushFinalBlock();

            // Return the encrypted data as a byte array
            byte[] encrypt = csIn.ToArray();
            return encrypt;
        }

        /// <summary>
        /// Decrypt a hex string to a string
        /// </summary>
        /// <param name="hexString2Decrypt"></param>
        /// <returns></returns>
        internal string Decrypt(string hexString2Decrypt)
        {
            int elements = 0;
            byte[] cypherText = HexEncoding.GetBytes(hexString2Decrypt, out elements);
            return Decrypt(cypherText);
        }

        /// <summary>
        /// Decrypt a byte array to a string
        /// </summary>
        /// <param name="byteArray2Decrypt"></param>
        /// <returns></returns>
        private string Decrypt(
            byte[] byteArray2Decrypt)
        {
            ICryptoTransform transform = myRijndael.CreateDecryptor(key, IV);

            MemoryStream cipherStream = 
                new MemoryStream (byteArray2Decrypt);

            CryptoStream cs =
                new CryptoStream(
                cipherStream, 
                transform, 
                CryptoStreamMode.Read);

            // The buffer is as long as the ciphertext, which with block padding is longer than the
            // plaintext, so the unused tail stays zero. For example, "abc" becomes 2+6=8 plaintext
            // bytes and a 16-byte ciphertext, which leaves 8 trailing zero bytes.
            byte[] cipherData =
                new byte[byteArray2Decrypt.Length];

            cs.Read(cipherData, 0, cipherData.Length);

            bool unicodeText = false;

            if (cipherData.Length >= 2)
            {
                // ASCII bytes are below 0x80, so ASCII text can never start with a surrogate
                // (0xD800–0xDFFF). That is why the surrogate prefix alone marks the Unicode path.
                if (char.IsSurrogate((char) (cipherData[0] * 0x100 + cipherData[1]) ))
                {
                    unicodeText = true;
                }
            }

            string retVal;
            if (unicodeText == true)
            {
                // remove the bogus prefix char "bogusPrefixChar" and only use the rest of the string
                retVal = textConverterUnicode.GetString(cipherData, 2, cipherData.Length - 2);
            }
            else
            {
                retVal = textConverter.GetString(cipherData);
            }

            // This strips the zero padding from the buffer, and it also strips any '\0' characters
            // the original string really ended with.
            return retVal.TrimEnd(new Char[]{'\0'});
        }
    }
}
