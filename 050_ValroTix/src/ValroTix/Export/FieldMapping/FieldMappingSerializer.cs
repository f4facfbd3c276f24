/*
 * Stores a FieldMappings object in a file as AES-encrypted JSON and reads it back. SaveConfig
 * serializes to JSON, encrypts it with AesStringCipher into one Base64 string and replaces the
 * file, while LoadConfig reads the file, decrypts it and deserializes it. Both wrap any failure in
 * a new Exception whose message ends with the inner message, and they keep the original as the
 * inner exception.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using Encryption;

namespace ValroTix.Export.FieldMapping
{
    #region Field Mappings Serializer
    public class FieldMappingSerializer
    {
        /// <summary>
        /// Returns true on success, and every failure is rethrown, so false is never returned.
        /// </summary>
        public bool SaveConfig(FieldMappings fieldMappings, string filePath)
        {
            bool success;
            try
            {
                // Serialize in JSON
                string Json = (string)JsonConvert.SerializeObject(fieldMappings);
                // Encrypt the Json string       
                AesStringCipher myEncryption = new AesStringCipher();
                Json = myEncryption.Encrypt(Json);
                {
                    // Delete the existing configuration file if present
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                }
                {
                    // Write/save the encrypted configuration
                    TextWriter textWriter = System.IO.File.CreateText(filePath);
                    // The writer is disposed in finally, so the file handle is released even if
                    // Write throws.
                    try
                    {
                        textWriter.Write(Json);
                    }
                    finally 
                    { 
                        if (textWriter != null)
                            textWriter.Dispose(); 
                    }
                }
                success = true;
            }
            catch (Exception ex)
            {
                throw new Exception(e.StringPool.mz(354) + ex.Message, ex);
            }
            return success;
        }

        public FieldMappings LoadConfig(string filePath)
        {
            FieldMappings fieldMappings = null;

            try
            {
                //check if configuration existst.
                var configExists = File.Exists(filePath);
                // A missing file is not an error, and the method returns null instead of throwing.
                if (configExists != false)
                {
                    string Json = "";
                    using (StreamReader propertyReader = new StreamReader(filePath, System.Text.Encoding.UTF8))
                    {
                        string line = null;
                        // Lines are joined without separators, and SaveConfig writes a single
                        // Base64 line, so this rebuilds the saved string.
                        while ((line = propertyReader.ReadLine()) != null)
                        {
                            Json = Json + line;
                        }
                    }
                    // Decrypt the Json string       
                    AesStringCipher myEncryption = new AesStringCipher();
                    // Malformed Base64 throws here, and the catch below wraps that exception.
                    Json = myEncryption.Decrypt(Json);
                    fieldMappings = JsonConvert.DeserializeObject<FieldMappings>(Json);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(e.StringPool.mz(274) + ex.Message, ex);
            }
            return fieldMappings;
        }
    }
    
    #endregion

}
