/*
 * Keeps task coordination rows in one shared static DataTable and stores it in a per-uid text
 * file. Rows come from the TaskDB constructor or from LoadCoordination. SaveCoordination writes a
 * header line and then puts every row on a second line, which is the format LoadCoordination reads
 * back.
 */
using System;
using System.Data;
using System.IO;
using System.ComponentModel;

using Act.Framework;

using App.Records;

namespace ColorCoordinator
{
	public class Task : ICloneable
	{
		internal Entry entry = new Entry();

		[ReadOnly(true)]
		public Guid Id { get => entry.Id; set => entry.Id = value; }
		public string Activity { get => entry.Name; set => entry.Name = value; }
		public int SubTaskId { get => entry.Score; set => entry.Score = value; }
		public string Task1 { get => entry.Note; set => entry.Note = value; }

		/// <summary>
		/// MemberwiseClone is shallow, so a clone shares the same entry object, and an edit through
		/// either one shows in both.
		/// </summary>
		public object Clone() => MemberwiseClone();
	}

	public class TaskDB : MarshalByRefObject
	{
		public TaskDB(Guid id, string activityName, int subId, string task)
		{
			// A blank or whitespace name is stored as empty and the row is flagged AwayOrOrphaned.
			var activityOrphaned = string.IsNullOrWhiteSpace(activityName);

			var dr = _table.NewRow();
			dr["Id"] = id;
			dr["ActivityName"] = activityOrphaned ? string.Empty : activityName;
			dr["AwayOrOrphaned"] = activityOrphaned;
			dr["SubTaskId"] = subId;
			dr["Task"] = task;
			_table.Rows.Add(dr);
		}

		public static void LoadCoordination(string uid)
		{
			_table.Rows.Clear();
			var strs = File.ReadAllLines(Extra.UidFile(uid));
			if (strs.Length <= 1)
				return;
			// Only the second line holds rows, so the header line written by SaveCoordination is
			// skipped.
			strs = strs[1].Split(';');

			foreach (var x in strs)
			{
				var l = x.Split('|');
				// Skips the empty piece left after the trailing ';' that SaveCoordination writes.
				if (l.Length <= 1 || string.IsNullOrEmpty(l[0]))
					continue;
				var row = _table.NewRow();

				// Fields map to columns by position, and an empty field becomes DBNull, so a null
				// saved as "" loads back as null.
				foreach (DataColumn dc in _table.Columns)
					row[dc.ColumnName] = string.IsNullOrEmpty(l[dc.Ordinal]) ? DBNull.Value : Convert.ChangeType(Uri.UnescapeDataString(l[dc.Ordinal]), dc.DataType);

				_table.Rows.Add(row);
			}
		}

		public static void SaveCoordination(string uid)
		{
			var sw = new StreamWriter(Extra.UidFile(uid));
			
			// save table structure
			for (var x = 0; x < _table.Columns.Count; ++x)
			{
				var c = _table.Columns[x];
				if (x > 0)
					sw.Write('|');
				sw.Write(c.ColumnName); sw.Write('|');
				sw.Write(c.ColumnMapping);
			}
			sw.WriteLine();

			// save the rows
			for (var y = 0; y < _table.Rows.Count; ++y)
			{
				var r = _table.Rows[y];

				for (var x = 0; x < _table.Columns.Count; ++x)
				{
					var t = r[x];
					if (x > 0)
						sw.Write('|');
					// Escaping keeps '|' and ';' inside values from splitting fields, so "a|b" is
					// written as "a%7Cb".
					sw.Write(Uri.EscapeDataString(t.ToString()));
				}
				sw.Write(';');
			}
			sw.WriteLine();

			sw.Close();
		}


		internal static DataTable _table = new DataTable("Task");
	}
}
