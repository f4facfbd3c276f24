/*
 * Downloads a URL to a local file with WebClient, sending the current user's default credentials,
 * and returns true on success. Any exception, including a malformed URL, gives false and stores
 * its message for GetMsg; a later success does not clear it.
 */
using System;
using System.Net;

namespace Prereq.PrereqCommon
{
    class Downloader
    {
        string errorMsg;

        public Downloader( )
        {
            errorMsg = string.Empty;
        }

        public bool Download( string url, string tempFilePath )
        {
            try
            {
                WebClient myWebClient = new WebClient();

                myWebClient.UseDefaultCredentials = true;

                myWebClient.DownloadFile( new Uri( url ), tempFilePath );

                return true;

            }

            catch ( System.Exception e )
            {
                errorMsg = e.Message;

                return false;

            }

        }

        public string GetMsg()
        {
            return errorMsg;

        }

    }

}
