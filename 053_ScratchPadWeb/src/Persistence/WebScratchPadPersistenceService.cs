/*
 * Points the shared persistence base class at a per-user XML file under the roaming
 * application-data folder.
 */
using System;
using ScratchPad.Common;
using ScratchPad.Common.Persistence;

namespace ScratchPadWeb.Persistence
{
    public class WebScratchPadPersistenceService : ScratchPadPersistenceService
    {
        private const string DEFAULT_FILE_NAME="\\ACT!ScratchpadWeb.xml";
        private const string ACT_PATH ="\\ACT\\ACT Data";
        
        
        public WebScratchPadPersistenceService()
        {
        }
        public override string FileFullPath
        {
            get 
            {
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // With that folder at A, the result is A\ACT\ACT Data\ACT!ScratchpadWeb.xml; both
                // constants begin with a backslash, so no separator is added here.
                return appDataFolder + ACT_PATH + DEFAULT_FILE_NAME; 
            }
        }
    }
}
