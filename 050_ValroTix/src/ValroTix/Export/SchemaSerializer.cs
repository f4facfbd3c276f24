/*
 * Reads and writes a DatabaseSchemaObject as JSON text, passing the text through StringCipher on
 * both paths. LoadScript takes either a file path or the script text itself, and SaveScript
 * replaces the target file with the result.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.IO;
using App.Crypto;

namespace ValroTix.Export
{
    public class SchemaSerializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SchemaSerializer()
        {

        }

        /// <summary>
        /// This method will restore the database schema from a json script file or script text
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseSchemaObject LoadScript(string sFilepath, bool bFromFile = true)
        {
            try
            {
                // A missing file returns null instead of throwing. The check is skipped when
                // bFromFile is false, because the argument is then the script text.
                if ((!File.Exists(sFilepath)) && bFromFile)
                {
                    return null;
                }
                string sScript = "";
                if (bFromFile)
                {
                    using (StreamReader @stream = new StreamReader(sFilepath, Encoding.UTF8))
                    {
                        string sLine = @stream.ReadLine();
                        while (sLine != null)
                        {
                            // Lines are joined with no separator, so the line breaks are dropped
                            // before the text is passed on.
                            sScript = sScript + sLine;
                            sLine = @stream.ReadLine();
                        }
                    }
                }
                else
                {
                    sScript = sFilepath;
                }

                // The text goes through StringCipher.Encrypt before it is deserialized. SaveScript
                // applies Decrypt to the serialized JSON before writing it.
                sScript = new StringCipher().Encrypt(sScript);
                return JsonConvert.DeserializeObject<DatabaseSchemaObject>(sScript);
            }
            catch (System.Exception exception1)
            {
                // The original exception is kept as the inner exception.
                throw new System.Exception("Could not restore the tables for this layout: " + exception1.Message, exception1);
            }
        }

        /// <summary>
        /// This method will be used to serialize the database into a json script file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveScript(DatabaseSchemaObject schema, string sFilepath)
        {
            // Start
            try
            {
                string sScript = ((JsonConvert.SerializeObject(schema)));

                // Save the file
                sScript = new StringCipher().Decrypt(sScript);
                // Any existing file is deleted first. File.CreateText then writes the text as
                // UTF-8.
                if (File.Exists(sFilepath))
                {
                    File.Delete(sFilepath);
                }
                using (System.IO.TextWriter @stream = File.CreateText(sFilepath))
                {
                    @stream.Write(sScript);
                }
            }
            catch (System.Exception exception1)
            {
                throw new System.Exception("The script could not be saved to file: " + exception1.Message, exception1);
            }
            // The method returns true whenever it completes. Every failure throws instead of
            // returning false.
            return true;
        }
    }
}
