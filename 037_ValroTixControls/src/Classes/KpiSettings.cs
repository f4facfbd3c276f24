/*
 * Plain settings object for one KPI: its type, summary function, field, column and table names, a
 * file name and a data source. KpiSettingsManager reads and writes it as JSON.
 */
using Act.Shared;
using Act.Shared.ComponentModel;
using ValroTix.Core.Model;
using ValroTix.Core.Model.Types;
using ValroTix.Language;
using ValroTix.Shared.Extensions;

namespace ValroTix.Controls.Classes
{
    public class KpiSettings
    {
        public string FileName { get; set; }
        /// <summary>
        /// Typed as object, so when Json.NET reads it back, a JSON object or array comes back as a
        /// JToken and not as the original type.
        /// </summary>
        public object DataSource { get; set; }

        public KpiType KpiType { get; set; }

        public SummaryFunction SummaryFunction { get; set; }

        public string KpiFieldName   { get; set; }

        public string ColumnFieldName { get; set; }

        public string TableName { get; set; }

        public string SummaryFieldName { get; set; }
    }
}
