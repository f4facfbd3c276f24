/*
 * Holds a saved query, made of a table name and an ordered list of QueryLineItem conditions, and
 * moves it to and from JSON files with Json.NET. QueryConfigManager.SaveConfig writes the whole
 * object, and LoadConfig reads it back, returning null when the file does not exist. Load and
 * Table expose the same data under other names. A failure in either direction surfaces as an
 * Exception that keeps the original error as its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace ValroTix.Shared
{
    public class QueryConfig
    {
        private string _TableName;
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        /// <summary>The query's table, under the name 037's grid reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Table => TableName;
        private List<QueryLineItem> _QueryLineItems;
        public List<QueryLineItem> QueryLineItems
        {
            get { return _QueryLineItems; }
            set { _QueryLineItems = value; }
        }

        /// <summary>
        /// Starts with an empty list, so neither a new config nor one read from JSON that lacks
        /// QueryLineItems leaves the list null.
        /// </summary>
        public QueryConfig()
        {
            this.QueryLineItems = new List<QueryLineItem>();
        }
    }

    public class QueryConfigManager
    {
        /// <summary>The folder the saved queries are kept in (ActHelper.GetQueriesFolder).</summary>
        public static string GetQueriesFolderPath() => ActHelper.GetQueriesFolder();

        /// <summary>The same as LoadConfig, under the name 037's grid calls.</summary>
        public object Load(string aFileName) => LoadConfig(aFileName);

        public QueryConfig LoadConfig(string aFileName)
        {
            System.IO.FileStream aStream = null;
            QueryConfig aConfig = null;

            try
            {
                if (System.IO.File.Exists(aFileName))
                {


                    string lJsonString = "";
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(aFileName, System.Text.Encoding.UTF8))
                    {
                        String line;
                        // Lines are joined without their line breaks, which JSON tolerates between
                        // tokens.
                        while ((line = sr.ReadLine()) != null)
                        {
                            lJsonString += line;
                        }
                    }

                    aConfig = JsonConvert.DeserializeObject<QueryConfig>(lJsonString);
                    return aConfig;

                }
                else
                    return null;
            }
            catch (Exception e)
            {
                // The message gets a prefix and e is kept as InnerException, so callers catch one
                // exception type for both I/O errors and JSON parse errors.
                throw new Exception("加载配置文件出错：" + e.Message, e);
            }
            finally
            {
                try
                {
                    if (aStream != null)
                        aStream.Close();
                }
                catch { }
            }
        }

        public bool SaveConfig(QueryConfig aConfig, string aFileName)
        {
            try
            {
                // Table is skipped because of JsonIgnore, so only TableName and QueryLineItems are
                // written.
                var json = JsonConvert.SerializeObject(aConfig);
                if (System.IO.File.Exists(aFileName))
                {
                    System.IO.File.Delete(aFileName);
                }

                using (System.IO.TextWriter writer = System.IO.File.CreateText(aFileName))
                {
                    writer.Write(json);

                }

                // Returns true on success; every failure throws instead of returning false.
                return true;

            }
            catch (Exception e)
            {
                throw new Exception("保存配置文件失败：" + e.Message, e);
            }
        }
    }
}
