/*
 * Holds one pending retrieval job, an activity type id with a start and end date, queued and
 * consumed by the list splitter; Dispose does nothing.
 */
using System;

internal class SellazaListItem : IDisposable
{
    public int m_iActivityTypeId;
    public DateTime m_dtStart;
    public DateTime m_dtEnd;

    public SellazaListItem(int iActivityTypeId, DateTime dtStart, DateTime dtEnd)
    {
        m_iActivityTypeId = iActivityTypeId;
        m_dtStart = dtStart;
        m_dtEnd = dtEnd;
    }


    //Dispose stuff
    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
