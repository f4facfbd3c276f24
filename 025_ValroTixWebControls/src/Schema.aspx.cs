using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using ValroTix.Web.Interop;
using ValroTix.Core;
using ExtendedFieldProperties = ValroTix.Web.Interop.ExtendedFieldProperties;
using Act.Framework;
using Act.Framework.MutableEntities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Reflection;

namespace ValroTix.Web.Controls
{
    public class Schema : Act.Web.Framework.Page
    {
        protected HtmlForm form1;
        protected HtmlGenericControl data;

        #region Fields

        string masterDatabase = "";
        string companyDatabase = "";
        string tableId = "";
        string dbHost = "";

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            string getStuff = null;
            ActFramework actFwkMaster;
            BRADEVIOWebResult bradevioWebResult;
            List<BRADEVIOWebTableProperties> outTableProperties = new List<BRADEVIOWebTableProperties>();
            // The body runs exactly once.
            do
            {
                actFwkMaster = new ActFramework();
                bradevioWebResult = new BRADEVIOWebResult();

                try
                {
                    // Missing request values become empty strings, so the later ToLower calls and
                    // LogOn never get null.
                    masterDatabase = Request["masterDatabase"] ?? "";
                    companyDatabase = Request["companyDatabase"] ?? "";
                    tableId = Request["tableId"] ?? "";
                    dbHost = Request["dbHost"] ?? "";

                    // The host is looked up in Admin.xml only when the request does not supply
                    // one.
                    if (string.IsNullOrEmpty(dbHost))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // GetValue returns null when the key or value is absent; Path.Combine then
                        // throws, and the catch below reports it.
                        string database = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ValroTix", @"AdminDataPath", null);
                        string db = Path.Combine(database, @"Common\Admin.xml");
                        string dbStores = File.ReadAllText(db);
                        xmlDoc.LoadXml(dbStores);

                        var result = JsonConvert.DeserializeObject<AdminXML>(JsonConvert.SerializeXmlNode(xmlDoc));
                        // If no entry matches masterDatabase, LogOn receives an empty host.
                        dbHost = "";
                        foreach (var vd in result.virtualDirectoryStore.virtualDirectory)
                        {
                            foreach (var db1 in vd.database)
                            {
                                if (db1.dbname.ToLower() != masterDatabase.ToLower()) continue;
                                dbHost = db1.dbHost;
                                // This leaves only the inner loop, so a match in a later virtual
                                // directory overrides an earlier one.
                                break;
                            }
                        }
                    }
                    actFwkMaster.LogOn(companyDatabase, tableId, "access", dbHost, masterDatabase);
                    try
                    {
                        // Any failure here, including the method not being found, is swallowed so
                        // the schema is still returned.
                        MethodInfo methodLayouInstance = typeof(ActFramework).GetMethod("SetLockLayout", BindingFlags.NonPublic | BindingFlags.Instance);
                        methodLayouInstance.Invoke(actFwkMaster, null);
                    }
                    catch { }
                    TableManager tableManager = new TableManager();
                    tableManager.ActFwk = actFwkMaster;
                    tableManager.Initialize(false);
                    TableSchema tableSchema = (TableSchema)tableManager.Schema;
                    foreach (CustomTable customTable in tableManager.CustomTables)
                    {
                        BRADEVIOWebTableProperties tableProperties = new BRADEVIOWebTableProperties();
                        tableProperties.TableName = customTable.Table.Name;
                        tableProperties.LinkedToContacts = customTable.LinkedToContacts;
                        tableProperties.LinkedToCompanies = customTable.LinkedToCompanies;
                        tableProperties.LinkedToGroups = customTable.LinkedToGroups;
                        tableProperties.LinkedToOpportunities = customTable.LinkedToOpportunities;
                        // A JSON round trip copies the values into the Interop type, matching them
                        // by property name.
                        var extendedFProperties = JsonConvert.DeserializeObject<List<ExtendedFieldProperties>>(JsonConvert.SerializeObject(customTable.ExtendedFieldProperties));
                        tableProperties.ExtendedFieldProperties = extendedFProperties;
                        foreach (MutableEntityFieldDescriptor fd in customTable.CustomFields)
                        {
                            BRADEVIOWebFieldProperties webFieldProperties = new BRADEVIOWebFieldProperties();
                            webFieldProperties.Alias = fd.Alias;
                            webFieldProperties.ColumnName = fd.ColumnName;
                            webFieldProperties.DisplayName = fd.DisplayName;
                            webFieldProperties.IsReadOnly = fd.IsReadOnly;
                            webFieldProperties.PropertyType = fd.PropertyType.ToString();
                            tableProperties.Fields.Add(webFieldProperties);
                        }

                        outTableProperties.Add(tableProperties);
                    }

                    // Both payloads are JSON strings nested inside the result, so they are encoded
                    // twice in the output.
                    bradevioWebResult.TableProperties = JsonConvert.SerializeObject(outTableProperties);
                    bradevioWebResult.SchemaData = JsonConvert.SerializeObject(tableSchema);
                }
                catch (Exception ex)
                {
                    // Errors are returned in the result instead of thrown, as "TypeName :
                    // message".
                    bradevioWebResult.HasError = true;
                    bradevioWebResult.ErrorDetails = ex.GetType().ToString() + " : " + ex.Message;
                }
                finally
                {
                    // LogOff runs only after a successful LogOn; Dispose always runs.
                    if (actFwkMaster.IsLoggedOn) actFwkMaster.LogOff();
                    actFwkMaster.Dispose();
                }

                // This sits outside the try, so the page writes a result even after an error.
                getStuff = JsonConvert.SerializeObject(bradevioWebResult);
                string output = new LayoutJsonHelper().fx(getStuff);
                data.InnerHtml = output;
            } while (false);
        }
    }
}
