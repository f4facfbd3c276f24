// Stand-in for the CRM SDK's opportunity record.
using System;
using System.Linq;
using Act.Framework.CustomEntities;
using Act.Framework.Histories;
using Act.Framework.MutableEntities;
using Act.Framework.Notes;
using Act.Shared.Collections;

namespace Act.Framework.Opportunities
{
    public class Opportunity : MutableEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }
        /// <summary>The record manager's user name.</summary>
        public string Manager { get { return GetString("MANAGER"); } set { Set("MANAGER", value); } }
        public decimal ProductTotal => Convert.ToDecimal(Get("PRODUCTTOTAL") ?? 0m);
        public decimal Probability => Convert.ToDecimal(Get("PROBABILITY") ?? 0m);
        /// <summary>The product total weighted by the probability in percent.</summary>
        public decimal WeightedTotal => ProductTotal * Probability / 100;
        /// <summary>The product total less what the products cost.</summary>
        public decimal GrossMargin => ProductTotal - GetProducts(null).Cast<OpportunityProduct>().Sum(p => p.Cost * p.Quantity);

        /// <summary>Moves the opportunity to a stage of a sales process.</summary>
        public Stage Stage
        {
            set
            {
                Set("PROCESSNAME", value.Process.Name);
                Set("STAGENAME", value.Name);
            }
        }

        /// <summary>The product lines of the opportunity.</summary>
        /// <summary>The opportunity's status, kept in its STATUS field as the status name.</summary>
        public OpportunityStatus Status
        {
            get { OpportunityStatus s; return Enum.TryParse(GetString("STATUS"), out s) ? s : OpportunityStatus.InProgress; }
            set { Set("STATUS", value.ToString()); }
        }

        public object User1 { get { return Get("USER1"); } set { Set("USER1", value); } }
        public object User2 { get { return Get("USER2"); } set { Set("USER2", value); } }
        public object User3 { get { return Get("USER3"); } set { Set("USER3", value); } }
        public object User4 { get { return Get("USER4"); } set { Set("USER4", value); } }
        public object User5 { get { return Get("USER5"); } set { Set("USER5", value); } }
        public object User6 { get { return Get("USER6"); } set { Set("USER6", value); } }
        public object User7 { get { return Get("USER7"); } set { Set("USER7", value); } }
        public object User8 { get { return Get("USER8"); } set { Set("USER8", value); } }

        public CustomEntityList<OpportunityProduct> GetProducts(SortCriteria[] sortCriteria = null)
        {
            var m = new CustomEntityManager<OpportunityProduct>(base.Manager.Framework, DataStore.OpportunityProduct);
            return new CustomEntityList<OpportunityProduct>(m.Fetch<OpportunityProduct>(base.Manager.Store.Linked(ID, DataStore.OpportunityProduct), sortCriteria),
                m.GetMutableEntityFieldDescriptors());
        }

        public NoteList GetNotes() => base.Manager.Framework.Notes.GetNotes(null, this);

        public HistoryList GetHistories() => base.Manager.Framework.Histories.GetHistories(null, this);
    }
}
