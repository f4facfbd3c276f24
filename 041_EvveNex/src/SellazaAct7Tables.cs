/*
 * Abstract base for every table wrapper. It defines a cursor-style contract of open, sort, move,
 * get and set field, and add, edit, save, cancel or delete, and it keeps a group list with a
 * current group index. It also supplies conversion helpers that subclasses call with a field
 * descriptor and the current record. The picture helpers convert between Bitmap values and JPEG
 * bytes. The Double helper stores Decimal for number fields, and the phone helpers parse and
 * format phone numbers. Exceptions in the Internal helpers are logged and come back as null or
 * false instead of propagating.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using Act.Framework;
using Act.Framework.Expressions;
using Act.Framework.Contacts;
using Act.Framework.Activities;
using Act.Framework.Histories;
using Act.Framework.Phones;
using Act.Framework.Notes;
using Act.Framework.Groups;
using Act.Framework.ACTOpportunities;
using Act.Framework.ACTCompanies;
using Act.Framework.ACTTasks;
using Act.Framework.Database;
using Act.Framework.DataTable;
using Act.Framework.ComponentModel;
using Act.Framework.MutableEntities;

using LanroZo;

namespace EvveNex
{
    internal abstract partial class SellazaAct7Table
    {
        // Members
        protected ActFramework	m_pActFW;
        /// <summary>
        /// Current record position; subclasses return this from GetPos.
        /// </summary>
        protected int			m_iDBPos;
        /// <summary>
        /// While true, the activity table writes fields into its template rather than the current
        /// activity.
        /// </summary>
        protected bool			m_bAddingRecord;	
        protected String		m_sSortField;
        protected bool			m_bSortAscending;
        protected String		m_sSortTypes;
        protected ArrayList		m_gGroupsList;
        protected Group			m_gDefaultGroup;
        /// <summary>
        /// Index into m_gGroupsList. SetGroups resets it to 0, and MoveToGroup either sets it or
        /// falls back to 0.
        /// </summary>
        protected int			m_iOnGroup;
        protected bool			m_bSortFieldList;	// If true, GetFieldList() sorts fields alphabetically
            
        // Constructive
        public abstract bool Open();
 
        // Utility Functions
		public abstract bool Sort(String sTypes, String sField, bool bAscending);
        public abstract bool Sort(String sField, bool bAscending);
        public abstract ArrayList GetFieldList();
        public abstract int GetCount();
        public abstract int GetPos();
        public abstract bool MoveFirst();
        public abstract bool MoveNext();
        public abstract bool MoveToPos(int iPos);
        public abstract bool MoveToRecord(String sId);

        public abstract String GetFieldAsString(String sFieldName);
        public abstract DateTime GetFieldAsDate(String sFieldName);
        public abstract int GetFieldAsInt(String sFieldName);
        public abstract bool GetFieldAsBool(String sFieldName);
        public virtual double GetFieldAsDouble(String sFieldName)
        {
            // The default for tables without double fields; a real stored value of -1 cannot be
            // told apart from this.
            return -1;
        }
        public virtual byte[] GetFieldAsBinary(String sName)
        {
            return null;
        }
        public abstract bool SetField(String sFieldName, ref bool bValue);
        public abstract bool SetField(String sFieldName, ref int iValue);
        public abstract bool SetField(String sFieldName, ref DateTime dValue);
        /// <summary>
        /// Returning false here marks binary writes as unsupported unless a subclass overrides it.
        /// </summary>
        public virtual bool SetField(String sFieldName, byte[] cbValue)
        {
            return false;
        }
        public virtual bool SetField(String sFieldName, ref Double bValue)
        {
            return false;
        }
        public abstract bool SetField(String sFieldName, String sValue);

        public abstract bool AddRecord();
        public abstract bool EditRecord();
        public abstract bool SaveRecord();
        public abstract bool CancelRecord();
        public abstract bool DeleteRecord(String sID, bool bDeleteChildren);
        public virtual bool CompleteRecord(String sID, bool bCompleteChildren, String sCode)
        {
            // The default reports success without touching any record.
            return true;
        }

        public virtual void SetGroups(ArrayList gGroups)
        {
            // Setting a new list always restarts at group 0, even when gGroups is null.
            m_iOnGroup = 0;
            m_gGroupsList = gGroups;
        }

        public virtual void SetDefaultGroup(Group gDefaultGroup)
        {
            m_gDefaultGroup = gDefaultGroup;
        }

        /// <summary>
        /// The bounds check tests iGroup against the group count, so an iGroup past the end is
        /// rejected. With 3 groups and m_iOnGroup 1, MoveToGroup(7) returns false.
        /// </summary>
        public virtual bool MoveToGroup(int iGroup)
        {
            if (m_gGroupsList != null)
            {
                if (iGroup < m_gGroupsList.Count)
                {
                    m_iOnGroup = iGroup;
                    return true;
                }
                else
                {
                    // A rejected index resets the position to 0 instead of leaving it where it
                    // was. For example, a failed move from index 2 leaves index 0.
                    m_iOnGroup = 0;
                    return false;
                }

            }
            else
            {
                m_iOnGroup = 0;
                return false;
            }
        }

		public abstract bool RefreshTable();

        /// <summary>
        /// A pass-through hook; subclasses can override it to adjust the reported type.
        /// </summary>
        public virtual String FixFieldType(String sFieldName, String sFieldType)
        {
            return sFieldType;
        }


        public virtual String FixDisplayName(String sDisplayName)
        {
            return sDisplayName;
        }

        public virtual void FixMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public virtual int GetGroupCount()
        {
            // -1 separates "no list set" from an empty list, which returns 0.
            int iRet = -1;

            if (m_gGroupsList != null)
            {
                iRet = m_gGroupsList.Count;
            }

            return iRet;
        }

        public virtual int GetCurrentGroupIndex()
        {
            return m_iOnGroup;
        }

        public virtual bool SetAttachment(String sFileName, String sDisplayName)
        {
            return false;
        }

        protected virtual byte[] InternalGetFieldAsBinary(Act.Framework.ComponentModel.DBFieldDescriptor pFieldDesc, Object pItem)
        {
            MemoryStream mStream;
            byte[] pBuffer;
            Object obj;

            // Assume failure
            pBuffer = null;

            try 
            {	
                // A null descriptor or item returns null without reading anything.
                if (pFieldDesc != null && pItem != null) 
                {
                    // Get the value
                    obj = pFieldDesc.GetValue(pItem);

                    // Retrieve it as is
                    if (obj != null && pFieldDesc.ACTFieldType == Act.Framework.Database.FieldDataType.Picture)
                    {
                        // Only picture fields with a non-null value are converted. The value is
                        // cast to Bitmap and re-encoded as JPEG, so the bytes are JPEG whatever
                        // the stored image format was. Other field types return null.
                        mStream = new MemoryStream();
                        ((System.Drawing.Bitmap)(obj)).Save(mStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        pBuffer = mStream.ToArray();
                    }
                }
            } 
            catch(System.Exception exc) 
            {
                Module1.SellazaErrorLogWrite("InternalGetFieldAsDouble(" + pFieldDesc.ColumnName + ")",null);
                Module1.SellazaErrorLogWrite(exc.ToString(),exc);
            }

            return pBuffer;
        }

        protected virtual bool InternalSetField(Act.Framework.ComponentModel.DBFieldDescriptor pFieldDesc, Object pItem, byte[] cbValue)
        {
            Bitmap pBitmap;
            bool bReturn;

            // Assume failure
            bReturn = false;

            try 
            {	
                // Any non-null descriptor returns true even when the field is not a picture and
                // nothing was written. Bytes that are not a valid image make the Bitmap
                // constructor throw, which is caught, so the method returns false.
                if (pFieldDesc != null) 
                {
                    // Store the item as is
                    if (pFieldDesc.ACTFieldType == Act.Framework.Database.FieldDataType.Picture)
                    {
                        // GDI+ requires the stream behind a Bitmap to stay open for the image's
                        // lifetime, so the MemoryStream is deliberately not disposed here.
                        pBitmap = new System.Drawing.Bitmap(new System.IO.MemoryStream(cbValue));
                        pFieldDesc.SetValue(pItem, pBitmap);
                    }

                    bReturn = true;
                }
            } 
            catch(System.Exception exc) 
            {
                Module1.SellazaErrorLogWrite(exc.ToString(),exc);
            }
            return bReturn;
        }

        protected virtual bool InternalSetField(Act.Framework.ComponentModel.DBFieldDescriptor pFieldDesc, Object pItem, ref Double bValue)
        {
            bool bReturn;
            Decimal dNewValue;

            // Assume failure
            bReturn = false;

            try 
            {	
                // A null descriptor leaves bReturn false and writes nothing.
                if (pFieldDesc != null) 
                {
                    // Store the item as is
                    if (pFieldDesc.ACTFieldType != Act.Framework.Database.FieldDataType.SignedNumber 
                        && pFieldDesc.ACTFieldType != Act.Framework.Database.FieldDataType.UnsignedNumber)
                    {				
                        // Field types other than Act numbers receive the boxed double as it is.
                        pFieldDesc.SetValue(pItem, bValue);
                    }
                    else
                    {
                        // We need to use decimal numbers
                        dNewValue = new Decimal(bValue);
                        // Act number fields take a Decimal, so 2.5 is stored as 2.5m. new
                        // Decimal(double) throws OverflowException for NaN, infinity or values
                        // beyond the decimal range; the catch turns that into a false return.
                        pFieldDesc.SetValue(pItem, dNewValue);
                    }

                    bReturn = true;
                }
            } 
            catch(System.Exception exc) 
            {
                Module1.SellazaErrorLogWrite(exc.ToString(),exc);
            }

            return bReturn;
        }

        protected void SetPhoneField(PhoneNumberFieldDescriptor field, String sData, MutableEntity pEntity)
        {
            PhoneNumber pPhoneNumber;

            // The string is parsed into a PhoneNumber in the context of pEntity, then stored
            // through the descriptor.
            pPhoneNumber = m_pActFW.PhoneManager.GetPhoneNumberFromString(sData, pEntity);
            field.SetValue(pEntity, pPhoneNumber);
        }

        protected String GetPhoneFieldAsString(String sFieldName, MutableEntity pEntity)
        {
            PhoneNumberFieldDescriptor pFieldDesc;
            PhoneNumber pPhoneNumber;
            String sReturn;

            // An unknown field name gives a null descriptor, and the method returns "".
            pFieldDesc = m_pActFW.PhoneManager.GetPhoneNumberFieldDescriptor(sFieldName);
            sReturn = "";
            if (pFieldDesc != null)
            {
                pPhoneNumber = (PhoneNumber) pFieldDesc.GetValue(pEntity);
                if (pPhoneNumber != null)
                {
                    // For example, country code 44 and formatted number "X" give "+44 X". An empty
                    // phone value also returns "".
                    sReturn = "+" + pPhoneNumber.CountryCode + " " + pPhoneNumber.FormattedNumber;
                }
            }

            return sReturn;
        }

        /// <summary>
        /// Joins five values, each followed by "\n". For example,
        /// ("Name","Full","String","Contacts","R") gives "Name\nFull\nString\nContacts\nR\n";
        /// splitting that on "\n" yields an empty sixth element.
        /// </summary>
        protected String CreateFieldInfo(String sDisplayName, String sFieldName, String sFieldType, 
            String sTableName, String sFlags)
        {
            String sReturn;
            
            // Setup end-of-line char
            sReturn = "\n";

            // Create the string
            return (sDisplayName + sReturn + sFieldName + sReturn + sFieldType 
                + sReturn + sTableName + sReturn + sFlags + sReturn);
        }

    }
}
