using System;
using System.Collections;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.Database;
using Act.Framework.Groups;
using Act.Framework.Expressions;

using LanroZo;

namespace EvveNex
{
	internal partial class SellazaAct7ContactTable : SellazaAct7Table
	{
        // Members
        public bool             m_bIsSecondary;
        protected ListManager	m_pContacts;
		protected Contact       m_pContact;
        protected String        m_psFullName;
        protected String        m_psFirstName;
        protected String        m_psMiddleName;
        protected String        m_psLastName;
        protected Contact       m_pParentContact;
        /// <summary>
        /// Starts false. When set, secondary contacts also have their edit date checked.
        /// </summary>
        protected bool          m_bCheckSecondaryEditDate;

        public SellazaAct7ContactTable(ActFramework pActFW) : base(pActFW)
        {
            m_pContacts = null;
            m_pContact = null;

            // 'C' picks the contact list kind inside ListManager.
            m_pContacts = new ListManager(pActFW, 'C');
            // "-" is the placeholder for a name not read yet; EditRecord resets to it so that
            // cached names never leak into the next record.
            m_psFullName = "-";
            m_psFirstName = "-";
            m_psMiddleName = "-";
            m_psLastName = "-";

            // Check for secondary contacts
            m_bIsSecondary = false;

            // Check for parent
            m_pParentContact = null;

            // Initially there is no need to check the edit date on secondary contacts
            m_bCheckSecondaryEditDate = false;
        }

        /// <summary>
        /// Leaves the framework and list null, so list-based calls fail until a framework is
        /// supplied.
        /// </summary>
        public SellazaAct7ContactTable()
        {
            m_pContacts = null;
            m_pContact = null;
        }


		// Utility Functions
		public override bool Sort(String sTypes, String sField, bool bAscending)
		{
            // Contacts ignore the type list and sort only by field.
            return Sort(sField, bAscending);
		}

        public override ArrayList GetFieldList()
        {
            return GetFieldList(true);
        }

        public override int GetPos()
        {
            return (m_iDBPos);
        }
        /////////////////////////////////////////////////////
		/// <summary>
		/// Returns the value of a field like a boolean
		/// </summary>
		/// <param name="sFieldName"></param>
		/// <returns></returns>
		public override bool GetFieldAsBool(String sFieldName)
		{
            return InternalGetFieldAsBool(GetFieldDescriptor(sFieldName), m_pContact);
		}

        public override bool SetField(String sFieldName, byte[] cbValue)
        { 
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pContact, cbValue);
        }
		
		/// <summary>
		/// Sets a field that has the value of a double
		/// </summary>
		/// <param name="sFieldName"></param>
		/// <param name="dValue"></param>
		/// <returns></returns>
        public override bool SetField(String sFieldName, ref double dValue)
        {
            return InternalSetField( GetFieldDescriptor(sFieldName), m_pContact, ref dValue );
        }

        /// <summary>
        /// Sets the field that has the value of boolean
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="bValue"></param>
        /// <returns></returns>
        public override bool SetField(String sFieldName, ref bool bValue)
        {
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pContact, ref bValue);
        }

        /// <summary>
        /// Sets a field that has the value of an int
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public override bool SetField(String sFieldName, ref int iValue)
        {
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pContact, ref iValue);
        }

        /// <summary>
        /// Sets a field that has a value of a datetime
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="dValue"></param>
        /// <returns></returns>
        public override bool SetField(String sFieldName, ref DateTime dValue)
        {
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pContact, ref dValue);
        }

        /// <summary>
        /// Clears only the cached name parts; it does not lock or start an edit in the database.
        /// </summary>
        public override bool EditRecord()
        {
            m_psFullName = "-";
            m_psFirstName = "-";
            m_psMiddleName = "-";
            m_psLastName = "-";

            return true;
        }
        /////////////////////////////////////////////////////

        public Contact GetContact()
        {
            return m_pContact;
        }

        public void SetParentContact(Contact pContact)
        {
            m_pParentContact = pContact;
        }
	} // end SellazaAct7ContactTable
}
