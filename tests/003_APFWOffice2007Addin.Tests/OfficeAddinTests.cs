using System;
using System.IO;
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
