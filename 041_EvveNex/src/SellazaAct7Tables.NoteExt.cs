/*
 * Serves both notes and memos with one class: the framework creates two instances and sets
 * m_bIsMemo on the second. Each SetField overload looks up its descriptor in m_pActFW.Notes and
 * writes into m_pCurrentNote. Open and EditRecord do no work and return true.
 */
using System;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Notes;

using LanroZo;

namespace EvveNex
{
	internal partial class SellazaAct7NoteTable : SellazaAct7Table
	{
        public bool         m_bIsMemo;
        /// <summary>
        /// Both constructors set this to true, and no code here changes it.
        /// </summary>
        protected bool      m_bSeparateMemos;
		protected ListManager		m_pNotes;
        protected Note      m_pCurrentNote;

        public SellazaAct7NoteTable(ActFramework pActFW) : base(pActFW)
        {
            m_pNotes = null;
            m_pCurrentNote = null;

            // Assume separate memos
            m_bSeparateMemos = true;

            m_pNotes = new ListManager(pActFW, 'N');
            // Starts as a plain note table; the framework turns this on for its memo instance
            // after construction.
            m_bIsMemo = false;
        }

        public SellazaAct7NoteTable()
        {
            m_pNotes = null;
            m_pCurrentNote = null;

            // Assume separate memos
            m_bSeparateMemos = true;
        }


        // Constructive
        public override bool Open()
        {
            return true;
        }

        // Utility Functions
        public override int GetPos()
        {
            return (m_iDBPos);
        }

        public override bool SetField(String sFieldName, ref Double bValue)
        {
            // Because this uses the base Double helper, Act number fields receive a Decimal while
            // other field types receive the raw double.
            return (InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, ref bValue));
        }

        public override bool SetField(String sFieldName, ref bool bValue)
        {
            return (InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, ref bValue));
        }

        public override bool SetField(String sFieldName, ref int iValue)
        {
            return (InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, ref iValue));
        }

        public override bool EditRecord()
        {
            return true;
        }

    } // end SellazaAct7NoteTable
}
