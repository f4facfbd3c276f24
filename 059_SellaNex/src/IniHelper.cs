/*
 * Reads and writes Windows INI entries through the kernel32 profile-string API, and provides a
 * reversible string cipher for stored values. GetIniValue grows its buffer until the value fits,
 * and SetIniValue reports whether the write call returned non-zero. IniEncrypt and IniDecrypt both
 * run SellazaEncrypt, an RC4-style keystream XOR over a fixed key, with hexadecimal text as the
 * encrypted form.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SellaNex
{
    internal static class IniHelper
    {
        /// <summary>
        /// 更新指定的配置文件的项目资料,若无该段落则新建段落
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string Section,
            string Key, string Value, string FilePath);

        /// <summary>
        /// 获取指定配置文件的项目资料数据值,返回读取到的长度值
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string Section, string Key,
            string Default, StringBuilder RetVal, int Size, string FilePath);



        /// <summary>
        /// Returns null when the value is empty, or missing with no non-empty default, because only
        /// a positive length copies the buffer.
        /// </summary>
        public static string GetIniValue(string sIniName, string sSection,
            string sField, string sDefaultValue = null)
        {
            string sResult = null;
            int nSize = 255;
            StringBuilder temp = new StringBuilder(nSize);
            int i = GetPrivateProfileString(sSection, sField,
                sDefaultValue, temp, nSize, sIniName);
            // A truncated read returns the buffer size minus one, or minus two when section or key
            // is null. Reaching nSize - 2 therefore means the value may not fit, so the size
            // doubles (255, 510, 1020…) and the read retries.
            while (i >= nSize - 2)
            {
                nSize *= 2;
                temp = new StringBuilder(nSize);
                i = GetPrivateProfileString(sSection, sField,
                    sDefaultValue, temp, nSize, sIniName);
            }
            if (i > 0)
            {
                sResult = temp.ToString();
            }
            return sResult;
        }

        public static bool SetIniValue(string sIniName, string sSection,
            string sField, string sValue)
        {
            bool bResult = false;

            long r = WritePrivateProfileString(sSection, sField, sValue, sIniName);
            // The API returns zero on failure, so any non-zero result counts as success.
            if (r > 0)
            {
                bResult = true;
            }
            return bResult;
        }

        #region 加密解密 
        /// <summary> 
        /// 加解密函数 加密解密一体 
        /// </summary> 
        /// <param name="csStr">需要加解密的字符串</param> 
        /// <param name="bDecrypt">true为解密,false为加密</param> 
        /// <returns> 
        /// 若加密则返回加密后16进制可识别显示的字符 
        /// 若解密则返回原始字符串 
        /// </returns> 
        private static string SellazaEncrypt(string csStr, bool bDecrypt)
        {
            // Null and empty input come back unchanged in both directions.
            if (string.IsNullOrEmpty(csStr))
            {
                return csStr;
            }
            string sKey = "PLACEHOLDER_KEY";
            int i, j, k;
            char[] s = new char[256];
            char[] key = new char[256];
            char tmp = new char();
            char n = new char();
            string sStr = "";

            //若是解密字符串 
            if (bDecrypt)
            {
                string cElems = "";
                //将16进制转换为字符串 
                for (i = 0; i < csStr.Length; i++)
                {
                    string s16 = csStr[i].ToString() + csStr[++i].ToString();
                    try
                    {
                        int nElem = int.Parse(s16, System.Globalization.NumberStyles.HexNumber);
                        cElems += ((char)nElem).ToString();
                    }
                    catch (Exception)
                    {

                    }
                }
                csStr = cElems;
            }

            // Key scheduling repeats the key across 256 slots and starts s as the identity
            // permutation 0..255, then shuffles it by the key.
            for (i = 0; i < 256; i++)
            {
                key[i] = sKey[i % sKey.Length];
                s[i] = (char)i;
            }

            for (j = i = 0; i < 256; i++)
            {
                j = (j + key[i] + s[i]) % 256;
                tmp = s[i];
                s[i] = s[j];
                s[j] = tmp;
            }

            // Each input char is XORed with the next keystream value, so running the same steps on
            // the output restores the input.
            for (j = i = 0, k = 0; k < csStr.Length; k++)
            {
                i = (i + 1) % 256;
                j = (j + s[i]) % 256;
                tmp = s[i];
                s[i] = s[j];
                s[j] = tmp;
                int t = s[(s[i] + s[j]) % 256];
                n = (char)(csStr[k] ^ t);
                // Appending a placeholder and then replacing position k with n grows sStr by one
                // char per step, so it ends as long as csStr.
                sStr = sStr + "A";
                sStr = sStr.Substring(0, k) + n + sStr.Substring(k + 1);
            }

            //如果是加密字符串化为16进制 
            if (!bDecrypt)
            {
                string sEnChar = "";
                // Each char becomes its uppercase hex code; for example, value 10 becomes 0A.
                for (i = 0; i < sStr.Length; i++)
                {
                    sEnChar = sEnChar + ((int)sStr[i]).ToString("X2");
                }
                sStr = sEnChar;
            }
            return sStr;
        }

        internal static string IniEncrypt(string sValue)
        {
            return SellazaEncrypt(sValue, false);
        }

        internal static string IniDecrypt(string sValue)
        {
            return SellazaEncrypt(sValue, true);
        }
        #endregion
    }
}
