/*
 * Supplies two sort comparers, one for contact field descriptors and one for activities, and a
 * static helper that reads the Windows registry through advapi32 calls with an explicit 32-bit or
 * 64-bit registry view. Each public registry method opens a key through RegOpenKey, which ORs the
 * requested view into the access mask. It then works on the raw handle and closes it before
 * returning. Value reads take two query calls: the first learns the value's type and byte size,
 * and the second fills a buffer shaped for that type. Open failures and unreadable values come
 * back as false, null or an empty array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;

namespace IxviVex 
	{
    /// <summary>
    /// Orders field descriptors by DisplayName using string CompareTo, which is culture-sensitive;
    /// a null descriptor sorts after any non-null one.
    /// </summary>
    public class ContactFieldDescriptor_Sort : IComparer<ContactFieldDescriptor>
        {
        public Int32 Compare( ContactFieldDescriptor x, ContactFieldDescriptor y )
            {
            #region check null
            // Returning 1 for a null x places it after y, so nulls collect at the end of a sorted
            // list.
            if ( x == null && y != null )
                {
                return 1;
                }

            if ( x != null && y == null )
                {
                return -1;
                }
            #endregion check null 

            return ( x.DisplayName.CompareTo( y.DisplayName ) );
            }
        }

    /// <summary>
    /// Orders activities by CreateDate in the order its own CompareTo gives, with the same
    /// nulls-last rule as the descriptor comparer.
    /// </summary>
    public class ActivityCreateDate_Sort : IComparer<Activity> {
        public int Compare( Activity x, Activity y ) {
            int status;
            #region check null
            if ( x == null && y != null ) {
                return 1;
                }

            if ( x != null && y == null ) {
                return -1;
                }
            #endregion check null 

            status = x.CreateDate.CompareTo( y.CreateDate );
            return status;
            }
        }

    /// <summary>
    /// Allow to read registry nodes from a 32 bits application in a 64 bits windows OS
    /// (and vice-versa)
    /// </summary>
    public class WOW64
        {
        /// <summary>
        /// Values are the predefined root-key handles Windows recognises; RegOpenKey casts them
        /// through uint to UIntPtr so they can be passed as the parent handle.
        /// </summary>
        public enum RegHive:uint
            {
            HKEY_CLASSES_ROOT =  0x80000000,
            HKEY_CURRENT_USER =  0x80000001,
            HKEY_LOCAL_MACHINE = 0x80000002,
            HKEY_USERS = 0x80000003,
            HKEY_CURRENT_CONFIG = 0x80000005,
            }

        /// <summary>
        /// Flags ORed into the access mask: KEY_WOW64_32KEY selects the 32-bit view and
        /// KEY_WOW64_64KEY the 64-bit view, while Default adds nothing and leaves the process's own
        /// view.
        /// </summary>
        public enum RegView
            {
            Default = 0,
            KEY_WOW64_32KEY = 0x0200,
            KEY_WOW64_64KEY = 0x0100,
            }
        const int KEY_QUERY_VALUE = (0x0001);
        const int KEY_SET_VALUE = (0x0002);
        const int KEY_CREATE_SUB_KEY = (0x0004);
        const int KEY_ENUMERATE_SUB_KEYS = (0x0008);
        const int KEY_NOTIFY = (0x0010);
        /// <summary>
        /// Access masks chosen by RegOpenKey: KEY_READ for read-only opens and KEY_WRITE when
        /// writable is requested.
        /// </summary>
        const int KEY_READ = 0x20019;
        const int KEY_WRITE = 0x2001F;
        const int KEY_CREATE_LINK = (0x0020);

        #region DllImports

        /// <summary>
        /// Opens subKey under hKey; a zero return means success, and phkResult then holds a handle
        /// that must be released with RegCloseKey.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegOpenKeyEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern int RegOpenKeyEx(UIntPtr hKey, String subKey,
            UInt32 options, int sam, out UIntPtr phkResult);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegCloseKey", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern Int32 RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// Only the sub-key and value counts are wanted here; passing null for the array parameters
        /// lets the call skip those outputs.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegQueryInfoKey", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal extern static Int32 RegQueryInfoKey(
            UIntPtr hKey,              // handle to key to query 
            StringBuilder lpClass,      // class buffer 
            int[] lpcbClass,  // length of class buffer 
            IntPtr lpReserved_MustBeZero, // reserved 
            ref Int32 lpcSubKeys,      // number of subkeys 
            int[] lpcbMaxSubKeyLen,    // longest subkey length 
            int[] lpcbMaxClassLen,     // longest class length 
            ref Int32 lpcValues,      // number of value entries 
            int[] lpcbMaxValueNameLen,  // longest value name 
            int[] lpcbMaxValueLen,      // longest value data 
            int[] lpcbSecurityDescriptor,  // security descriptor 
            int[] lpftLastWriteTime  // last write time 
            );

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegEnumValue", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal extern static Int32 RegEnumValue(
            UIntPtr hKey,
            Int32 dwIndex,
            ref byte lpValueName,
            ref Int32 lpcbValueName,
            Int32 lpReserved,
            ref Int32 lpType,
            ref byte lpData,
            ref Int32 lpcbData);

        /// <summary>
        /// Writes the name of the sub-key at dwIndex into lpName; RegGetSubKeyNames calls it with
        /// increasing indexes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegEnumKeyEx", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal extern static Int32 RegEnumKeyEx(
            UIntPtr hKey,
            Int32 dwIndex,
            System.Text.StringBuilder lpName,
            out Int32 lpcbName,
            Int32[] lpReserved,
            StringBuilder lpClass,
            Int32[] lpcbClass,
            Int64[] lpftLastWriteTime);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegSetValueEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern Int32 RegSetValueEx(
            UIntPtr hKey,
            String lpSubKey,
            Int32 reserved, Int32 dwType, ref byte lpData, Int32 cbData);

        /// <summary>
        /// Several aliases of the same RegQueryValueEx entry point each marshal lpData as a
        /// different managed type, so RegGetValue can pick the one matching the value's registry
        /// type.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal extern static int RegQueryValueEx_Binary(UIntPtr hKey, String lpValueName, int[] lpReserved, ref Int32 lpType, [System.Runtime.InteropServices.Out] byte[] lpData, ref Int32 lpcbData);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal extern static int RegQueryValueEx_Unicode(UIntPtr hKey, String lpValueName, int[] lpReserved, ref Int32 lpType, StringBuilder lpData, ref Int32 lpcbData);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal extern static int RegQueryValueEx_Dword(UIntPtr hKey, String lpValueName, int[] lpReserved, ref Int32 lpType, ref Int32 lpData, ref Int32 lpcbData);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal extern static int RegQueryValueEx_CharArr(UIntPtr hKey, String lpValueName, int[] lpReserved, ref Int32 lpType, [System.Runtime.InteropServices.Out] char[] lpData, ref Int32 lpcbData);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal extern static int RegQueryValueEx_QWord(UIntPtr hKey, String lpValueName, int[] lpReserved, ref Int32 lpType, ref Int64 lpData, ref Int32 lpcbData);

        #endregion DllImports

        #region RegOpenKey

        /// <summary>
        /// Returns an open handle, or UIntPtr.Zero when the open fails or yields no handle; every
        /// caller checks for zero and closes non-zero handles itself.
        /// </summary>
        private static UIntPtr RegOpenKey( RegHive hive, RegView view, string key, bool writable ) {
            UIntPtr hkResult;
            Int32 samDesired;

            samDesired = KEY_READ;
            if ( writable ) {
                samDesired = KEY_WRITE;
                }
            // Example: a read-only open of the 32-bit view gives 0x20019 | 0x0200 = 0x20219.
            samDesired |= ( int )view;

            bool status = true;

            status = ( RegOpenKeyEx( ( UIntPtr )( uint )hive, key, 0U, samDesired, out hkResult ) == 0 ) && ( hkResult != UIntPtr.Zero );

            if ( status==false) {
                return UIntPtr.Zero; // error
                }

            return hkResult;
            }
        #endregion RegOpenKey

        #region RegGetSubKeyCount method
        /// <summary>
        /// Count the sub keys
        /// </summary>
        /// <param name="hKey"></param>
        /// <returns></returns>
        private static int RegGetSubKeyCount( UIntPtr hKey ) {
            Int32 subkeyCount = 0;
            Int32 valueCount = 0;
            Int32 error;
            bool bIsError = false;

            // Returns the sub-key count, or -1 when the query fails, which RegGetSubKeyNames
            // treats as no sub-keys.
            error = RegQueryInfoKey( hKey, null, null, System.IntPtr.Zero, ref subkeyCount, null, null, ref valueCount, null, null, null, null );
            bIsError = error != 0; 

            if ( bIsError ) {
                return -1;
                }
            return subkeyCount;

            }

        #endregion GetSubKeys method

        #region RegGetSubKeyNames
        /// <summary>
        /// Get the sub keys
        /// </summary>
        /// <param name="hKey"></param>
        /// <returns></returns>
        private static string[] RegGetSubKeyNames( UIntPtr hKey ) {
            // Enumerates sub-key names by index, from 0 up to the count reported by
            // RegGetSubKeyCount.
            Int32 subkeyCount = 0;
            string[] subkeyNameArray;
            bool bIsError = false;
            StringBuilder subkeyName;
            int subkeyNameLength;
            int subkeyPos;

            // Determine sub-key count
            subkeyCount = RegGetSubKeyCount( hKey );
            // A failed count and a key with no sub-keys both produce an empty array.
            bIsError = (subkeyCount == -1);

            if ( bIsError )  {
                subkeyCount = 0;
                }

            // Check for sub-keys
            if ( subkeyCount <= 0 ) {
                return new string[0];
                }

            // Build list of sub-keys
            subkeyNameArray = new string[subkeyCount];
            // One 256-character buffer is reused for every index; each successful call overwrites
            // it, and ToString copies the name out before the next call.
            subkeyName = new StringBuilder( 256 );

            for ( subkeyPos = 0; subkeyPos < subkeyCount; subkeyPos++ ) {
                subkeyNameLength = subkeyName.Capacity;

                // Enumeration stops at the first index the call rejects, so array slots past that
                // point stay null.
                if ( RegEnumKeyEx( hKey, subkeyPos, subkeyName, out subkeyNameLength, null, null, null, null ) == 0 ) {
                    subkeyNameArray[subkeyPos] = subkeyName.ToString();
                    }
                else {
                    break;
                    }
                }

            return subkeyNameArray;
            }
        #endregion RegGetSubKeys

        #region RegGetValue

        /// <summary>
        /// Reads one value from an already opened key and returns it boxed by type. Binary and
        /// big-endian DWORD values come back as byte[], REG_SZ and expanded REG_EXPAND_SZ as
        /// string, REG_DWORD as Int32, REG_MULTI_SZ as string[] and REG_QWORD as Int64; anything
        /// else gives null.
        /// </summary>
        private static object RegGetValue( UIntPtr hKey, string name ) {
            int error;
            int lpcbData = 0;
            int lpType = 0;
            object retVal;

            // Sizing call: with no buffer and lpcbData at 0, it fills lpType and sets lpcbData to
            // the value's size in bytes, which the typed read below relies on.
            error = RegQueryValueEx_Binary( hKey, name, null, ref lpType, null, ref lpcbData );

            if ( error == 0 || error == 234 ) { // 234 : ERROR_MORE_DATA
                switch ( lpType ) {
                    case 3: // REG_BINARY
                    case 5: // REG_DWORD_BIG_ENDIAN
                        {
                        // The buffer is sized exactly to the byte count from the sizing call;
                        // big-endian DWORDs are returned as these raw bytes, not converted to a
                        // number.
                        byte[] lpData = new byte[lpcbData];

                        error = RegQueryValueEx_Binary( hKey, name, null, ref lpType, lpData, ref lpcbData );

                        retVal = lpData;
                        break;
                        }
                    case 1: // REG_SZ : String -> UNICODE string
                                    // REG_SZ-> http://msdn.microsoft.com/en-us/library/windows/desktop/ms724884(v=vs.85).aspx
                        {
                        // lpcbData counts bytes and each UTF-16 character takes two, so a 12-byte
                        // value gives a 6-character capacity, which includes the terminating null.
                        StringBuilder lpData = new StringBuilder( lpcbData / 2 );

                        error = RegQueryValueEx_Unicode( hKey, name, null, ref lpType, lpData, ref lpcbData );
                        retVal = lpData.ToString();

                        break;
                        }
                    case 2: { // REG_EXPAND_SZ : String with environment variables
                        StringBuilder lpData = new StringBuilder( lpcbData / 2);

                        error = RegQueryValueEx_Unicode( hKey, name, null, ref lpType, lpData, ref lpcbData );
                        // Placeholders such as %SystemRoot% are replaced with the current
                        // process's environment values; unknown names are left as written.
                        retVal = Environment.ExpandEnvironmentVariables( lpData.ToString() );
                        break;
                        }
                    case 4: // REG_DWORD : Number
                                    // REG_DWORD ->http://msdn.microsoft.com/en-us/library/windows/desktop/ms724884(v=vs.85).aspx

                        Int32 ldwValue=0;

                        // The value is read straight into a 4-byte Int32 and boxed.
                        error = RegQueryValueEx_Dword( hKey, name, null, ref lpType, ref ldwValue, ref lpcbData );
                        retVal = ldwValue;

                        break;
                    case 7: // REG_MULTI_SZ : Array -> UNICODE strings
                                    // REG_MULTI_SZ-> http://msdn.microsoft.com/en-us/library/windows/desktop/ms724884(v=vs.85).aspx
                        {
                        System.Collections.IList list;
                        list = new System.Collections.ArrayList();
                        // Holds the raw UTF-16 block: strings separated by null characters and
                        // ending with an extra null.
                        char[] lpData = new char[lpcbData / 2];

                        error = RegQueryValueEx_CharArr( hKey, name, null, ref lpType, lpData, ref lpcbData );

                        if ( error == 0 ) {
                            int position;
                            int maxLength = lpData.Length;
                            // Each pass scans from start to the next null or the buffer end. For
                            // example, the 6 characters a,\0,b,c,\0,\0 give "a" (end 1) and then
                            // "bc" (end 4). The empty slice at index 5 is dropped as the final
                            // terminator, so the result is ["a","bc"].
                            for ( int start = 0, end = 0; start < maxLength; start = end + 1 ) {
                                for ( position = start; position < maxLength && lpData[position] != '\0'; ++position ) { }

                                end = position;

                                bool notReachEnd = position < maxLength;

                                if ( notReachEnd ) {
                                    bool status = ( ( end - start ) > 0 );

                                    // An empty slice before the last position, as in
                                    // a,\0,\0,b,\0,\0, is kept as String.Empty, giving
                                    // ["a","","b"].
                                    if ( status == true ) {
                                        list.Add( new string( lpData, start, ( end - start ) ) );
                                        }
                                    else if ( end != maxLength - 1 ) { // keep empty entries, not the final terminator
                                        list.Add( String.Empty );
                                        }
                                    }
                                else { // last string without terminator
                                    // Handles data that ends without a null: the remaining
                                    // characters up to the buffer end form the last entry.
                                    list.Add( new string( lpData, start, ( end - start ) ) );
                                    }
                                }
                            }

                        // If the read fails, the list stays empty and an empty array is returned
                        // instead of null.
                        string[] retValueStr = new string[list.Count];

                        list.CopyTo( retValueStr, 0 );

                        retVal = retValueStr;
                        break;
                        }
                    case 11: // REG_QWORD : Number -> Little-endian 64-bit integer
                                    // REG_QWORD-> http://msdn.microsoft.com/en-us/library/windows/desktop/ms724884(v=vs.85).aspx

                        Int64 ldwQValue = 0;

                        // The value is read into an 8-byte Int64 and boxed.
                        error = RegQueryValueEx_QWord( hKey, name, null, ref lpType, ref ldwQValue, ref lpcbData );
                        retVal = ldwQValue;

                        break;
                    default: // REG_NONE, REG_LINK, REG_RESOURCE_LIST and other types are not read
                        retVal = null;
                        break;
                    }
                }
            else {
                // Any other error from the sizing call, such as the value not existing, yields
                // null.
                retVal = null;
                }

            return retVal;
        }

        #endregion RegGetValue

        #region public methods

        /// <summary>
        /// Tests whether the key can be opened with the requested access and view, then closes the
        /// handle at once, so no key is left open.
        /// </summary>
        public static bool RegCanOpenKey( RegHive hive, RegView view, string key, bool writable ) {
            UIntPtr hKey;
            bool bRetVal = false;

            hKey = RegOpenKey( hive, view, key, writable );

            if ( hKey != UIntPtr.Zero ) {
                bRetVal = true;

                // Close registry hKey
                RegCloseKey( hKey );
                }


            return bRetVal;
            }

        /// <summary>
        /// Opens the key read-only, reads one value and closes the handle. Null means the key could
        /// not be opened, the value could not be read, or its type is not handled; callers tell
        /// results apart by their boxed type.
        /// </summary>
        public static object RegGetValue( RegHive hive, RegView view, string key, string name ) {
            object ret;
            UIntPtr hKey;
            bool status;

            hKey = RegOpenKey( hive, view, key, false );
            status = ( hKey != UIntPtr.Zero );

            if ( status ) {
                ret = RegGetValue( hKey, name );
                RegCloseKey( hKey );
                }
            else {
                ret = null;
                }

            return ret;
            }

        /// <summary>
        /// Returns an empty array, not null, when the key cannot be opened, so callers can iterate
        /// the result without a null check.
        /// </summary>
        public static string[] RegGetSubKeyNames( RegHive hive, RegView view, string key ) {
            UIntPtr hKey = RegOpenKey( hive, view, key, false );

            string[] retval;

            if ( hKey == UIntPtr.Zero ) {
                retval = new string[0];
                }
            else {
                retval = RegGetSubKeyNames( hKey );
                RegCloseKey( hKey );
                }

            return retval;
            }

        #endregion public methods
        }
    }
