/*
 * Loads activity lists in chunks. The constructor turns a comma-separated type spec and optional
 * date bounds into a FIFO queue of (type, start, end) jobs. Each GetNextList call pops jobs and
 * asks the list manager to retrieve that type's activities in that range. A retrieval that throws
 * is either split at a midnight into two halves re-queued at the back, when the range exceeds 30
 * days, or dropped with a warning. GetNextList returns true as soon as one retrieval succeeds and
 * leaves the results in the shared list manager, so callers read it and call again until false.
 */
using System;
using System.Collections;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Activities;//to get to sortCriteria
using Act.Shared.Config;
using System.Windows.Forms;

internal class SellazaActivityListSplit : IDisposable
{
    /// <summary>
    /// Base filters copied to the front of every filter array passed to RetrieveList.
    /// </summary>
    protected IFilterCriteria[] m_pFilter = null;
    /// <summary>
    /// Comma-separated type spec: "ALL", numeric type ids, "O" and "E"; CreateBaseListItems trims
    /// its outer commas.
    /// </summary>
    protected string m_sTypes = null;
    protected ActivitySortCriteria m_pSort = null;
    protected LanroZo.ListManager m_pList = null;
    /// <summary>
    /// FIFO queue of pending SellazaListItem jobs: AddListItem appends at the end and GetListItem
    /// takes from index 0.
    /// </summary>
    protected ArrayList m_aList = null;
    protected ActFramework m_pActFW = null;
    /// <summary>
    /// Optional bounds, used only when their year is after 1900 and they narrow the default range.
    /// </summary>
    protected DateTime m_dtStart;
    protected DateTime m_dtEnd;

    public SellazaActivityListSplit(IFilterCriteria[] pFilter, ActivitySortCriteria pSort,
                                string sTypes, LanroZo.ListManager pList, ActFramework pActFW,
                                DateTime dtStart, DateTime dtEnd) 
    {
        this.m_pFilter = pFilter;
        this.m_sTypes = sTypes;
        this.m_pSort = pSort;
        this.m_pList = pList;
        this.m_aList = new ArrayList();
        this.m_pActFW = pActFW;
        this.m_dtStart = dtStart;
        this.m_dtEnd = dtEnd;

        // Runs last because it reads m_sTypes, m_pActFW, the dates and m_aList set above.
        CreateBaseListItems();
    }

    /// <summary>
    /// Pops jobs until one retrieval succeeds (true, results in m_pList) or the queue empties
    /// (false). Failed jobs may push split jobs to the back, so one call can consume more jobs than
    /// were queued at its start.
    /// </summary>
    public bool GetNextList()
    {
        SellazaListItem pItem = null;
        bool bResult = false;

        pItem = GetListItem(true);

        while (pItem != null)
        {
            String sLog = "SellazaActivityListSplit::GetNextList() - Type = " + pItem.m_iActivityTypeId +
                          ", Min = " + pItem.m_dtStart + ", Max = " + pItem.m_dtEnd;
            Module1.SellazaLogWrite(sLog);

            ActivityType[] pActivities = m_pActFW.Activities.GetActivityTypes();
            int iNumActivities = pActivities.Length;
            int iPrimarySize = m_pFilter.Length;
            int iPrimaryPos = 0;
            // Sized for the base filters plus one NotEqualTo filter per type except the job's own.
            // For example, 3 base filters and 10 types give 12 slots. If the job's type is not
            // among the framework types, the array grows by one below.
            int iPos = iNumActivities + iPrimarySize - 1;
            IFilterCriteria[] pFilters = new IFilterCriteria[iPos];

            int i = 0;

            Module1.SellazaLogWrite("Setting pFilter");

            if (i < iPrimarySize)
            {
                do
                {
                    pFilters[i] = m_pFilter[i];
                    i = i + 1;
                }
                while (i < iPrimarySize);
            }

            ActivityFieldDescriptor pFDesc = new ActivityFieldDescriptor(ActivityField.ActivityTypeId);
            Module1.SellazaLogWrite("Setting Filter Types");

            int j = 0;

            if (j < iNumActivities)
            {
                // During growth iPrimaryPos equals the old array length, so the copy loop moves
                // every filled slot.
                iPrimaryPos = iPos - 1;

                do
                {
                    // Excluding every other type id leaves only the job's own type in the result.
                    if (pActivities[j].ActivityTypeId != pItem.m_iActivityTypeId)
                    {
                        if (i >= iPos)
                        {
                            Module1.SellazaLogWrite("Filter not large enough, reallocating");
                            iPos = iPos + 1;
                            iPrimaryPos = iPrimaryPos + 1;
                            IFilterCriteria[] pNew = new IFilterCriteria[iPos];

                            int k = 0;

                            if (k < iPrimaryPos)
                            {
                                do
                                {
                                    pNew[k] = pFilters[k];
                                    k = k + 1;
                                }
                                while (k < iPrimaryPos);
                            }

                            pFilters = pNew;
                        }
                    
                        ActivityComparisonFilterCriteria pActivityComparisonFilterCriteria =
                            new ActivityComparisonFilterCriteria(pFDesc, 
                                                   ComparisonFilterCriteria.Operation.NotEqualTo, 
                                                   pActivities[j].ActivityTypeId);

                        pFilters[i] = pActivityComparisonFilterCriteria;
                        i = i + 1;
                    }
                    j = j + 1;
                }
                while (j < iNumActivities);
            }

            try
            {
                // Any exception here sends the job to the split-or-drop path instead of the
                // success path.
                m_pList.RetrieveList(m_pSort, pFilters, null, pItem.m_dtStart, pItem.m_dtEnd);
            }
            catch (Exception)
            {
                Module1.SellazaLogWrite("List retrieval failed, splitting");
                TimeSpan dtDelta = pItem.m_dtEnd.Subtract(pItem.m_dtStart);

                DateTime dtMid;
                DateTime dtMin;
                DateTime dtMax;
           
                // Example: a job from Jan 1 00:00 to Mar 2 00:00 spans 60 days. Half is 30 days,
                // giving Jan 31, already midnight, so [Jan 1, Jan 31] and [Jan 31, Mar 2] are
                // queued at the back. Ranges of 30 days or less are dropped.
                if (dtDelta.TotalDays > 30)
                {
                    dtDelta = TimeSpan.FromSeconds(dtDelta.TotalSeconds * 0.5);
                    dtMin = pItem.m_dtStart;
                    dtMax = pItem.m_dtStart + dtDelta;
                    // Truncating to midnight keeps split boundaries on whole days. Both halves
                    // share dtMid as a boundary.
                    dtMid = new DateTime(dtMax.Year, dtMax.Month, dtMax.Day, 0, 0, 0);
                    dtMax = dtMid;
                    DateTime dtEnd = pItem.m_dtEnd;
                    AddListItem(pItem.m_iActivityTypeId, dtMin, dtMid);
                    AddListItem(pItem.m_iActivityTypeId, dtMid, dtEnd);
                }
                else
                {
                    sLog = "WARNING!! GetNextList() - Bad date, ignoring records on date: " + pItem.m_dtStart + " (type = " + pItem.m_iActivityTypeId + ")";
                    Module1.SellazaLogWrite(sLog);
                }

                if (pItem != null)
                {
                    pItem.Dispose();
                }

                // continue skips the success path, so the next job is tried within the same call.
                pItem = GetListItem(true);
                continue;
            }

            int iCount = m_pList.Count;
            Module1.SellazaLogWrite("Successfully retrieved list (Count = " + iCount + ")");

            if (pItem != null)
            {
                pItem.Dispose();
            }

            // Clearing pItem ends the loop after one success, so each call yields at most one
            // retrieved list.
            pItem = null;

            bResult = true;
        }

        return bResult;
    }


    /// <summary>
    /// Builds the initial queue. Any exception, including int.Parse on a non-numeric or empty
    /// token, is logged and stops the scan, but jobs already added stay queued.
    /// </summary>
    protected void CreateBaseListItems()
    {
        Module1.SellazaLogWrite("CreateBaseListItems()");

        try
        {
            if (m_sTypes != null)
            {
                int i = 0;
                DateTime dtMax;
                DateTime dtMin;
                ActivityType[] aTypes;
                String sType;
                String[] arrayTypes;
                char[] ch = { ',' };

                // Trimming outer commas avoids empty first and last tokens. An inner ",," still
                // yields an empty token.
                m_sTypes = m_sTypes.Trim(ch);
                arrayTypes = m_sTypes.Split(ch);

                int iNumArray = arrayTypes.Length;
                Module1.SellazaLogWrite("arrayTypes->Length = " + iNumArray + ", m_sTypes = " + m_sTypes);

                aTypes = m_pActFW.Activities.GetActivityTypes();
                int iLen = aTypes.Length;
                Module1.SellazaLogWrite("aTypes->Length = " + iLen);

                // Set some default time ranges
                dtMin = m_pActFW.Activities.MIN_SMALL_DATE_TIME;
                dtMax = DateTime.Now;
                dtMax = dtMax.AddYears(2);

                // If we are explicitly passed dates, use 'em.
                if (m_dtStart.Year > 1900 && m_dtStart > dtMin)
                {
                    // A default DateTime (year 1) fails the year test, so an unset bound keeps its
                    // default.
                    dtMin = m_dtStart;
                }
                if (m_dtEnd.Year > 1900 && m_dtEnd < dtMax)
                {
                    dtMax = m_dtEnd;
                }

                int iNumTypes = aTypes.Length;
                int iNumChars = arrayTypes.Length;

                // Exact, case-sensitive match after trimming. "ALL" adds one full-range job per
                // framework type.
                if (m_sTypes.Equals("ALL") == true)
                {
                    for (i = 0; i < iNumTypes; i++)
                    {
                        AddListItem(aTypes[i].ActivityTypeId, dtMin, dtMax);
                    }
                }
                else
                {
                    sType = null;

                    bool bOutlook = false;

                    i = 0;

                    for (i = 0; i < iNumChars; i++)
                    {
                        sType = arrayTypes[i];
                        // "O" only sets a flag that is handled after the loop, and "E" is skipped.
                        // Every other token must parse as an int type id.
                        if (sType.Equals("O") == true)
                        {
                            bOutlook = true;
                        }
                        else if (sType.Equals("E") == false)
                        {
                            int iTypeId = 0;

                            iTypeId = int.Parse(sType);
                        
                            AddListItem(iTypeId, dtMin, dtMax);
                        }
                    }

                    if (bOutlook == true)
                    {
                        for (i = 0; i < iNumTypes; i++)
                        {
                            // Adds every type id above 2. An id also listed explicitly gets a
                            // second job and is retrieved twice.
                            if (aTypes[i].ActivityTypeId > 2)
                            {
                                AddListItem(aTypes[i].ActivityTypeId, dtMin, dtMax);
                            }
                        }
                    }
                }
            }
            else
            {
                Module1.SellazaLogWrite("WARNING!! m_sTypes is NULL!");
            }
        }
        catch (Exception e)
        {
            Module1.SellazaErrorLogWrite("Exception: CreateBaseListItems()", null);
            Module1.SellazaErrorLogWrite(e.ToString(), e);
        }

    }

    protected void AddListItem(int iActivityTypeId, DateTime dtStart, 
                                                    DateTime dtEnd)
    {
        String sLog = "Adding list item: " + iActivityTypeId +
                      ", Min = " + dtStart + ", Max = " + dtEnd;

        Module1.SellazaLogWrite(sLog);
        this.m_aList.Add(new SellazaListItem(iActivityTypeId, dtStart, dtEnd));
    }

    /// <summary>
    /// Returns the oldest job, or null when the queue is empty. With bRemove false it only peeks.
    /// </summary>
    protected SellazaListItem GetListItem(bool bRemove)
    {
        SellazaListItem pItem = null;

        if (m_aList.Count > 0)
        {
            pItem = (SellazaListItem)m_aList[0];

            if (bRemove == true)
            {
                m_aList.RemoveAt(0);
            }
        }
        else
        {
            Module1.SellazaLogWrite("SellazaActivityListSplit::GetListItem() - No more lists");
        }


        return pItem;
    }

    //Dispose stuff
    protected virtual void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Dispose(bool) is empty, so this releases nothing and only suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
