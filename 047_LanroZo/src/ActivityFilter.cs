/*
 * Supplies activity filter criteria as a raw database clause: a fixed STARTTIME range set by the
 * constructor, which SetClause can replace, with IsDB always true and no field descriptors.
 */
using Act.Framework.Activities;

namespace LanroZo
{    
    public class ActivityFilter : IActivityFilterCriteria
    {
        private string m_sClause;

        public ActivityFilter()
        {
            m_sClause = "A.STARTTIME >= \'1900-01-01 08:00\' AND A.STARTTIME < \'2073-06-07 07:00\'";
        }
        public bool IsDB()
        {
            return true;
        }
        public string GetClause()
        {
            return m_sClause;
        }
        public ActivityFieldDescriptor[] Fields
        {
            get
            {
                return null;
            }
        }
        public void SetClause(string sClause)
        {
            m_sClause = sClause;
        }
    }
}
