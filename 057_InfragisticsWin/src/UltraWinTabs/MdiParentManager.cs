using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// This class is responsible for co-ordinating the initialization and registration of all non native forms in Tabbed-Mdi mode.
	/// </summary>
	public sealed class MdiParentManager
	{
		//This private constructor disables instantiating this class.
		private MdiParentManager()
		{
		}

        /// <summary>
        /// Returns a lazily initialized collection of managers, keyed by forms.
        /// </summary>
        private static HybridDictionary FormManagerHashTable
        {
            get
            {
                if (formManagerHash == null)
                    formManagerHash = new HybridDictionary(3);

                return formManagerHash;
            }
        }

        /// <summary>
        /// Registers the specified TabbedMdiManager with the specified form
        /// </summary>
        /// <param name="mdiManager">A valid TabbedMdiManager</param>
        /// <param name="form">A valid Form.</param>
        public static void RegisterTabbedMdiManager(ITabbedMdiManager mdiManager, Form form)
        {
            // Validation
            if (mdiManager == null)
                throw new ArgumentNullException("mdiManager", "A valid 'ITabbedMdiManager' instance must be specified");

            if (form == null)
                throw new ArgumentNullException("form", "A valid 'Form' instance must be specified");

            lock (typeof(MdiParentManager))
            {
                ITabbedMdiManager existingMgr = GetRegisteredTabbedMdiManager(form);

                if (existingMgr == mdiManager)
                    return;

                if (existingMgr != null)
                    throw new NotSupportedException("Another 'ITabbedMdiManager' class is already associated with the specified form.");

                FormManagerHashTable.Add(form, mdiManager);
            }
        }

        /// <summary>
        /// Unregisters the supplied TabbedMdiManager with the specified form
        /// </summary>
        /// <param name="mdiManager">A valid TabbedMdiManager</param>
        /// <param name="form">A valid Form.</param>
        public static void UnregisterTabbedMdiManager(ITabbedMdiManager mdiManager, Form form)
        {
            // Validation
            if (mdiManager == null)
                throw new ArgumentNullException("mdiManager", "A valid 'ITabbedMdiManager' instance must be specified");

            if (form == null)
                throw new ArgumentNullException("form", "A valid 'Form' instance must be specified");

            lock (typeof(MdiParentManager))
            {
                ITabbedMdiManager existingMgr = GetRegisteredTabbedMdiManager(form);

                if (existingMgr == null)
                    return;

                if (existingMgr != mdiManager)
                    throw new InvalidOperationException("A different 'ITabbedMdiManager' instance than the one specified is associated with the specified form.");

                FormManagerHashTable.Remove(form);
            }
        }

        /// <summary>
        /// Returns the TabbedMdiManager registered with the specified form.
        /// </summary>
        /// <param name="form">A valid Form.</param>
        /// <returns>A valid registered TabbedMdiManager.</returns>
        public static ITabbedMdiManager GetTabbedMdiManager(Form form)
        {
            lock (typeof(MdiParentManager))
            {
                return GetRegisteredTabbedMdiManager(form);
            }
        }

        /// <summary>
        /// Returns true if the specified form has a tabbed-mdi-manager associated with it.
        /// </summary>
        /// <param name="form">A valid form object</param>
        /// <returns></returns>
        public static bool HasTabbedMdiManager(Form form)
        {
            return (GetTabbedMdiManager(form) != null);
        }

        /// <summary>
        /// Returns the TabbedMdiManager registered with the specified control. 
        /// </summary>
        /// <param name="form">A valid Form.</param>
        /// <returns>A valid TabbedMdiManager (if any).</returns>
        private static ITabbedMdiManager GetRegisteredTabbedMdiManager(Form form)
        {
            if (formManagerHash == null || form == null)
                return null;

            return FormManagerHashTable[form] as ITabbedMdiManager;
        }

        /// <summary>
        /// Returns or sets a lazily initialized HybridDictionary used for tracking registered tabbed mdi managers.
        /// </summary>
        private static HybridDictionary formManagerHash = null;
    }
}
