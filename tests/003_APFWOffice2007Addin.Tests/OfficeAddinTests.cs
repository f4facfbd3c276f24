using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailMerger;
using Tests;
using Xunit;

// The mail-merge application serves one id for the whole class: the add-in keeps the first port it finds for the process.
public sealed class MailMergerFixture : IDisposable
{
    public readonly string Id = new Random().Next(1000000).ToString();
    public readonly MailMergerService Service = new MailMergerService { Folder = Path.Combine(Path.GetTempPath(), "mm-" + Guid.NewGuid().ToString("N")) };

    public MailMergerFixture()
    {
        Directory.CreateDirectory(Service.Folder);
        Service.Serve(Id);
    }

    public void Dispose() => Service.Dispose();
}

public class OfficeAddinTests : IClassFixture<MailMergerFixture>
{
    static readonly string AddIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "APFWOffice2007Addin.dll");
    readonly MailMergerService merger;
    readonly string id;

    public OfficeAddinTests(MailMergerFixture fixture)
    {
        merger = fixture.Service;
        id = "APFWProcessId=" + fixture.Id;
        merger.Calls.Clear();
    }

    static string Word(params string[] args)
    {
        var all = new string[args.Length + 5];
        all[0] = AddIn;
        args.CopyTo(all, 1);
        new[] { "--app", "word", "--answer", "ok" }.CopyTo(all, args.Length + 1);
        return Run.Main("OutlookHost", all);
    }

    [Fact]
    public void PrintingAQuoteAndAnsweringYesSendsItsHistory()
    {
        merger.QuoteRegarding = "Quote 17";
        string output = Word("FilePrint", "--property", id, "--variable", "ACT:DocumentId=doc-17");
        Assert.Contains("dialog 'Create History': ok", output);
        Assert.Contains("cancelDefault = True", output);
        Assert.Contains("CreateContactHistory document 'doc-17', regarding 'Quote 17', Quote, attachment none", merger.Calls);
    }

    [Fact]
    public void TheCreateHistoryDialogShowsItsControlsLaidOutAndItsOkCreatesTheHistory()
    {
        merger.QuoteRegarding = "";
        var faults = new List<string>();
        var user = new Timer { Interval = 50 };
        user.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Modal && f.Visible);
            if (dialog == null) return;
            user.Stop();
            LaidOut(dialog, faults);
            dialog.AcceptButton.PerformClick();
        };
        user.Start();
        Run.Main("OutlookHost", AddIn, "FilePrint", "--app", "word", "--property", id, "--variable", "ACT:DocumentId=doc-17");
        user.Dispose();
        Assert.Empty(faults);
        Assert.Contains("CreateContactHistory document 'doc-17', regarding '', LetterSent, attachment none", merger.Calls);
    }

    // Every control visible, inside its parent and clear of its siblings.
    static void LaidOut(Control parent, List<string> faults)
    {
        var children = parent.Controls.Cast<Control>().ToList();
        foreach (Control c in children)
        {
            if (!c.Visible || !parent.ClientRectangle.Contains(c.Bounds)) faults.Add(c.Name);
            faults.AddRange(children.Where(o => o != c && o.Bounds.IntersectsWith(c.Bounds)).Select(o => c.Name + " over " + o.Name));
            LaidOut(c, faults);
        }
    }

    [Fact]
    public void ADocumentTheMailMergerDidNotOpenPrintsAsUsual()
    {
        string output = Word("FilePrint", "FilePrintQuick");
        Assert.DoesNotContain("cancelDefault = True", output);
        Assert.Empty(merger.Calls);
    }

    [Fact]
    public void SavingSendsTheDocumentBack()
    {
        string letter = Path.Combine(merger.Folder, "Letter.doc");
        File.WriteAllText(letter, "Dear Ann");
        Word("AttachmentSave", "--doc", letter, "--property", id);
        Assert.Contains("IsAttachment: False", merger.Calls);
        Assert.Equal("Dear Ann", File.ReadAllText(Path.Combine(merger.Folder, "Letter")));
    }
}
