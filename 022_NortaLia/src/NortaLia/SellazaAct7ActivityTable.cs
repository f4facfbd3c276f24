/*
 * Adapts the activity objects of the Act framework to a table that reads and writes fields by name
 * and keeps a current record position. Each SetField overload writes to m_pActivityTemplate while
 * m_bAddingRecord is set, and to m_pActivity otherwise. Some field names skip the generic
 * descriptor path and go to dedicated code: recurrence end values, contact links, exception dates,
 * the organizer and groups. SetFlag parses "NAME=value" strings into filter, parent and sync
 * fields. Exception dates travel as tab-joined strings built by the Get*Dates helpers and taken
 * apart again by SetExceptionDates.
 */
#region Using directives

using System;
using System.Collections;
using System.Runtime.InteropServices;

using LanroZo;

#endregion

namespace NortaLia
{
    partial class SellazaAct7ActivityTable : SellazaAct7Table
    {
        /// <summary>
        /// Activity list that FindRecordByTemplate walks by index, in whatever order the current
        /// sort has left it.
        /// </summary>
        protected ListManager m_pActivities;
        /// <summary>
        /// Current record; reads and edits go through it when no record is being added.
        /// </summary>
        protected Act.Framework.Activities.Activity m_pActivity;
        /// <summary>
        /// Target of every write while m_bAddingRecord is true, so a record being added is built
        /// here rather than on m_pActivity.
        /// </summary>
        protected Act.Framework.Activities.ActivityTemplate m_pActivityTemplate;
        protected SellazaActivityListSplit m_pActivityListSplit;
        protected ListManager m_pEvents;
        /// <summary>
        /// Raw integer form of the recurrence day type; -1 here or in m_iRecurDay makes
        /// UpdateDayAndDayType do nothing.
        /// </summary>
        protected int m_iRecurDayType;
        /// <summary>
        /// Day value whose meaning depends on m_iRecurDayType: it is cast to a typed weekday, used
        /// as a month-day index or used as a plain day number.
        /// </summary>
        protected int m_iRecurDay;
        /// <summary>
        /// Set directly from the FILTER_CLEARED flag in SetFlag.
        /// </summary>
        protected bool m_bFilterCleared;
        protected string m_psParentId;
        /// <summary>
        /// Taken from the first date parsed out of a STARTTIME= flag.
        /// </summary>
        protected DateTime m_dtExceptionStartTime;
        /// <summary>
        /// Holds the text after SYNCACCESSORID= while that flag is set, and becomes null when it is
        /// cleared.
        /// </summary>
        protected string m_psSyncAccessorId;
        /// <summary>
        /// Set from a STARTFILTER= flag; clearing the flag stores 1900-01-01 instead of a parsed
        /// date.
        /// </summary>
        protected DateTime m_dtStartFilter;
        /// <summary>
        /// Set from an ENDFILTER= flag; clearing the flag stores 1900-01-01, the same value the
        /// start filter uses.
        /// </summary>
        protected DateTime m_dtEndFilter;
        protected string m_sLastDatabase;
        protected int m_iOnEvent;
        
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool Sort(string sField, bool bAscending)
        {
            string sTypes;

            // The fixed type string goes unchanged to the three-argument Sort overload, which
            // FindRecordByTemplate also calls with m_sSortTypes.
            sTypes = "01567";
            return Sort(sTypes, sField, bAscending);

        }

        //////////////////////////////////////////////////////////////////////
        //
        // Function
        // GetPos()
        //
        // Purpose
        // Returns the index into the the current active record in the
        // edit table. 
        //
        // Params
        //
        // Return Values
        //
        //////////////////////////////////////////////////////////////////////

        public override int GetPos() 
        {
            int i;
            
            // The copy in i exists only for the log line; the value returned is m_iDBPos itself.
            i = m_iDBPos;
            Module1.SellazaLogWrite("SellazaAct7ActivityTable::GetPos() returning" + i.ToString());
            return m_iDBPos;
        }
        
        public override double GetFieldAsDouble(string sFieldName)
        {
            double dValue = 0;

            try
            {
                // Field names that start with ATTACHMENT are read from the current activity's
                // attachment instead of through a field descriptor.
                if (sFieldName.StartsWith("ATTACHMENT"))
                {
                    dValue = this.GetAttachmentFieldAsDouble(sFieldName, m_pActivity.Attachment);
                }
                else
                {
                    // Other names are resolved to an Activities field descriptor and read from
                    // m_pActivity, even while a record is being added.
                    dValue = (double)InternalGetFieldAsDouble(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                                              m_pActivity);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a lookup or read that throws, is logged and the method
                // returns the initial 0.
                Module1.SellazaErrorLogWrite("Exception: SellazaAct7Activity::GetFieldAsDouble(String)", null);
                Module1.SellazaErrorLogWrite(e.ToString(), e);
            }

            return dValue;
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool SetField(string sFieldName, ValueType bValue)
        {
            bool bFlag = false;

            // A null field name writes nothing and returns false.
            if(sFieldName != null)
            {
                // While adding, the value goes to the template; otherwise it goes to the current
                // activity through the same descriptor lookup.
                if(m_bAddingRecord)
                {
                    bFlag = InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                             m_pActivityTemplate,
                                             bValue);
                }
                else
                {
                    bFlag =InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                            m_pActivity,
                                            bValue);
                }
            }
            return bFlag;
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool SetField(string sFieldName, bool bValue)
        {
            bool bFlag = false;

            if(sFieldName != null)
            {
                // ISRECURENDLESS is written straight to RecurSpec.IsEndless; this branch leaves
                // bFlag false, so the method returns false for it.
                if (sFieldName.Equals("ISRECURENDLESS"))
                {
                    if(m_bAddingRecord)
                    {
                       m_pActivityTemplate.RecurSpec.IsEndless  = (bool)bValue;
                    }
                    else
                    {
                        m_pActivity.RecurSpec.IsEndless = (bool)bValue;
                    }
                }
                else
                {
                    if(m_bAddingRecord)
                    {
                        bFlag = InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                                 m_pActivityTemplate,
                                                 bValue);
                    }
                    else
                    {
                        bFlag =InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                                m_pActivity,
                                                bValue);
                    }
                }
            }
            return bFlag;
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool SetField(string sFieldName, DateTime dValue)
        {
            if(sFieldName != null)
            {
                // RECURENDDATE is written straight to RecurSpec.EndDate of the template or the
                // activity; all other names use the descriptor path.
                if (sFieldName.Equals("RECURENDDATE"))
                {
                    if(m_bAddingRecord)
                    {
                       m_pActivityTemplate.RecurSpec.EndDate  = (DateTime)dValue;
                    }
                    else
                    {
                        m_pActivity.RecurSpec.EndDate = (DateTime)dValue;
                    }
                }
                else
                {
                    if(m_bAddingRecord)
                    {
                        // The result of InternalSetField is not kept; this overload returns false
                        // on every path.
                        InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                         m_pActivityTemplate,
                                         dValue);
                    }
                    else
                    {
                        InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                         m_pActivity,
                                         dValue);
                    }
                }
            }
            return false;
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool SetField(string sFieldName, string sValue)
        {
            bool bFlag = false;

            if(sFieldName != null)
            {
                // Two names share the contact-link path, and two share the group path; every other
                // name falls through to the generic descriptor write.
                if (sFieldName.Equals("CLXCONTACTLINKS") || sFieldName.Equals("ACTIVITYCONTACTS"))
                {
                    bFlag = SetContactLinks(sValue);
                }
                else if (sFieldName.Equals("EXCEPTIONDATES"))
                {
                    // SetExceptionDates returns nothing, so this branch reports true whatever it
                    // did.
                    SetExceptionDates(sValue);
                    bFlag = true;
                }
                else if(sFieldName.Equals("ORGANIZEUSERID"))
                {
                    bFlag = SetOrganizer(sValue);
                }
                else if (sFieldName.Equals("CLXGROUPS") || sFieldName.Equals("CLXGROUPS_DYNAMIC"))
                {
                    bFlag = SetGroupNames(sValue);
                }
                else
                {
                    if(m_bAddingRecord)
                    {
                        bFlag = InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                                 m_pActivityTemplate,
                                                 sValue);
                    }
                    else
                    {
                        bFlag =InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName),
                                                m_pActivity, 
                                                sValue);
                    }
                }
            }
            return bFlag;
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool EditRecord()
        {
            // Returns true without changing any state; when no record is being added, SetField
            // already writes straight to m_pActivity.
            return true;
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool SetFlag(string sFlag, bool bValue)
        {
            const bool MODE_SET = true;
            bool bFlag = true;
            
            // Flags are matched by exact name or prefix in this order, and each Substring offset
            // equals its prefix length: for example "PARENTID=abc" is cut at 9 and gives "abc".
            if(sFlag.Equals("FILTER_CLEARED"))
            {
                m_bFilterCleared = bValue;
            }
            else if(sFlag.StartsWith("PARENTID="))
            {
                // bValue is ignored here and for STARTTIME=; the text after the prefix is always
                // stored.
                m_psParentId = sFlag.Substring(9);
            }            
            else if (sFlag.StartsWith("STARTTIME="))
            {
                // Only the first date of the parsed array is kept.
                m_dtExceptionStartTime = Module1.StringToDateTimeArray(sFlag.Substring(10))[0];
            }
            else if (sFlag.StartsWith("SYNCACCESSORID="))
            {
                // With bValue true the accessor id after the 15-character prefix is stored; with
                // false it is set to null, and both cases are logged.
                if (bValue == MODE_SET)
                {
                    m_psSyncAccessorId = sFlag.Substring(15);
                }
                else
                {
                    m_psSyncAccessorId = null;
                }
                Module1.SellazaLogWrite("Syncing accessor: " + m_psSyncAccessorId);
            }
            else if (sFlag.StartsWith("STARTFILTER="))
            {
                if (bValue == true)
                {
                    m_dtStartFilter = Module1.StringToDateTimeArray(sFlag.Substring(12))[0];
                }
                else
                {
                    // A cleared start filter is stored as 1900-01-01 midnight rather than as a
                    // parsed value.
                    m_dtStartFilter = new DateTime(1900, 1, 1, 0, 0, 0);
                }
            }
            else if (sFlag.StartsWith("ENDFILTER="))
            {
                if (bValue == true)
                {
                    m_dtEndFilter = Module1.StringToDateTimeArray(sFlag.Substring(10))[0];
                }
                else
                {
                    m_dtEndFilter = new DateTime(1900, 1, 1, 0, 0, 0);
                }
            }
            else
            {
                // Flags not matched above go to the base class, and its result becomes the return
                // value; matched flags always return true.
                bFlag = base.SetFlag(sFlag, bValue);
            }
            return bFlag;
        }

        /// <summary>
        /// Get the Field Type by name.   Sometimes the Activity Field Type 
        /// is set to a Short (Text) Field type when it needs to be a Time Field type
        /// as with the END.   Sometimes the field type is set unnecessarily to the 
        /// Text Field
        /// </summary>
        public override String FixFieldType(string sFieldName, String sFieldType)
        {
            // DETAILS is forced to the value 5 held in iTextFieldType, as a string; the three
            // names below are forced to "1", and any other name returns the type passed in.
            int iTextFieldType = 5;
            String sReturnFieldType = iTextFieldType.ToString();


            if (sFieldName.Equals("DURATIONDAYSUP"))
            {
                sFieldType = "1";
            }
            else if (sFieldName.Equals("LISTDISPLAYOCCURTIME"))
            {
                sFieldType = "1";
            }
            else if (sFieldName.Equals("LISTDISPLAYOCCURENDTIME"))
            {
                sFieldType = "1";
            }
            else if (sFieldName.Equals("DETAILS"))
            {
                sFieldType = sReturnFieldType;
            }

            return sFieldType;

        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool SetAttachment(string sFileName, string sDisplayName)
        {
            // Nothing happens when there is no current activity; the method returns false on every
            // path.
            if (m_pActivity != null)
            {
                // Only when both the file name and the display name are non-null and non-empty is
                // a file attachment created and assigned to the activity.
                if ((sFileName != null) && (sDisplayName != null)
                    && (sFileName.Length != 0) && (sDisplayName.Length != 0)
                   )                           
                {
                    Module1.SellazaLogWrite("SellazaAct7ActivityTable::SetAttachment() setting attachment");
					
					m_pActivity.Attachment = m_pActFW.SupplementalFileManager.CreateAttachment(Act.Framework.SupplementalFiles.AttachmentMate.File, sFileName, sDisplayName, false);
                }
                else
                {
                    Module1.SellazaLogWrite("SellazaAct7ActivityTable::SetAttachment() deleting attachment");
                    // Any other input deletes the activity's existing attachment.
                    m_pActFW.SupplementalFileManager.DeleteAttachment(m_pActivity.Attachment, null);
                }
            }
            return false;
        }
        
        protected string GetClearedDates()
        {
            int i;
            string sClearedDates = "";
            
            // Joins the cleared occurrence dates with tabs and no trailing tab, for example two
            // dates give "d1\td2"; an empty array gives "".
            for(i = 0; i < m_pActivity.ClearedDates.Length; i++)
            {
                if(i == 0)
                {
                    sClearedDates = Module1.DateTimeToSellazaString(m_pActivity.ClearedDates[0]);
                }
                else
                {
                    sClearedDates = sClearedDates + "\t"  + Module1.DateTimeToSellazaString(m_pActivity.ClearedDates[i]);
                }
            }
            return sClearedDates;
        }
        
        protected string GetDeletedDates()
        {
            int i;
            string sDeletedDates = "";
            
            // Same tab join as GetClearedDates, applied to DeletedDates; the result is what
            // SetExceptionDates matches incoming tokens against.
            for(i = 0; i < m_pActivity.DeletedDates.Length; i++)
            {
                if(i == 0)
                {
                    sDeletedDates = Module1.DateTimeToSellazaString(m_pActivity.DeletedDates[0]);
                }
                else
                {
                    sDeletedDates = sDeletedDates + "\t" + Module1.DateTimeToSellazaString(m_pActivity.DeletedDates[i]);
                }
            }
            return sDeletedDates;
        }
        
        protected string GetStatusExceptionDates()
        {
            int i;
            string sStatusExceptionDates = "";
            
            // Joins the InvitationStatusDate of each status exception with tabs; SetExceptionDates
            // uses this string to recognise status-exception tokens.
            for(i = 0; i < m_pActivity.StatusExceptions.Length; i++)
            {
                if(i == 0)
                {
                    sStatusExceptionDates = Module1.DateTimeToSellazaString(m_pActivity.StatusExceptions[0].InvitationStatusDate);
                }
                else
                {
                    DateTime dt = (DateTime)m_pActivity.StatusExceptions[i].InvitationStatusDate;
                    sStatusExceptionDates = sStatusExceptionDates + "\t" + Module1.DateTimeToSellazaString(dt);
                }
            }
            return sStatusExceptionDates;
        }
        
        protected void SetExceptionDates(string sExceptions)
        {
            int i;
            string[] sTokens;
            string sClearedDates;
            string sDeletedDates;
            string sStatusExceptionDates;
            string sNewClearedDates = "";
            string sNewDeletedDates = "";
            string sNewStatusExceptionDates = "";
            string sNewExceptionDates = "";
            Char[] param;
            DateTime[] pClearedDates;
            DateTime[] pDeletedDates;
            
            // Null, empty or "-" input leaves all exceptions untouched.
            if(sExceptions != null && !sExceptions.Equals("") && !sExceptions.Equals("-"))
            {
                if(m_bAddingRecord)
                {
                    // While adding, the record is saved first, because the reads and the final
                    // update below all use m_pActivity and not the template.
                    SaveRecord();
                }
                // The existing exception lists are turned into tab-joined strings so that incoming
                // tokens can be classified by substring search.
                sClearedDates = GetClearedDates();
                sDeletedDates = GetDeletedDates();
                sStatusExceptionDates = GetStatusExceptionDates();
                param = new Char[1];
                param[0] = '\t';
                sExceptions.Trim(param);
                sTokens = sExceptions.Split(param);
                for(i = 0; i < sTokens.Length; i++)
                {
                    // Each token is checked against the cleared, deleted and status strings in
                    // that order, and the first containing match wins; a token that matches none
                    // counts as a new exception. The match is by substring, not by whole date.
                    if(sClearedDates.IndexOf(sTokens[i]) >= 0)
                    {
                        sNewClearedDates = sNewClearedDates + sTokens[i] + "\t";
                    }
                    else if(sDeletedDates.IndexOf(sTokens[i]) >= 0)
                    {
                        sNewDeletedDates = sNewDeletedDates + sTokens[i] + "\t";
                    }
                    else if(sStatusExceptionDates.IndexOf(sTokens[i]) >= 0)
                    {
                        sNewStatusExceptionDates = sNewStatusExceptionDates + sTokens[i] + "\t";
                    }
                    else
                    {
                        sNewExceptionDates = sNewExceptionDates + sTokens[i] + "\t";
                    }
                }
                
                sNewClearedDates = sNewClearedDates.Trim(param);
                sNewDeletedDates = sNewDeletedDates.Trim(param);
                sNewStatusExceptionDates = sNewStatusExceptionDates.Trim(param);
                sNewExceptionDates = sNewExceptionDates.Trim(param);
                // New exceptions are appended to the deleted list, so they are stored as deleted
                // occurrences. For example, with existing cleared "A" and input "A\tC", cleared
                // becomes "A" and deleted becomes "\tC".
                sNewDeletedDates = sNewDeletedDates + "\t" + sNewExceptionDates;
                pClearedDates = Module1.StringToDateTimeArray(sNewClearedDates);
                pDeletedDates = Module1.StringToDateTimeArray(sNewDeletedDates);	
                Module1.SellazaLogWrite("sNewClearedDates: " + sNewClearedDates);
                Module1.SellazaLogWrite("sNewDeletedDates: " + sNewDeletedDates);
                Module1.SellazaLogWrite("sNewStatusExceptionDates: " + sNewStatusExceptionDates);
                Module1.SellazaLogWrite("sNewExceptionDates: " + sNewExceptionDates);
                
                // Cleared and deleted dates are replaced by the sets rebuilt from the input, so
                // existing dates missing from the input are not passed on. Alarm-cleared dates and
                // status exceptions are passed back as they were, and status tokens are only
                // logged.
                m_pActFW.Activities.SetActivityExceptions(m_pActivity,
                                                           pClearedDates,
                                                           m_pActivity.AlarmClearedDates,
                                                           pDeletedDates,
                                                           m_pActivity.StatusExceptions);
            }
        }

        protected string GetAlarmClearedDates()
        {
            int i;
            string sAlarmClearedDates = "";
            
            // Joins the alarm-cleared dates with tabs, in the same format as the other date
            // helpers.
            for(i = 0; i < m_pActivity.AlarmClearedDates.Length; i++)
            {
                if(i == 0)
                {
                    sAlarmClearedDates = Module1.DateTimeToSellazaString(m_pActivity.AlarmClearedDates[0]);
                }
                else
                {
                    sAlarmClearedDates = sAlarmClearedDates + "\t"  + Module1.DateTimeToSellazaString(m_pActivity.AlarmClearedDates[i]);
                }
            }
            return sAlarmClearedDates;
        }
        
        protected string GetLinkedContactIds(int iCount)
        {
            int iTokenCount;
            int i;
            // Starts from the full tab-separated id list and keeps at most the first iCount ids.
            string sLinkedContactIds = GetLinkedContactIds();
            string sResult = "";
            string[] tokens;
            char[] pSeparator;
            
            if(sLinkedContactIds != null)
            {
                pSeparator = new Char[1];
                pSeparator[0] = '\t';
                tokens = sLinkedContactIds.Split(pSeparator);
                iTokenCount = tokens.Length;
                // For example "a\tb\tc" with iCount 2 gives "a\tb". A zero or negative iCount
                // leaves iTokenCount at or below 0, the loop does not run, and the full list is
                // returned unchanged.
                if(iTokenCount > iCount)
                {
                    iTokenCount = iCount;
                }
                for(i = 0; i < iTokenCount; i++)
                {
                    if(i > 0)
                    {
                        sResult = sResult +  "\t";
                    }
                    sResult = sResult + tokens[i];
                }
                if(iTokenCount > 0)
                {
                    sLinkedContactIds = sResult;
                }
            }
            // A null list from GetLinkedContactIds is returned as null.
            return sLinkedContactIds;
        }

        protected void UpdateDayAndDayType()
        {
            Act.Framework.Activities.ActivityRecurDay day = null;
            Act.Framework.Activities.ActivityRecurDayType type;
            
            // Both values must differ from -1; otherwise neither DayType nor Day is touched.
            if(m_iRecurDayType != -1 && m_iRecurDay != -1)
            {
                Module1.SellazaLogWrite("UpdateDayAndDayType() - dayType = " + m_iRecurDayType + ", day = " + m_iRecurDay);
                // The stored integer is cast to the framework enum, and DayType is assigned before
                // the day object is built, even for an unrecognised type.
                type = (Act.Framework.Activities.ActivityRecurDayType)m_iRecurDayType;
                if (m_bAddingRecord)
                {
                    m_pActivityTemplate.RecurSpec.DayType = type;
                }
                else
                {
                    m_pActivity.RecurSpec.DayType = type;
                }
                // Each day type builds the day through a different constructor: a typed weekday
                // cast, a month-day index with false as the second argument, or a plain day
                // number.
                switch(type)
                {
                    case Act.Framework.Activities.ActivityRecurDayType.WeekdayName:
                    {
                        day = new Act.Framework.Activities.ActivityRecurDay((Act.Framework.Activities.ActivityRecurTypedDay)m_iRecurDay);
                        break;
                    }
                    case Act.Framework.Activities.ActivityRecurDayType.MonthDayIndex:
                    {
                        day =  new Act.Framework.Activities.ActivityRecurDay(m_iRecurDay, false);
                        break;
                    }
                    case Act.Framework.Activities.ActivityRecurDayType.Day:
                    {
                        day = new Act.Framework.Activities.ActivityRecurDay(m_iRecurDay);
                        break;
                    }
                    default:
                    {
                        // For any other type DayType has already been written, but Day keeps its
                        // previous value because day stays null.
                        Module1.SellazaLogWrite("WARNING!!! Unknown (or 'None') ActivityRecurDayType: " + m_iRecurDayType);
                        break;
                    }
                }
                // Day is written to the template or the activity, matching where DayType went
                // above.
                if(day != null)
                {
                    if (m_bAddingRecord)
                    {
                        m_pActivityTemplate.RecurSpec.Day = day;
                    }
                    else
                    {
                        m_pActivity.RecurSpec.Day = day;
                    }
                }
            }
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        protected bool FindRecordByTemplate(Act.Framework.Activities.ActivityTemplate pTemplate)
        {
            Act.Framework.Activities.Activity pActivity;
            int iCount;
            int i;
            bool bFlag = false;
            bool bNeedsResort;
            DateTime dtCreateDate;
            DateTime dtLatestCreateDate;
            Guid pActivityId;
            string sField;
            
            Module1.SellazaLogWrite("FindRecordByTemplate()");
            dtLatestCreateDate = new DateTime(1900, 1, 1, 0, 0 ,0);
            bNeedsResort = false;
            
            // List must be sorted by Create Date...

            iCount = GetCount();
            // The caller's sort field and direction are saved so they can be restored after the
            // search.
            sField = this.m_sSortField;
            bool bAscending = this.m_bSortAscending;
            pActivityId = Guid.Empty;
            // The list is re-sorted by CREATEDATE descending unless it is already sorted
            // descending by EDITDATE or CREATEDATE, so the newest records come first.
            if ((!m_sSortField.Equals("EDITDATE") && !m_sSortField.Equals("CREATEDATE")) || m_bSortAscending == true)
            {
                Module1.SellazaLogWrite("Resorting since old SortField was " + m_sSortField);
                this.Sort(this.m_sSortTypes, "CREATEDATE", false);
                bNeedsResort = true;
            }

            // iCount was read before the re-sort and is used as the bound over m_pActivities.
            for (i = 0; i < iCount; i++)
            {
                pActivity = m_pActivities[i] as Act.Framework.Activities.Activity;
                // A record matches when its start time, end time and regarding text all equal the
                // template's.
                if (pActivity.StartTime == pTemplate.StartTime)
                {
                    if (pActivity.EndTime == pTemplate.EndTime)
                    {
                        if (pActivity.Regarding.Equals(pTemplate.Regarding))
                        {
                            Module1.SellazaLogWrite("Time/regarding values match");
                            dtCreateDate = pActivity.CreateDate;
                            Module1.SellazaLogWrite("pActivity->CreateDate = " + dtCreateDate);

                            // On the first match dtLatestCreateDate still has year 1900, so the
                            // condition holds and the loop breaks; the result is the first match
                            // in the current order. For example, with matches created at 10:00 and
                            // 10:05 and a descending sort, the 10:05 record is chosen.
                            if (pActivity.CreateDate > dtLatestCreateDate || dtLatestCreateDate.Year == 1900)
                            {
                                Module1.SellazaLogWrite("Using this record as newest");
                                dtLatestCreateDate = pActivity.CreateDate;
                                pActivityId = pActivity.ActivityId;
                                bFlag = true;
                                break;
                            }
                        }
                    }
                }
            }

            // The caller's sort is restored before MoveToRecord, so positioning by id happens in
            // the caller's order.
            if (bNeedsResort == true)
            {
                this.Sort(this.m_sSortTypes, sField, bAscending);
            }
            
            if (bFlag == false)
            {
                Module1.SellazaLogWrite("FindRecordByTemplate() failed to find id");
            }
            else
            {
                // Moves the table to the found record by its id string; nothing moves when no
                // record matched.
                MoveToRecord(pActivityId.ToString());
                Module1.SellazaLogWrite("FindRecordByTemplate() found id (" + pActivityId.ToString() + ")");
            }
            
            return bFlag;
        }
        
        protected Act.Framework.Histories.HistoryType GetHistoryType(int eHistoryType)
        {
            Act.Framework.Histories.HistoryType[] pTypes;
            Act.Framework.Histories.HistoryType pReturnType;
            int iCount;
            int i;
            
            Module1.SellazaLogWrite("GetHistoryType(" + eHistoryType + ")");
            pReturnType = null;
            // Searches the framework's history types in order and returns the first one whose
            // HistoryTypeId equals the argument; the result is null when the list is null or
            // nothing matches.
            pTypes = m_pActFW.Histories.GetHistoryTypes();
            if (pTypes != null)
            {
                iCount = pTypes.Length;
                for (i = 0; i < iCount; i++)
                {
                    if (pTypes[i].HistoryTypeId == eHistoryType)
                    {
                        pReturnType = pTypes[i];
                        break;
                    }
                }
            }
            if (pReturnType != null)
            {
                Module1.SellazaLogWrite("Returning " + pReturnType.ActivityTypeName);
            }
            else
            {
                Module1.SellazaLogWrite("Returning NULL");
            }
            return pReturnType;
        }
        
        protected string GetGroupNames()
        {
            Module1.SellazaLogWrite("GetGroupNames()");
            string sNames = "";
            int i;
            // Fetches the groups linked to the current activity and joins their names with ";" and
            // no trailing separator; with no groups the result is "".
            ListManager m_pGroups = new ListManager(m_pActFW, 'G');
            m_pGroups.RetrieveListByActivity(m_pActivity);
            int iCount = m_pGroups.Count; 
            for (i = 0; i < iCount; i++)
            {
                Act.Framework.Groups.Group pGroup =  (Act.Framework.Groups.Group)m_pGroups[i];
                if (!sNames.Equals(""))
                {
                    sNames = sNames + ";";
                }
                sNames = sNames +  pGroup.Name;
            }
            return sNames;
        }
        
        protected System.Collections.ArrayList ConvertGroupNamesToIDList(System.Collections.ArrayList pGroups)
        {
            int i;
            int j;
            // The full group list is fetched once per call and scanned again for each requested
            // name.
            ListManager m_pAllGroupsList = new ListManager(m_pActFW, 'G');
            m_pAllGroupsList.RetrieveList();
            Act.Framework.Groups.Group pGroup;
            int iCount;
            string sGroupName;
            System.Collections.ArrayList pGroupIDList = new ArrayList();
            
            for (j = 0; j < pGroups.Count; j++)
            {
                sGroupName = (string)pGroups[j];
                // Empty names are skipped; each element is cast to string, so the list must hold
                // strings.
                if (!sGroupName.Equals(""))
                {
                    iCount = m_pAllGroupsList.Count; 
                    for (i = 0; i < iCount; i++)
                    {
                        pGroup =  (Act.Framework.Groups.Group)m_pAllGroupsList[i];
                        // Names are compared case-insensitively through ToUpper. Every group with
                        // an equal name adds its id, so one name can give several ids and a
                        // repeated name adds its ids again.
                        if (sGroupName.ToUpper().Equals(pGroup.Name.ToUpper()))
                        {
                            pGroupIDList.Add(pGroup.ID.ToString());
                        }
                    }
                }
            }
            return pGroupIDList;
        }
        
        /// <summary>
        /// Does the same work as the ArrayList overload, but for a string array: empty names are
        /// skipped, names are compared case-insensitively, and every matching group's id is added
        /// as a string.
        /// </summary>
        protected System.Collections.ArrayList ConvertGroupNamesToIDList(string[] sGroups)
        {
            int i;
            int j;
            ListManager m_pAllGroupsList = new ListManager(m_pActFW, 'G');
            m_pAllGroupsList.RetrieveList();
            Act.Framework.Groups.Group pGroup;
            int iCount;
            System.Collections.ArrayList pGroupIDList = new ArrayList();
            
            for (i = 0; i < sGroups.Length; i++)
            {
                if (!sGroups[i].Equals(""))
                {
                    iCount = m_pAllGroupsList.Count; 
                    for (j = 0; j < iCount; j++)
                    {
                        pGroup =  (Act.Framework.Groups.Group)m_pAllGroupsList[j];
                        if (sGroups[i].ToUpper().Equals(pGroup.Name.ToUpper()))
                        {
                            pGroupIDList.Add(pGroup.ID.ToString());
                        }
                    }
                }
            }
            return pGroupIDList;
        }
    }
}
