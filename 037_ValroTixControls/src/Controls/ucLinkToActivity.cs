using System;
using System.Windows.Forms;
using Act.Framework.Activities;
using DevExpress.XtraEditors;

namespace ValroTix.Controls
{
    /// <summary>The activity a record links to (its ID is the field's value), shown as its regarding and start time.</summary>
    public class ucLinkToActivity : ucLinkControl
    {
        object selected;

        public object SelectedRecord
        {
            get { return selected; }
            set
            {
                selected = value;
                Activity activity = value as Activity;
                txtLink.Text = activity == null ? "" : activity.Regarding + " (" + activity.StartTime + ")";
            }
        }

        /// <summary>The activity chosen, with its ID.</summary>
        public LinkedActivity ActivityEntity { get { return selected is Activity ? new LinkedActivity((Activity)selected) : null; } }
    }

    /// <summary>An activity a record links to, known by its ID (Guid).</summary>
    public class LinkedActivity
    {
        public LinkedActivity(Activity activity) { Activity = activity; }
        public Activity Activity { get; private set; }
        public Guid Guid { get { return Activity.ActivityId; } }
    }
}
