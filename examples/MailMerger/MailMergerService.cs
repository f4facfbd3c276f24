// The mail-merge application's side of 003's remoting interface, as a plain stand-in: it answers with what its run was
// given, keeps each document sent back in its folder, and records (and prints) every call it is sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using ACTMailMerger.Interfaces;
using Act.Shared.Utilities;

namespace MailMerger
{
    public sealed class MailMergerService : MarshalByRefObject, IAPFWOfficeAddin, IDisposable
    {
        private TcpChannel channel;

        public readonly List<string> Calls = new List<string>();

        // What the run says about the open document: its quote's regarding text, and whether it is an attachment.
        public string QuoteRegarding = "";
        public bool Attachment;

        // Where documents sent back are kept.
        public string Folder = Path.GetTempPath();

        // Serves this object at tcp://localhost:<the port named for the id>/ACTMailMerger.soap; returns that URL.
        public string Serve(string id)
        {
            int port = new TcpPortNumber("ACTMailMergerId=" + id).Number;
            channel = new TcpChannel(new Hashtable { ["name"] = "ACTMailMerger" + id, ["port"] = port }, null, null);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(this, "ACTMailMerger.soap");
            return "tcp://localhost:" + port + "/ACTMailMerger.soap";
        }

        public void Test() => Record("Test");

        public bool IsAttachment()
        {
            Record("IsAttachment: " + Attachment);
            return Attachment;
        }

        public string GetQuoteRegarding()
        {
            Record($"GetQuoteRegarding: '{QuoteRegarding}'");
            return QuoteRegarding;
        }

        public void Save(string localPath, string serverFilename)
        {
            string kept = Path.Combine(Folder, serverFilename);
            File.Copy(localPath, kept, true);
            Record($"Save {localPath} as '{serverFilename}': {kept}, {new FileInfo(kept).Length} bytes");
        }

        public void CreateContactHistory(string documentId, string regarding, bool attachDocument, string attachmentPath, string printStatus)
        {
            string attached = attachDocument ? $"{attachmentPath} ({new FileInfo(attachmentPath).Length} bytes)" : "none";
            Record($"CreateContactHistory document '{documentId}', regarding '{regarding}', {printStatus}, attachment {attached}");
        }

        private void Record(string call)
        {
            lock (Calls) Calls.Add(call);
            Console.WriteLine("ACTMailMerger: " + call);
        }

        // Served until the run ends.
        public override object InitializeLifetimeService() => null;

        public void Dispose()
        {
            RemotingServices.Disconnect(this);
            if (channel != null) ChannelServices.UnregisterChannel(channel);
        }
    }
}
