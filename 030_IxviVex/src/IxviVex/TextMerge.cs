/*
 * Fills a text template by replacing bracketed markers with record field values read through the
 * ActLibrary passed to the constructor. A caller sets FieldSeparator and the bracket characters
 * first, either directly or through UseCurlyBrackets or UseSquareBrackets. MergeFromFile loads a
 * template with ReadTemplate and hands it to MergeText, and the opportunity overload picks linked
 * records before calling the main MergeText. The main MergeText scans character by character and
 * collects each marker's text. It then splits that text into a record prefix and a field name,
 * uses ExtractFormatting to peel off case or format options, and appends either the looked-up
 * value or plain text to the output.
 */
using System;
using System.Text;
using System.IO;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Web.Framework;

namespace IxviVex
{
	public class TextMerge
	{
		/// <summary>
		/// Library handle used for every field lookup and for resolving the current user's and the
		/// record manager's contact records; set once by the constructor.
		/// </summary>
		ActLibrary ac;

		public TextMerge(ActLibrary _ActLibrary)
		{
			ac = _ActLibrary;
		}

		/// <summary>
		/// Divides a marker's text into prefix and field name at its first occurrence; nothing here
		/// assigns it, so it holds '\0' until a caller sets it.
		/// </summary>
		public char FieldSeparator { get; set; }

		/// <summary>
		/// Start of a marker; like CloseBracket it stays '\0' unless set by a caller or one of the
		/// Use methods.
		/// </summary>
		public char OpenBracket { get; set; }

		public char CloseBracket { get; set; }

		public void UseCurlyBrackets()
		{
			OpenBracket = '{';
			CloseBracket = '}';
		}

		public void UseSquareBrackets()
		{
			OpenBracket = '[';
			CloseBracket = ']';
		}

		/// <summary>
		/// Returns the part before '~' as the field name and turns the part after it into either an
		/// upper/lower flag or a format string; without '~' the input is returned unchanged with no
		/// formatting.
		/// </summary>
		private string ExtractFormatting(string fieldNameAndFormatting, out string formatting, out bool toUpper, out bool toLower)
		{
			string fieldName = fieldNameAndFormatting;
			formatting = null;
			toUpper = false;
			toLower = false;

			if (!string.IsNullOrEmpty(fieldNameAndFormatting) && fieldNameAndFormatting.Contains("~"))
			{
				// Only the first two pieces are used, so text after a second '~' is dropped.
				string[] splits = fieldNameAndFormatting.Split(new char[] { '~' });
				fieldName = splits[0];
				string fieldFormatting = splits[1];
				if (fieldFormatting != null)
				{
					// Length decides which words are checked: a single U or L, 'upper'/'lower', or
					// 'uppercase'/'lowercase', in any case; anything else, such as 'UP' (length 2)
					// or 'd', is passed on as a format string.
					switch (fieldFormatting.Length)
					{
						case 1:
							switch (fieldFormatting[0])
							{
								case 'U':	// uppercase
								case 'u':
									toUpper = true;
									break;

								case 'L':	// lowercase
								case 'l':
									toLower = true;
									break;

								default:
									formatting = fieldFormatting;
									break;
							}
							break;
						
						case 5:
							char ch1 = fieldFormatting[0];
							switch (ch1)
							{
								case 'U':
								case 'u':
									if (fieldFormatting.ToLower() == "upper")
									{
										toUpper = true;
									}
									else
									{
										formatting = fieldFormatting;
									}
									break;

								case 'L':
								case 'l':
									if (fieldFormatting.ToLower() == "lower")
									{
										toLower = true;
									}
									else
									{
										formatting = fieldFormatting;
									}
									break;

								default:
									formatting = fieldFormatting;
									break;
							}
							break;
						
						case 9:	// uppercase or lowercase entire string
							char ch2 = fieldFormatting[0];
							switch (ch2)
							{
								case 'L':
								case 'l':
									if (fieldFormatting.ToLower() == "lowercase")
									{
										toLower = true;
									}
									else
									{
										formatting = fieldFormatting;
									}
									break;

								case 'U':
								case 'u':
									if (fieldFormatting.ToLower() == "uppercase")
									{
										toUpper = true;
									}
									else
									{
										formatting = fieldFormatting;
									}
									break;

								default:
									formatting = fieldFormatting;
									break;
							}
							break;

						default:	// unknown length
							formatting = fieldFormatting;
							break;
					}
				}
			}

			return fieldName;
		}

		public string ReadTemplate(string filename)
		{
			string template;

			// A missing file yields an empty template, so MergeFromFile then returns an empty
			// string instead of throwing.
			if (File.Exists(filename))
			{
				template = File.ReadAllText(filename);
			}
			else
			{
				template = string.Empty;
			}

			return template;
		}

		public string MergeFromFile(string filename, Contact contact = null, Company company = null, Group group = null, Opportunity opportunity = null, Activity activity = null, History history = null, Contact myRecord = null)
		{
			string mergeText = ReadTemplate(filename);
			return MergeText(mergeText, contact, company, group, opportunity, activity, history, myRecord);
		}

		public string MergeText(string templateText, Contact contact = null, Company company = null, Group group = null, Opportunity opportunity = null, IActivity activity = null, History history = null, Contact myRecord = null, Contact rmContact = null, TimeZoneInfo myTimezone = null)
		{
			bool inField = false;
			StringBuilder fieldSB = new StringBuilder();
			string fieldValue;
			StringBuilder outputSB = new StringBuilder();

			// Defaults to the current user's contact record, so m/myrecord-key markers resolve
			// without a caller value.
			if (myRecord == null)
			{
				myRecord = ac.Users.GetMyRecord(null);
			}

			// The record manager comes from the first non-null of contact, company, group,
			// opportunity and activity, in that order; history is not consulted, and if all of
			// them are null, manager markers produce nothing.
			if (rmContact == null)
			{
				if (contact != null)
				{
					rmContact = ac.Users.GetMyRecord(ac.Users.getUser(contact.RecordManagerID));
				}
				else if (company != null)
				{
					rmContact = ac.Users.GetMyRecord(ac.Users.getUser(company.RecordManagerID));
				}
				else if (group != null)
				{
					rmContact = ac.Users.GetMyRecord(ac.Users.getUser(group.RecordManagerID));
				}
				else if (opportunity != null)
				{
					rmContact = ac.Users.GetMyRecord(ac.Users.getUser(opportunity.RecordManagerID));
				}
				else if (activity != null)
				{
					rmContact = ac.Users.GetMyRecord(ac.Users.getUser(activity.OrganizeUserId));
				}
			}

			string templateTextString = templateText;

			for (int t = 0; t < templateTextString.Length; t++)
			{
				char c = templateTextString[t];
				// A second open bracket before a close only re-marks the field; the text gathered
				// so far is kept and the bracket itself is dropped.
				if (c == OpenBracket)
				{
					inField = true;
				}
				else
				{
					// A close bracket is consumed even outside a field; with an empty buffer
					// nothing is appended.
					if (c == CloseBracket)
					{
						bool toUpper = false;
						bool toLower = false;
						string fieldName;
						string formatting = null;
						if (fieldSB.Length > 0)
						{
							// Limiting the split to two parts keeps later separators in the field
							// name, e.g. with ':' the text 'c:First Name~U' gives prefix 'c' and
							// 'First Name~U'.
							string[] fieldParts = fieldSB.ToString().Split(new char[] { FieldSeparator }, 2);

							fieldValue = "";
							if (fieldParts != null && fieldParts.Length == 2 && !string.IsNullOrWhiteSpace(fieldParts[0]) && !string.IsNullOrWhiteSpace(fieldParts[1]))
							{
								string fieldPrefix = fieldParts[0].ToLower();
								fieldName = ExtractFormatting(fieldParts[1], out formatting, out toUpper, out toLower);
								// A trailing '#' replaces any '~' format with the number format,
								// so 'Balance#' becomes field 'Balance'; case flags from
								// ExtractFormatting still apply.
								if (fieldName.EndsWith("#"))
								{
									formatting = "NUMBER_FORMAT";
									fieldName = fieldName.TrimEnd(new char[] { '#' });
								}

								try
								{
									// Prefix matching ignores case because of the ToLower above;
									// an unknown prefix or a null record leaves fieldValue empty,
									// so the marker vanishes from the output.
									switch (fieldPrefix)
									{
										case "c":
										case "contact-key":
											if (contact != null)
											{
												fieldValue = ac.Contacts.getField_String(contact, fieldName, formatting, "");
											}
											break;
										case "company-key-short":
										case "company-key":
											if (company != null)
											{
												fieldValue = ac.Companies.getField_String(company, fieldName, formatting, "");
											}
											break;
										case "o":
										case "opportunity-key":
											if (opportunity != null)
											{
												fieldValue = ac.Opportunities.getField_String(opportunity, fieldName, formatting, "");
											}
											break;
										case "a":
										case "activity-key":
											if (activity != null)
											{
												fieldValue = ac.Activities.GetField_String(activity, fieldName, myTimezone);
											}
											break;
										case "h":
										case "history-key":
											if (history != null)
											{
												fieldValue = ac.Histories.GetField_String(history, fieldName);
											}
											break;
										case "m":
										case "myrecord-key":
											if (myRecord != null)
											{
												fieldValue = ac.Contacts.getField_String(myRecord, fieldName, formatting, "");
											}
											break;
										case "manager-key-short":
										case "manager-key":
											if (rmContact != null)
											{
												fieldValue = ac.Contacts.getField_String(rmContact, fieldName, formatting, "");
											}
											break;
									}
								}
								catch (Exception ex)
								{
									// A failing lookup shows the raw marker text and the error
									// message, and the marker then yields no output.
									System.Windows.Forms.MessageBox.Show(string.Format("Template Error {0}\n{1}", fieldSB, ex.Message));
								}
							}
							else
							{
								// Text without a usable prefix and name pair is checked against
								// fixed date keys, which write the current date straight to the
								// output; fieldValue stays empty for those, so nothing is appended
								// a second time below.
								fieldName = fieldSB.ToString();
								switch (fieldName)
								{
									case "DAY_KEY_1":
									case "DAY_KEY_2":
									case "DAY_KEY_3":
										outputSB.Append(DateTime.Now.ToString("DAY_FORMAT"));
										break;
									case "YEAR_KEY_1":
									case "YEAR_KEY_2":
									case "YEAR_KEY_3":
										outputSB.Append(DateTime.Now.ToString("YEAR_FORMAT"));
										break;
									case "MONTH_KEY_1":
										outputSB.Append(DateTime.Now.ToString("MONTH_FORMAT_1").ToLower());
										break;
									case "MONTH_KEY_2":
										outputSB.Append(DateTime.Now.ToString("MONTH_FORMAT_2"));
										break;
									case "MONTH_KEY_3":
										outputSB.Append(DateTime.Now.ToString("MONTH_FORMAT_3").ToUpper());
										break;
									case "MONTHNAME_KEY_1":
									case "MONTHNAME_KEY_2":
										outputSB.Append(DateTime.Now.ToString("MONTHNAME_FORMAT"));
										break;
									default:
										// Unrecognised markers are written back with their
										// brackets, so literal bracketed text survives the merge.
										fieldValue = string.Format("{0}{1}{2}", OpenBracket, fieldSB, CloseBracket);
										break;
								}
							}

							// Whitespace-only values are dropped entirely, and the case flags are
							// applied only to values that will be shown.
							bool show = !string.IsNullOrWhiteSpace(fieldValue);

							if (show)
							{
								if (toUpper)
								{
									fieldValue = fieldValue.ToUpper();
								}
								else if (toLower)
								{
									fieldValue = fieldValue.ToLower();
								}

								outputSB.Append(fieldValue);
							}
						}

						// Reset after every close so the next marker starts empty.
						fieldSB = new StringBuilder();
						inField = false;
					}
					else if (inField)
					{
						fieldSB.Append(c);
					}
					else
					{
						outputSB.Append(c);
					}
				}
			}

			return outputSB.ToString();
		}

		/// <summary>
		/// Uses the first linked contact, company and group of the opportunity; the opportunity
		/// must not be null, because its lists are read directly, and the record manager then comes
		/// from the first linked contact if there is one.
		/// </summary>
		public string MergeText(string templateText, Opportunity opportunity)
		{
			Contact contact = null;
			Company company = null;
			Group group = null;

			ContactList contactList = opportunity.GetContacts();
			CompanyList companyList = opportunity.GetCompanies();
			GroupList groupList = opportunity.GetGroups();

			if (contactList != null && contactList.Count != 0)
			{
				contact = contactList[0];
			}

			if (companyList != null && companyList.Count != 0)
			{
				company = companyList[0];
			}

			if (groupList != null && groupList.Count != 0)
			{
				group = groupList[0];
			}

			string mergedText = MergeText(templateText, contact, company, group, opportunity);
			return mergedText;
		}
	}
}
