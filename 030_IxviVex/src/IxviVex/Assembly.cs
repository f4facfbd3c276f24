/*
 * Gathers identity facts about one loaded assembly: its simple name, its GuidAttribute value and
 * its four-part version, plus static helpers for the location of this library itself. The
 * constructor reads everything once through reflection, and the values cannot change afterwards
 * because every setter is private. The version string is read first and then split into four
 * integers, so the version text and the numeric parts always describe the same version.
 */
namespace IxviVex
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.InteropServices;

    public class Assembly
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int major;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int minor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int release;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int revision;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string version;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid id;
        private System.Reflection.Assembly myAssembly;

        /// <summary>
        /// Describes the given component; null describes this library.
        /// </summary>
        public Assembly(System.Reflection.Assembly assembly)
        {
            // A null argument falls back to the assembly holding this class, not to the caller's
            // assembly.
            this.myAssembly = assembly ?? System.Reflection.Assembly.GetExecutingAssembly();
            this.Name = this.getAssemblyName(this.myAssembly);
            this.Id = this.getAssemblyGuid(this.myAssembly);
            this.Version = this.getFileVersion(this.myAssembly);
            // Must run after Version is assigned, because it parses that string.
            this.SeparateVersion();
        }

        /// <summary>
        /// Reports the file of the assembly holding this class, even when the call comes from
        /// another assembly.
        /// </summary>
        public static string GetExecutingFilename()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().Location;
        }

        /// <summary>
        /// Gives the directory part of that same location, with no trailing separator.
        /// </summary>
        public static string GetExecutingPath()
        {
            return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        public int Major
        {
            get
            {
                return this.major;
            }
            private set
            {
                this.major = value;
            }
        }

        public int Minor
        {
            get
            {
                return this.minor;
            }
            private set
            {
                this.minor = value;
            }
        }

        public int Release
        {
            get
            {
                return this.release;
            }
            private set
            {
                this.release = value;
            }
        }

        public int Revision
        {
            get
            {
                return this.revision;
            }
            private set
            {
                this.revision = value;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
            private set
            {
                this.version = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            private set
            {
                this.name = value;
            }
        }

        public Guid Id
        {
            get
            {
                return this.id;
            }
            private set
            {
                this.id = value;
            }
        }

        private void SeparateVersion()
        {
            this.Major = this.getVersion_Major(this.Version);
            this.Minor = this.getVersion_Minor(this.Version);
            this.Release = this.getVersion_Release(this.Version);
            this.Revision = this.getVersion_Revision(this.Version);
        }

        private int getVersion_Major(string versionStr)
        {
            // Empty entries are dropped, so "1..2" splits into two parts and 2 would be read as
            // Minor.
            string[] strings = versionStr.Split(new char[1]
            {
                '.'
            }, StringSplitOptions.RemoveEmptyEntries);
            int result;
            // An empty version string splits into an empty array, which leaves the part at 0
            // instead of failing. A part that is not an integer makes int.Parse throw.
            if (strings != null && strings.Length != 0)
            {
                result = int.Parse(strings[0]);
            }
            else
            {
                result = 0;
            }
            return result;
        }

        private int getVersion_Minor(string versionStr)
        {
            string[] strings = versionStr.Split(new char[1]
            {
                '.'
            }, StringSplitOptions.RemoveEmptyEntries);
            int result;
            // A version with only one part yields 0 here. Release and Revision follow the same
            // rule.
            if (strings != null && strings.Length > 1)
            {
                result = int.Parse(strings[1]);
            }
            else
            {
                result = 0;
            }
            return result;
        }

        private int getVersion_Release(string versionStr)
        {
            string[] strings = versionStr.Split(new char[1]
            {
                '.'
            }, StringSplitOptions.RemoveEmptyEntries);
            int result;
            if (strings != null && strings.Length > 2)
            {
                result = int.Parse(strings[2]);
            }
            else
            {
                result = 0;
            }
            return result;
        }

        private int getVersion_Revision(string versionStr)
        {
            string[] strings = versionStr.Split(new char[1]
            {
                '.'
            }, StringSplitOptions.RemoveEmptyEntries);
            int result;
            if (strings != null && strings.Length > 3)
            {
                result = int.Parse(strings[3]);
            }
            else
            {
                result = 0;
            }
            return result;
        }

        private string getAssemblyName(System.Reflection.Assembly assembly)
        {
            AssemblyName name = assembly.GetName();
            return name.Name;
        }

        private Guid getAssemblyGuid(System.Reflection.Assembly assembly)
        {
            // Only attributes declared directly on the assembly are read, because inheritance is
            // false. If several match, only the first is used.
            object[] customAttributes = assembly.GetCustomAttributes(typeof(GuidAttribute), false);
            Guid result;
            if (customAttributes.Length != 0)
            {
                result = new Guid(((GuidAttribute)customAttributes[0]).Value);
            }
            else
            {
                // An assembly without a GuidAttribute gets Guid.Empty, so callers cannot tell it
                // apart from an all-zero id.
                result = Guid.Empty;
            }
            return result;
        }

        private string getFileVersion(System.Reflection.Assembly assembly)
        {
            string empty = string.Empty;
            if (assembly != null)
            {
                System.Version version = assembly.GetName().Version;
                empty = version.ToString(4);
            }
            return empty;
        }
    }
}
