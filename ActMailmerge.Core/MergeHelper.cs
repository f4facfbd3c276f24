using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using ActMailmerge.Core.Configuration;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace ActMailmerge.Core
{
    /// <summary>
    /// Merges contacts into Word templates (Open XML documents). A template's MERGEFIELD fields take the contact's
    /// field values (a field is named by its column, TABLE.COLUMN, Kind.COLUMN or display name) and its DATE fields the
    /// merge date. Each merged document is written to the temp folder; the Merge2Word calls join several into one.
    /// </summary>
    public class MergeHelper
    {
        /// <summary>The extension of templates in the newer format, which the template converter writes.</summary>
        public const string TemplateExtension = ".a4tpl";

        private readonly ActFramework framework;
        private readonly string tempFolder;
        private MemoryStream merge2Word;

        public MergeHelper(ActFramework framework, string tempFolder)
        {
            this.framework = framework;
            this.tempFolder = tempFolder;
        }

        public string GetSupplementalFolder(SupplementalType type)
        {
            return framework.SupplementalFileManager.Workgroup.GetTypePath(type, true);
        }

        /// <summary>The shared (database-wide) folder of a supplemental folder; the host keeps no personal copies.</summary>
        public string GetMainSupplementalFolder(string folder)
        {
            return Path.GetFullPath(folder);
        }

        /// <summary>A template's path relative to the templates folder, when it is given with that folder in front.</summary>
        public string RemoveTemplateFilesFolderFromPath(string path)
        {
            string folder = GetMainSupplementalFolder(GetSupplementalFolder(SupplementalType.Letter)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string file = (path ?? "").Replace('\\', Path.DirectorySeparatorChar);
            return file.StartsWith(folder, StringComparison.OrdinalIgnoreCase) ? file.Substring(folder.Length) : file.TrimStart(Path.DirectorySeparatorChar);
        }

        /// <summary>Merges the contact into the template; returns the merged document's path.</summary>
        public string PerformMergeToWord(string templatePath, Guid contactId)
        {
            return Merge(templatePath, GetContact(contactId), DateTime.Now);
        }

        /// <summary>Merges the contact into one of the predefined templates (Letter, Memo, Fax Cover Page) of the templates folder.</summary>
        public string PerformGenericMergeToWord(string templateName, Guid contactId, List<PredefinedFormSetting> settings, DateTime date)
        {
            string template = Path.Combine(GetSupplementalFolder(SupplementalType.Template), templateName + TemplateExtension);
            return Merge(template, GetContact(contactId), date);
        }

        public void InitializeForMerge2Document()
        {
            merge2Word = null;
        }

        /// <summary>Appends a merged document to the joined one; each after the first (index 0) starts on a new page.</summary>
        public void AppendDocumentForMerge2Word(string file, int index)
        {
            if (index == 0 || merge2Word == null)
            {
                merge2Word = new MemoryStream();
                byte[] bytes = File.ReadAllBytes(file);
                merge2Word.Write(bytes, 0, bytes.Length);
                return;
            }
            using (var target = WordprocessingDocument.Open(merge2Word, true))
            using (var source = WordprocessingDocument.Open(file, false))
            {
                Body body = target.MainDocumentPart.Document.Body;
                SectionProperties section = body.Elements<SectionProperties>().LastOrDefault();
                var added = new List<OpenXmlElement> { new Paragraph(new Run(new Break { Type = BreakValues.Page })) };
                added.AddRange(source.MainDocumentPart.Document.Body.ChildElements.Where(e => !(e is SectionProperties)).Select(e => e.CloneNode(true)));
                foreach (OpenXmlElement element in added)
                {
                    if (section != null) body.InsertBefore(element, section);
                    else body.AppendChild(element);
                }
            }
        }

        public void SaveDocumentForMerge2Word(string file)
        {
            if (merge2Word == null) throw new InvalidOperationException("No document was merged.");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, merge2Word.ToArray());
        }

        /// <summary>Writes the merged document as a web archive (.mht, its HTML) beside it, the body of an e-mail.</summary>
        public void ConvertToMht(string file)
        {
            var html = new StringBuilder("<html><body>");
            using (var document = WordprocessingDocument.Open(file, false))
                foreach (Paragraph paragraph in document.MainDocumentPart.Document.Body.Descendants<Paragraph>())
                {
                    html.Append("<p>");
                    foreach (OpenXmlElement element in paragraph.Descendants().Where(e => e is Text || e is Break || e is TabChar))
                    {
                        if (!(element is Text)) { html.Append(element is Break ? "<br/>" : " "); continue; }
                        RunProperties format = element.Ancestors<Run>().FirstOrDefault()?.RunProperties;
                        string text = WebUtility.HtmlEncode(element.InnerText);
                        if (format?.Bold != null) text = "<b>" + text + "</b>";
                        if (format?.Italic != null) text = "<i>" + text + "</i>";
                        if (format?.Underline != null) text = "<u>" + text + "</u>";
                        html.Append(text);
                    }
                    html.Append("</p>");
                }
            html.Append("</body></html>");
            File.WriteAllText(Path.ChangeExtension(file, ".mht"), "MIME-Version: 1.0\r\nContent-Type: text/html; charset=\"utf-8\"\r\n" +
                "Content-Transfer-Encoding: base64\r\nContent-Location: " + Path.GetFileNameWithoutExtension(file) + ".htm\r\n\r\n" +
                Convert.ToBase64String(Encoding.UTF8.GetBytes(html.ToString()), Base64FormattingOptions.InsertLineBreaks) + "\r\n");
        }

        /// <summary>Records the merged letter as a history of the contact, with the document attached.</summary>
        public void RecordLetterToHistory(string templateName, string file, Contact contact, HistoryType type)
        {
            Attachment attachment = framework.SupplementalFileManager.CreateAttachment(AttachmentMate.History, file, templateName + ".docx", false);
            framework.Histories.CreateHistory(contact, Guid.Empty, type, false, DateTime.Now, DateTime.Now, templateName, "", attachment).Update();
        }

        /// <summary>
        /// Converts a legacy template (.adt: text whose merge fields stand in braces, {Field}) into the newer format beside
        /// it (a Word document with MERGEFIELD fields, one paragraph a line); an earlier conversion stays unless overwrite.
        /// </summary>
        public void ConvertAdtTemplate(string file, bool overwrite)
        {
            string target = Path.ChangeExtension(file, TemplateExtension);
            if (File.Exists(target) && !overwrite) return;
            var body = new Body();
            foreach (string line in File.ReadAllText(file).Replace("\r\n", "\n").Split('\n'))
            {
                var paragraph = new Paragraph();
                string[] parts = Regex.Split(line, @"\{([^{}]+)\}");
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i % 2 == 0) { if (parts[i].Length > 0) paragraph.AppendChild(TextRun(parts[i], null)); }
                    else paragraph.AppendChild(new SimpleField(TextRun("«" + parts[i] + "»", null)) { Instruction = " MERGEFIELD \"" + parts[i] + "\" " });
                }
                body.AppendChild(paragraph);
            }
            using (var document = WordprocessingDocument.Create(target, WordprocessingDocumentType.Document))
                document.AddMainDocumentPart().Document = new Document(body);
        }

        private Contact GetContact(Guid id)
        {
            ContactList contacts = framework.Contacts.GetContactsByID(null, new[] { id });
            if (contacts.Count == 0) throw new ArgumentException("Contact " + id + " is not in the database.");
            return contacts[0];
        }

        private string Merge(string template, Contact contact, DateTime date)
        {
            Directory.CreateDirectory(tempFolder);
            string file = Path.Combine(tempFolder, Guid.NewGuid().ToString("N") + ".docx");
            File.Copy(template, file);
            using (var document = WordprocessingDocument.Open(file, true))
            {
                document.ChangeDocumentType(WordprocessingDocumentType.Document);
                MainDocumentPart main = document.MainDocumentPart;
                foreach (OpenXmlPart part in new OpenXmlPart[] { main }.Concat(main.HeaderParts).Concat(main.FooterParts))
                    FillFields(part.RootElement, contact, date);
            }
            return file;
        }

        // Replaces each MERGEFIELD and DATE field, simple or complex (begin, code, separate, result, end in one paragraph),
        // with a run of its value in the field's first run format.
        private void FillFields(OpenXmlElement root, Contact contact, DateTime date)
        {
            foreach (SimpleField field in root.Descendants<SimpleField>().ToList())
            {
                string value = FieldValue(field.Instruction?.Value, contact, date);
                if (value != null) field.Parent.ReplaceChild(TextRun(value, field.Descendants<RunProperties>().FirstOrDefault()), field);
            }
            foreach (FieldChar begin in root.Descendants<FieldChar>().Where(f => f.FieldCharType?.Value == FieldCharValues.Begin).ToList())
            {
                var first = begin.Parent as Run;
                if (first?.Parent == null) continue;
                var runs = new List<Run>();
                for (OpenXmlElement element = first; element != null; element = element.NextSibling())
                {
                    if (!(element is Run run)) continue;
                    runs.Add(run);
                    if (run.Descendants<FieldChar>().Any(f => f.FieldCharType?.Value == FieldCharValues.End)) break;
                }
                string value = FieldValue(string.Concat(runs.SelectMany(r => r.Elements<FieldCode>()).Select(c => c.Text)), contact, date);
                if (value == null) continue;
                first.InsertBeforeSelf(TextRun(value, first.RunProperties));
                foreach (Run run in runs) run.Remove();
            }
        }

        private string FieldValue(string instruction, Contact contact, DateTime date)
        {
            string[] words = (instruction ?? "").Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            if (words[0].Equals("DATE", StringComparison.OrdinalIgnoreCase)) return date.ToShortDateString();
            if (!words[0].Equals("MERGEFIELD", StringComparison.OrdinalIgnoreCase) || words.Length < 2) return null;
            string name = words[1].Split(new[] { " \\" }, StringSplitOptions.None)[0].Trim().Trim('"');
            var descriptor = framework.Contacts.GetContactFieldDescriptor(name);
            return descriptor == null ? "" : Convert.ToString(descriptor.GetValue(contact));
        }

        private static Run TextRun(string text, RunProperties format)
        {
            var run = new Run();
            if (format != null) run.AppendChild(format.CloneNode(true));
            run.AppendChild(new Text(text) { Space = SpaceProcessingModeValues.Preserve });
            return run;
        }
    }
}
