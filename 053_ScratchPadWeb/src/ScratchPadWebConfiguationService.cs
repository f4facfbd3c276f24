/*
 * Implements IConfigurationService with fixed values for the web build: Database is null, the
 * three option flags read false, setters discard what they are given, and Dispose releases
 * nothing. The application registers it as the configuration service at startup.
 */
using System;
using Act.Outlook.Service.Interfaces;
using Act.Shared;
using Microsoft.Win32;
using Act.Outlook.Service.Web;

namespace ScratchPadWeb
{
    partial class ScratchPadWebConfiguationService : IConfigurationService
    {

        public IDatabaseInfo Database
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Nothing in this class raises this event.
        /// </summary>
        public event EventHandler DefaultDatabaseChanged;

        public bool HistoryNotifyOfUnmatchedContacts
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }

        public bool ExcludeMyRecordOption_AutoAttach
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }

        public bool ExcludeMyRecordOption_QuickAttach
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }


        public void Dispose()
        {

        }
    }
}
