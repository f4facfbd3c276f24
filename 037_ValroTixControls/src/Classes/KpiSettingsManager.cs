/*
 * Reads and writes KpiSettings as JSON text files. LoadConfig reads the whole file, deserializes
 * it with Json.NET and returns null when the file does not exist. SaveConfig serializes the
 * settings and writes them to a fresh file. Both methods wrap any failure in a plain Exception
 * that keeps the original as its inner exception.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace ValroTix.Controls.Classes
{
    public static class KpiSettingsManager
    {
        public static KpiSettings LoadConfig(string filePath)
        {
            StreamReader reader;
            if (System.IO.File.Exists(filePath))
            {
                string settingsStr = "";
                try
                {
                    reader = new StreamReader(filePath, Encoding.UTF8);
                    try
                    {
                        // The loop body is empty, and the for-increment appends each line. Line
                        // breaks are dropped, so "{" plus "\"KpiType\":1}" becomes
                        // "{\"KpiType\":1}". JSON still parses this, because breaks between tokens
                        // are only whitespace.
                        for (string currentLine; (currentLine = reader.ReadLine()) != null; settingsStr += currentLine)
                        {
                        }
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Dispose();
                    }
                    return JsonConvert.DeserializeObject<KpiSettings>(settingsStr);
                }
                catch (Exception ex)
                {
                    // The operation name and the inner message are joined with no separator, for
                    // example "KpiSettingsManager.LoadUnexpected character".
                    throw new Exception("KpiSettingsManager.Load" + ex.Message, ex);
                }
            }
            // A missing file is not an error here. Callers must handle a null result.
            return null;
        }

        public static void SaveConfig(KpiSettings settings, string filePath)
        {
            try
            {
                string str = JsonConvert.SerializeObject(settings);
                // The existing file is deleted before CreateText. If serialization succeeded but
                // the write then fails, the old settings are already gone.
                if (System.IO.File.Exists(filePath))
                    System.IO.File.Delete(filePath);
                TextWriter textWriter = System.IO.File.CreateText(filePath);
                try
                {
                    textWriter.Write(str);
                }
                finally
                {
                    if (textWriter != null)
                        textWriter.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("KpiSettingsManager.Save" + ex.Message, ex);
            }
        }
    }
}
