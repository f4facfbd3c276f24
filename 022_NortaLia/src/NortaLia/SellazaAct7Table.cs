/*
 * Defines an abstract record table over the Act framework and a contact-table subclass. The base
 * keeps a cursor position, sort settings and a list of groups with a current group index. It
 * leaves navigation, field access and editing abstract, and gives defaults for optional members
 * that return false, null or a sentinel. Protected helpers convert binary fields to and from JPEG
 * bitmaps, coerce values for Boolean and Currency fields, read attachment properties, and format
 * phone numbers and field-info strings. The contact table sends its typed getters and setters
 * through those helpers with the current contact, and it walks the user's URL groups to list or
 * resolve web links. Switching groups through SetCurrentGroupIndex re-runs the abstract Sort with
 * the stored settings and then resets the cursor, so subclasses must rebuild their record set
 * inside Sort.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Act.Data;
using Act.Shared;
using Act.Framework.ComponentModel;
using Act.Framework.Database;

namespace NortaLia
{


	internal abstract partial class SellazaAct7Table
	{
		/// <summary>
		/// Framework handle used by the phone helpers and by every contact-table method that reads
		/// preferences, groups or contacts; null when the parameterless constructor is used.
		/// </summary>
		protected Act.Framework.ActFramework			m_pActFW			= null;
		/// <summary>
		/// Cursor position. -1 means no record is current yet; SetCurrentGroupIndex sets it back to
		/// -1 after a re-sort.
		/// </summary>
		protected int									m_iDBPos			=  -1;
		protected bool									m_bAddingRecord		= false;
		/// <summary>
		/// Default sort is on CREATEDATE in descending order; SetCurrentGroupIndex reuses these two
		/// values when it re-sorts.
		/// </summary>
		protected string								m_sSortField		= "CREATEDATE";
		protected bool									m_bSortAscending	= false;
		protected string								m_sSortTypes		= "";
		/// <summary>
		/// Group list supplied by SetGroups; m_iOnGroup indexes into it. GetGroupCount reports -1
		/// while this is null.
		/// </summary>
		protected ArrayList								m_gGroupsList		= null;
		protected Act.Framework.Groups.Group			m_gDefaultGroup		= null;
		protected int									m_iOnGroup			= 0;
		/// <summary>
		/// Changed only through SetFlag with the SORTFIELDLIST flag.
		/// </summary>
		protected bool									m_bSortFieldList	= true;


		/// <summary>
		/// U1 marshals the bool as a single byte for unmanaged callers; every bool return and bool
		/// parameter in these types uses the same form.
		/// </summary>
		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool Open();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool Sort( string sTypes, string sField, [ MarshalAs( UnmanagedType.U1 ) ] bool bAscending);

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool Sort( string sField, [ MarshalAs( UnmanagedType.U1 ) ] bool bAscending );


		public abstract ArrayList	GetFieldList();
		public abstract int			GetCount();
		public abstract int			GetPos();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool MoveFirst();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool MoveNext();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool MoveToPos( int iPos );

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool MoveToRecord( string sId );

		public abstract string GetFieldAsString( string sFieldName );
		public abstract DateTime GetFieldAsDate( string sFieldName );
		public abstract int	GetFieldAsInt( string sFieldName );

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool GetFieldAsBool( string sFieldName );

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool SetField( string sFieldName, string sValue );

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool AddRecord();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool EditRecord();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool SaveRecord();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool CancelRecord();

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool DeleteRecord( string sID, [ MarshalAs( UnmanagedType.U1 ) ] bool bDeleteChildren );

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public abstract bool RefreshTable();


		//
		//	Constructor
		//
		public SellazaAct7Table(Act.Framework.ActFramework pActFW)		{
			// Repeats the field initializer values, so both constructors start from the same
			// state.
			m_pActFW		= pActFW;
			m_iDBPos		= -1;
			m_bAddingRecord	= false;
			m_sSortField	= "CREATEDATE";
			m_bSortAscending= false;
			m_sSortTypes	= "";
			m_gGroupsList	= null;
			m_iOnGroup		= 0;
			m_gDefaultGroup	= null;
			m_bSortFieldList= true;
		}

		//
		//	Constructor
		//
		public SellazaAct7Table() {
			// Same defaults as the other constructor but without a framework, so members that
			// dereference m_pActFW cannot be used on such an instance.
			m_pActFW		= null;
			m_iDBPos		= -1;
			m_bAddingRecord	= false;
			m_sSortField	= "CREATEDATE";
			m_bSortAscending= false;
			m_sSortTypes	= "";
			m_gGroupsList	= null;
			m_iOnGroup		= 0;
			m_gDefaultGroup	= null;
			m_bSortFieldList= true;
		}//ctr
		
		#region Base Implementation

		/// <summary>
		/// The base version only logs a warning and returns false, so callers get false unless a
		/// subclass overrides it.
		/// </summary>
		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool Sort( sbyte cParentType, string sData, string sField, [ MarshalAs( UnmanagedType.U1 ) ] bool bAscending ) {
			Module1.SellazaLogWrite("WARNING!! Using base class for Sort(char, String, String, bool) function!");
			return false;
		}

		virtual public double GetFieldAsDouble( string sFieldName ) {
			// -1F is a float literal widened to double; -1 is the base's "unsupported" result.
			return -1F;
		}//method

		virtual public byte[]	GetFieldAsBinary(string sName) {
			return null;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool SetField( string sFieldName, byte[] cbValue ) {
			return false;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool SetField( string sFieldName, ValueType bValue) {
			return false;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool CompleteRecord( string sID, [ MarshalAs( UnmanagedType.U1 ) ] bool bCompleteChildren, string sCode ) {
			// The base treats completion as a success that does nothing.
			return true;
		}//method

		virtual public void SetGroups(ArrayList gGroups) {
			// Resets the index to 0 so an index from the previous list is not reused; no re-sort
			// happens here.
			m_iOnGroup		= 0;
			m_gGroupsList	= gGroups;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool SetFlag( string sFlag, [ MarshalAs( UnmanagedType.U1 ) ] bool bValue ) {

			// Uppercasing makes the match case-insensitive, so "sortFieldList" also sets
			// m_bSortFieldList; unknown flags are ignored but still return true.
			sFlag	= sFlag.ToUpper();

			if( sFlag.Equals("SORTFIELDLIST") ) m_bSortFieldList = bValue;
			
			return true;
		}//method

		public virtual void SetDefaultGroup( Act.Framework.Groups.Group gDefaultGroup ) {
			m_gDefaultGroup = gDefaultGroup;
		}//method
		
		/// <summary>
		/// Sets the group index only when a group list exists and the requested index is below its
		/// count; otherwise the index falls back to 0 and false is returned.
		/// </summary>
		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool MoveToGroup(int iGroup) {
			// Example: with 3 groups, MoveToGroup(2) sets index 2 and returns true, while
			// MoveToGroup(3) sets index 0 and returns false. A missing list also gives index 0 and
			// false.
			if (m_gGroupsList != null && iGroup < m_gGroupsList.Count) {
				m_iOnGroup = iGroup;
				return true;
			} else {
				m_iOnGroup = 0;
				return false;
			}
		}//method

		virtual public string FixFieldType( string sFieldName, string sFieldType ) {
			// Identity hook: the type string is returned unchanged unless a subclass overrides it.
			return sFieldType;
		}//method

		virtual public string FixDisplayName( string sDisplayName) {
			return sDisplayName;
		}//method

		virtual public void FixMemory() {
			// Forces a full collection, then blocks until the finalizers queued by that collection
			// have run.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}//method

		virtual public int GetGroupCount() {
			// -1 means no list was set, which keeps it distinct from 0 for an empty list.
			int iCount = -1;

			if( m_gGroupsList != null ) iCount = m_gGroupsList.Count;

			return iCount;
		}//method

		
		virtual public int GetCurrentGroupIndex() {
			return m_iOnGroup;
		}//method

		virtual public void SetCurrentGroupIndex( int iGroupIndex ) {
			
			int iOldIndex	= m_iOnGroup;
			int iNewIndex	= iGroupIndex;

			Module1.SellazaLogWrite("SellazaAct7Table::SetCurrentGroupIndex(" + iGroupIndex.ToString() + ") - m_iOnGroup = " + m_iOnGroup.ToString());

			// Nothing happens when the index is unchanged. No range check is made here;
			// MoveToGroup is the checked path.
			if( iGroupIndex != m_iOnGroup ) {
				Module1.SellazaLogWrite("Changing groups");

				m_iOnGroup	= iGroupIndex;
				// Re-sorts with the stored field and direction so the subclass rebuilds its
				// records for the new group. The position is reset after the sort, so any cursor
				// that Sort leaves is overwritten with -1.
				Sort( m_sSortField, m_bSortAscending );
				m_iDBPos	= -1;
			}
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		virtual public bool SetAttachment( string sFileName, string sDisplayName ) {
			return false;
		}//method
		#endregion


		#region Generic Implementation


		/// <summary>
		/// Only Binary fields give bytes: the stored value is cast to Bitmap and re-encoded as JPEG
		/// into a memory stream. A null descriptor, item or value, or any other field type, gives
		/// null.
		/// </summary>
		protected virtual byte[] InternalGetFieldAsBinary( DBFieldDescriptor pFieldDesc, object pItem ) {

			System.IO.MemoryStream	pStream;
			object					pValue;
			byte[] cbValue = null;
		
			try {
				if( pFieldDesc != null && pItem != null ) {
					pValue	= pFieldDesc.GetValue( pItem );
					if( pValue != null ) {
						if( pFieldDesc.ACTFieldType == FieldDataType.Binary ) {
							pStream = new System.IO.MemoryStream();
							(pValue as System.Drawing.Bitmap).Save(pStream, System.Drawing.Imaging.ImageFormat.Jpeg);
							cbValue = pStream.ToArray();
						}
					}
				}
			} catch( Exception e ) {
				Module1.SellazaErrorLogWrite("InternalGetFieldAsDouble(" + pFieldDesc.ColumnName + ")", null);
				Module1.SellazaErrorLogWrite(e.ToString(), e );
			}

			return cbValue;
		}//function

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		protected virtual bool InternalSetField( DBFieldDescriptor pFieldDesc, object pItem, byte[] cbValue) {

			bool	bResult	= false;

			try {
				if( pFieldDesc != null ) {
					if( pFieldDesc.ACTFieldType == FieldDataType.Binary ) {
						System.Drawing.Bitmap pValue = new System.Drawing.Bitmap(new System.IO.MemoryStream(cbValue));
						pFieldDesc.SetValue(pItem, pValue );
					}
					bResult = true;
				}
			} catch( Exception e ) {
				Module1.SellazaErrorLogWrite( e.ToString(), e );
			}
		
			return bResult;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		protected virtual bool InternalSetField(DBFieldDescriptor pFieldDesc, object pItem, ValueType bValue) {

			bool bResult = false;

			try {
				if( pFieldDesc != null) {
					// Boolean and Currency fields get the value converted to decimal first; all
					// other types are assigned as given.
					if( pFieldDesc.ACTFieldType != FieldDataType.Boolean
						&& pFieldDesc.ACTFieldType != FieldDataType.Currency ) {
						pFieldDesc.SetValue(pItem, bValue);
					} else {
						// Example: true becomes 1m and an int 5 becomes 5m. A value that
						// Convert.ToDecimal rejects throws into the catch and returns false.
						ValueType dValue	= (ValueType) Convert.ToDecimal(bValue);
						pFieldDesc.SetValue(pItem, dValue);
					}
					bResult		= true;
				}
			} catch( Exception e ) {
				Module1.SellazaErrorLogWrite( e.ToString(), e );
			}

			return bResult;
		}//method

		protected void SetPhoneField( Act.Framework.Phones.PhoneNumberFieldDescriptor field, string sData, Act.Framework.MutableEntities.MutableEntity pEntity) {
			
			Act.Framework.Phones.PhoneNumber pPhone;

			// The string is parsed into a PhoneNumber relative to the entity, then assigned
			// through the descriptor.
			pPhone = m_pActFW.PhoneManager.GetPhoneNumberFromString( sData, pEntity );
			field.SetValue( pEntity, pPhone );
		}//method

		protected string GetPhoneFieldAsString(string sFieldName, Act.Framework.MutableEntities.MutableEntity pEntity) {
			
			Act.Framework.Phones.PhoneNumber pPhone;
			Act.Framework.Phones.PhoneNumberFieldDescriptor pField	= m_pActFW.PhoneManager.GetPhoneNumberFieldDescriptor(sFieldName);
			
			string sPhone	= "";

			if( pField != null ) {
				pPhone = pField.GetValue( pEntity ) as Act.Framework.Phones.PhoneNumber;
				if( pPhone != null ) {
					// Example: country code 1 with formatted number "555 0100" gives "+1 555
					// 0100". A missing descriptor or an empty field gives "".
					sPhone = "+" + pPhone.CountryCode + " " + pPhone.FormattedNumber;
				}
			}
			return sPhone;
		}//method


		protected string CreateFieldInfo( string sDisplayName, string sFieldName, string sFieldType, string sTableName, string sFlags ) {
			// Produces five newline-terminated lines, trailing newline included. Example: ("Map",
			// "Links.Map", "1", "WEBINFO", "ReadOnly") gives
			// "Map\nLinks.Map\n1\nWEBINFO\nReadOnly\n".
			return	sDisplayName	+ "\n" 
					+ sFieldName	+ "\n" 
					+ sFieldType	+ "\n"
					+ sTableName	+ "\n"
					+ sFlags		+ "\n";
		}//method



		
		protected string GetAttachmentFieldAsString(string sFieldName, Act.Framework.SupplementalFiles.Attachment pAttachment) {

			Module1.SellazaLogWrite("GetAttachmentFieldAsString(" + sFieldName + ")");

			if( pAttachment == null ) {
				return "";
			} else {

				string sResult = "";

				// Each property accepts both the underscored and the joined name. Matching is
				// case-sensitive, and any other name gives "".
				if( sFieldName.Equals("ATTACHMENT_DISPLAYNAME") || sFieldName.Equals("ATTACHMENTDISPLAYNAME")) {
					sResult = pAttachment.DisplayName;
				} else if( sFieldName.Equals("ATTACHMENT_FILEEXTENSION") || sFieldName.Equals("ATTACHMENTFILEEXTENSION")) {
					sResult = pAttachment.FileExtension;
				} else if( sFieldName.Equals("ATTACHMENT_FILENAME") || sFieldName.Equals("ATTACHMENTFILENAME")) {
					sResult = pAttachment.FileName;
				} else if( sFieldName.Equals("ATTACHMENT_FILESIZEDISPLAY") || sFieldName.Equals("ATTACHMENTFILESIZEDISPLAY")) {
					sResult = pAttachment.FileSizeDisplay;
				} else if( sFieldName.Equals("ATTACHMENT_FILETYPE") || sFieldName.Equals("ATTACHMENTFILETYPE")) {
					sResult = pAttachment.FileType;
				}
				return sResult;
			}
		}//method

		protected int GetAttachmentFieldAsInt( string sFieldName, Act.Framework.SupplementalFiles.Attachment pAttachment ) {

			Module1.SellazaLogWrite("GetAttachmentFieldAsInt(" + sFieldName + ")");

			if( pAttachment == null ) {
				return -1;
			} else {

				int iResult = -1;

				// Only the Mate property is mapped; any other name, or no attachment, gives -1.
				if( sFieldName.Equals("ATTACHMENT_MATE") || sFieldName.Equals("ATTACHMENTMATE")) {
					iResult = (int)pAttachment.Mate;				
				}
				return iResult;
			}
		}//method

		protected DateTime GetAttachmentFieldAsDate( string sFieldName, Act.Framework.SupplementalFiles.Attachment pAttachment ) {

			Module1.SellazaLogWrite("GetAttachmentFieldAsDate(" + sFieldName + ")");

			if( pAttachment == null ) {
				// 1900-01-01 midnight is the "no value" date, used for a null attachment and for
				// unknown names.
				return new DateTime(1900, 1, 1, 0, 0, 0);
			} else {

				DateTime dResult = new DateTime(1900, 1, 1, 0, 0, 0);

				if( sFieldName.Equals("ATTACHMENT_LASTMODIFIED") || sFieldName.Equals("ATTACHMENTLASTMODIFIED")) {
					dResult = pAttachment.LastModified;
				}
				return dResult;
			}
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		protected bool	GetAttachmentFieldAsBool(string sFieldName, Act.Framework.SupplementalFiles.Attachment pAttachment) {

			Module1.SellazaLogWrite("GetAttachmentFieldAsBool(" + sFieldName + ")");

			if( pAttachment == null ) {
				return false;
			} else {

				bool bResult = false;

				// Only ATTACHMENT_PERSONAL is mapped; everything else gives false.
				if( sFieldName.Equals("ATTACHMENT_PERSONAL") || sFieldName.Equals("ATTACHMENTPERSONAL")) {
					bResult = pAttachment.Personal;
				}
				return bResult;
			}
		}//method

		protected double GetAttachmentFieldAsDouble( string sFieldName, Act.Framework.SupplementalFiles.Attachment pAttachment ) {

			Module1.SellazaLogWrite("GetAttachmentFieldAsDouble(" + sFieldName + ")");

			if( pAttachment == null ) {
				return 0.0;
			} else {

				double dResult = 0.0;

				// FileSize is widened to double; unknown names and a null attachment give 0.0.
				if( sFieldName.Equals("ATTACHMENT_FILESIZE") || sFieldName.Equals("ATTACHMENTFILESIZE")) {
					dResult = pAttachment.FileSize;				
				}

				Module1.SellazaLogWrite("dResult = " + dResult.ToString() );

				return dResult;
			}
		}//method

		#endregion

	}//class

	#region Contact Table
	internal partial class SellazaAct7ContactTable : SellazaAct7Table
	{
		public bool				m_bIsSecondary				= false;
		/// <summary>
		/// List of contacts built by LanroZo.ListManager with the 'C' code.
		/// </summary>
		protected LanroZo.ListManager			m_pContacts	= null;
		/// <summary>
		/// Current contact. Every typed getter and setter, GetGroupNames and GetWebInfo work on it.
		/// </summary>
		protected Act.Framework.Contacts.Contact	m_pContact	= null;
		/// <summary>
		/// The four name fields are set to "-" by the framework constructor and by EditRecord.
		/// </summary>
		protected string		m_psFullName;
		protected string		m_psFirstName;
		protected string		m_psMiddleName;
		protected string		m_psLastName;
		protected Act.Framework.Contacts.Contact	m_pParentContact	= null;
		/// <summary>
		/// Set through SetFlag with CHECK_SECONDARY_EDITDATE.
		/// </summary>
		protected bool			m_bCheckSecondaryEditDate	= false;

		public SellazaAct7ContactTable(Act.Framework.ActFramework pActFW) : base(pActFW) {
			m_pContacts = new LanroZo.ListManager(pActFW, 'C');
			m_psFullName		= "-";
			m_psFirstName		= "-";
			m_psMiddleName		= "-";
			m_psLastName		= "-";
		}//ctr
		
		/// <summary>
		/// Leaves m_pContacts and the name fields null, unlike the framework constructor.
		/// </summary>
		public SellazaAct7ContactTable() {
		}//ctr

		
		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public override bool Sort( string sTypes, string sField, [ MarshalAs( UnmanagedType.U1 ) ] bool bAscending ) {
			// sTypes is ignored; only the field and direction are used.
			return Sort( sField, bAscending );
		}//method

		public override ArrayList GetFieldList() {
			// Delegates to the one-argument overload with true.
			return GetFieldList( true );
		}//method
		
		/// <summary>
		/// Lists one field-info string per URL in every URL group of the user's preferences. Each
		/// has the field name "&lt;group&gt;.&lt;url&gt;", type "1", table WEBINFO and the flag
		/// ReadOnly.
		/// </summary>
		virtual public ArrayList GetWebInfoList() {
			
			string		sName;
			string		sInfo;
			int			iURL = 1;
			
			int			iCountGroups	= 0;
			int			iCountWebInfo	= 0;
			
			Act.Framework.MutableEntityURLGroup pURLGroup;
			Act.Framework.MutableEntityURL		pMutableURL;
			ArrayList pArrayList        = null;
        
			string sFieldType		= iURL.ToString();
			string sTableName		= "WEBINFO";
			string sFieldFlags		= "ReadOnly";
			string sFieldInfo;


			try {
			
				// If building ContactURLs throws, the list has not been created yet and null is
				// returned. A later failure returns the entries added before it.
				Act.Framework.Contacts.ContactURLs			pContactURLs	= (new Act.Framework.Contacts.ContactURLs(m_pActFW.Preferences.UserPreferences, "", m_pActFW.Contacts));

				pArrayList		= new ArrayList();
			               
				pURLGroup       = null;
				pMutableURL     = null;
			
				int iCountGroupsInternal	= 0;
				int iCountWebInfoInternal	= 0;

				string sLastGroupName = null;

				iCountGroupsInternal = pContactURLs.MutableEntityURLGroups.Count;
				for(iCountGroups=0; iCountGroups < iCountGroupsInternal; iCountGroups++) {
					pURLGroup = (pContactURLs.MutableEntityURLGroups[iCountGroups] as Act.Framework.MutableEntityURLGroup);
					sLastGroupName = pURLGroup.Name;
              
					iCountWebInfoInternal = pURLGroup.MutableEntityURLs.Count;
					for (iCountWebInfo=0; iCountWebInfo < iCountWebInfoInternal; iCountWebInfo++) {
						pMutableURL	= pURLGroup.MutableEntityURLs[iCountWebInfo] as Act.Framework.MutableEntityURL;
						sName = pMutableURL.Name;
						sInfo = pMutableURL.SourceURL;
              
						// Example: URL "Map" in group "Links" gives
						// "Map\nLinks.Map\n1\nWEBINFO\nReadOnly\n".
						sFieldInfo = CreateFieldInfo( sName, sLastGroupName + "." + sName, sFieldType, sTableName, sFieldFlags );
						pArrayList.Add(sFieldInfo);
					}
            	}
			}
               
            catch (Exception ex) {
				Module1.SellazaErrorLogWrite("Exception: SellazaAct7ContactTable::GetWebInfoList()", null);
				Module1.SellazaErrorLogWrite( ex.ToString(), ex );
            } 
            
            return pArrayList;
        }//method

		public override int GetPos() {
			return m_iDBPos;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public override bool GetFieldAsBool( string sFieldName ) {
			// Unlike the double and binary getters, exceptions from this call are not caught here.
			return InternalGetFieldAsBool( GetFieldDescriptor( sFieldName ), m_pContact );
		}//method

		public override double GetFieldAsDouble( string sFieldName ) {
			double dResult = 0.0;
		
			try {
				dResult = InternalGetFieldAsDouble( GetFieldDescriptor(sFieldName), m_pContact );
			} catch( Exception e ) {
				Module1.SellazaErrorLogWrite("Exception: SellazaAct7ContactTable::GetFieldAsDouble(String)", null);
				Module1.SellazaErrorLogWrite( e.ToString(), e );
			}
			
			// On an exception this returns 0.0, not the base's -1.
			return dResult;
		}//method

		public override byte[] GetFieldAsBinary( string sFieldName) {

			byte[] cbValue = null;
		
			try {
				cbValue = InternalGetFieldAsBinary( GetFieldDescriptor(sFieldName), m_pContact );
			} catch( Exception e ) {
				Module1.SellazaErrorLogWrite("Exception: SellazaAct7ContactTable::GetFieldAsBinary(String)", null);
				Module1.SellazaErrorLogWrite( e.ToString(), e );
			}
			return cbValue;
		}//method


		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public override bool SetField(string sFieldName, byte[] cbValue) {
			return InternalSetField(GetFieldDescriptor(sFieldName), m_pContact, cbValue);
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public virtual bool SetField(string sFieldName, decimal dValue) {
			return InternalSetField( GetFieldDescriptor( sFieldName ), m_pContact, dValue);
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public override bool SetField( string sFieldName, ValueType bValue) {
			return InternalSetField( GetFieldDescriptor( sFieldName ), m_pContact, bValue );
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public virtual bool SetField(string sFieldName, int iValue) {
			return InternalSetField( GetFieldDescriptor( sFieldName ), m_pContact, iValue);
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public virtual bool SetField(string sFieldName, double dValue) {
			return InternalSetField( GetFieldDescriptor( sFieldName ), m_pContact, dValue);
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public override bool EditRecord() {
						
			// Only the cached name placeholders are reset; the contact itself is not touched and
			// true is always returned.
			m_psFullName		= "-";
			m_psFirstName		= "-";
			m_psMiddleName		= "-";
			m_psLastName		= "-";
			return true;
		}//method
		

		virtual public string GetPhoneFieldAsString(string sFieldName) {
			// Field names are qualified with the TBL_CONTACT. prefix before the descriptor lookup.
			return GetPhoneFieldAsString("TBL_CONTACT." + sFieldName, m_pContact);
		}//method

		public Act.Framework.Contacts.Contact GetContact() {
			return m_pContact;
		}//method

		public void SetParentContact( Act.Framework.Contacts.Contact pContact) {
			m_pParentContact = pContact;
		}//method

		[ return: MarshalAs( UnmanagedType.U1 ) ]
		public override bool SetFlag( string sFlag, [ MarshalAs( UnmanagedType.U1 ) ] bool bValue ) {

			// Compared case-sensitively, before the base uppercases anything.
			// "check_secondary_editdate" falls through to the base, which does not recognise it
			// and returns true without effect.
			if( sFlag.Equals("CHECK_SECONDARY_EDITDATE") ) {
				m_bCheckSecondaryEditDate = bValue;
				return true;
			}	else {
				return base.SetFlag( sFlag, bValue );
			}

		}//method

		/// <summary>
		/// Joins the names of the current contact's groups with ";". The 'G' list comes first, then
		/// the 'g' list, which is logged as dynamic groups. Example: A and B, then C gives "A;B;C".
		/// </summary>
		public string GetGroupNames( [MarshalAs( UnmanagedType.U1 ) ] bool bIncludeDynamic ) {
			
			bool bDynamic	= true;

			string sGroupNames = "";

			LanroZo.ListManager pGroups	= new LanroZo.ListManager( m_pActFW, 'G' );
			pGroups.RetrieveListByContact( m_pContact, null );

			int iGroups = pGroups.Count;
			int iGroup;

			Act.Framework.Groups.Group pGroup;

			if( iGroups > 0 ) {
				for(iGroup=0; iGroup<iGroups; iGroup++) {
					pGroup = pGroups[iGroup] as Act.Framework.Groups.Group;

					// A separator is added only after the first name, so the result has no leading
					// ";".
					if( !sGroupNames.Equals("") ) sGroupNames += ";";

					sGroupNames += pGroup.Name;
				}
			}


			// bDynamic is always true, so this test is the same as checking bIncludeDynamic.
			if( bIncludeDynamic == bDynamic ) {

				pGroups	= new LanroZo.ListManager( m_pActFW, 'g' );
				pGroups.RetrieveListByContact( m_pContact, null );

				iGroups = pGroups.Count;
				Module1.SellazaLogWrite("GetGroupNames() Retrieving dynamic groups (" + iGroups + ")");

				for(iGroup=0; iGroup<iGroups; iGroup++) {
					pGroup = pGroups[iGroup] as Act.Framework.Groups.Group;

					if( !sGroupNames.Equals("") ) sGroupNames += ";";

					sGroupNames += pGroup.Name;
				}
			}


			return sGroupNames;
		}//method
        
		/// <summary>
		/// Resolves each URL template against the current contact and returns "name&lt;TAB&gt;url"
		/// lines joined by CRLF. A template is kept only if one of its fields has a value or it
		/// names no fields.
		/// </summary>
		public string GetWebInfo() {
            
			// Used for fields prefixed "MY.", which are read from the user's own record instead of
			// the current contact.
			Act.Framework.Contacts.Contact pMyContact = m_pActFW.Contacts.GetMyRecord();

			Act.Framework.MutableEntityURLGroup pURLGroup;
			Act.Framework.MutableEntityURL		pMutableURL;

			Act.Framework.Contacts.ContactURLs pContactURLs	= (new Act.Framework.Contacts.ContactURLs(m_pActFW.Preferences.UserPreferences, "", m_pActFW.Contacts));

			int iURLs	= 0;
			int iIgnored= 0;

			string sInfo	= "";
			string sName;

			ArrayList arrayFields;
			string sCurrentField;
			int iFields;
			int iField;

			bool bFieldHasAValue;

			int iCountGroupsInternal;
			int iCountWebInfoInternal;
			int iCountWebInfo;
			int iCountGroups;

			try {
				pURLGroup       = null;
				pMutableURL     = null;
			
				iCountGroupsInternal = pContactURLs.MutableEntityURLGroups.Count;
				for(iCountGroups=0; iCountGroups < iCountGroupsInternal; iCountGroups++) {
					pURLGroup = (pContactURLs.MutableEntityURLGroups[iCountGroups] as Act.Framework.MutableEntityURLGroup);
              
					iCountWebInfoInternal = pURLGroup.MutableEntityURLs.Count;
					for (iCountWebInfo=0; iCountWebInfo < iCountWebInfoInternal; iCountWebInfo++) {

						pMutableURL	= pURLGroup.MutableEntityURLs[iCountWebInfo] as Act.Framework.MutableEntityURL;
						sName		= pMutableURL.Name;
						string sCurrentSourceURL = pMutableURL.SourceURL;

						iURLs++;
  
						// Points the URL object at the current contact before its fields are
						// resolved.
						pMutableURL.MutableEntity = (Act.Framework.MutableEntities.MutableEntity) m_pContact;

						bFieldHasAValue = false;

						// Aliases are replaced by field names first, so the extracted names can be
						// looked up by GetFieldValue.
						sCurrentSourceURL = Act.Framework.MutableEntityURL.ReplaceFieldAliasWithFieldNames( m_pContact.Fields, sCurrentSourceURL );
						arrayFields = Act.Framework.MutableEntityURL.ExtractFieldsFromString( sCurrentSourceURL );
						iFields = arrayFields.Count;

						// Stops at the first field with a non-empty value; one value is enough to
						// keep the URL.
						for(iField = 0; iField<iFields; iField++ ) {
							sCurrentField	= arrayFields[iField] as string;
							Act.Framework.Contacts.Contact pFieldContact;

							if( sCurrentField.ToUpper().StartsWith("MY.") ) {
								pFieldContact	= pMyContact;
							} else {
								pFieldContact	= m_pContact;
							}
							string sCurrentValue = Act.Framework.MutableEntityURL.GetFieldValue( pFieldContact, sCurrentField );
							if( sCurrentValue != null && !sCurrentValue.Equals("") ) {
								bFieldHasAValue = true;
								break;
							}
						}

						// A template with no field references is always kept.
						if( iFields <= 0 ) {
							bFieldHasAValue = true;
						}

						if( bFieldHasAValue == true ) {

							// retrieve the resolved URL
							string sURL = Act.Framework.MutableEntityURL.GetResolvedURL( m_pContact, sCurrentSourceURL, sCurrentSourceURL, "+");

							// An empty resolved URL is dropped without being counted as ignored.
							if( sURL != null && !sURL.Equals("") ) {
								sURL = sName + "\t" + sURL;
                    
								if (sInfo.Length > 0) {
									sInfo = sInfo + "\r\n" + sURL;
								} else {
									sInfo = sURL;
								}
							}
						} else {
							iIgnored++;
						}
					}
            	}

				// Example: 5 URLs with 2 skipped logs "Found 5 urls, 2 ignored".
				string[] asStr = {"Found ", iURLs.ToString(), " urls, ", iIgnored.ToString(), " ignored"};
				Module1.SellazaLogWrite( String.Concat( asStr) );
               
            }
               
            catch (Exception ex) {
				Module1.SellazaErrorLogWrite("Exception: SellazaAct7ContactTable::GetWebInfo(void)", null);
				Module1.SellazaErrorLogWrite( ex.ToString(), ex );
            }
            

			// After an exception, the lines built before it are returned.
			return sInfo;
        }//method
    }//class
	#endregion
}//namespaec
