using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Groups;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Act.Framework.MutableEntities;

namespace IxviVex
{
	/// <summary>
	/// Summary description for Histories.
	/// </summary>
	public partial class Histories
	{
		# region Variables
		private ActLibrary actLibrary;
		private ActFramework actfwk;
		#endregion

		public ActLibrary act
		{
			get {return actLibrary;}
			private set {actLibrary = value;}
		}

		#region Constructor
		public Histories(ActLibrary _ActLibrary)
		{
			this.Register();

			act = _ActLibrary;
			actfwk = act.actfwk;
		}		
		#endregion

		/// <summary>
		/// Create a new history with minimal inputs.
		/// </summary>
		/// <param name="_HistoryType">The HistoryType of the new history.</param>
		/// <param name="_StartTime">The StartTime of the new history.</param>
		/// <param name="_DurationMinutes">The * in minutes * of the length of the new history.</param>
		/// <param name="_Regarding">The Regarding field of the new history.</param>
		/// <param name="_Details">The Details field of the new history.</param>
		/// <param name="_IsPrivate">Flag to mark the history as private.</param>
		/// <param name="_AttachmentFilename">The path and filename of a file to attach to this history.  If left empty, there will be no attachment.<br><br>As of ACT! 12.0.2 and ACT! Today 6.2.0, the attachment file will be deleted once the history is created.  Also starting in version 12.0.2, you may attach a file of 10 MB as long as you add a licensing key in your Act! configuration file.  Click <a href="v10update01licenselargefiles.html">HERE</a> for more information.</param>
		/// <param name="_Contacts">Contact(s) to relate with this history.</param>
		/// <param name="_Companies">Company(s) to relate with this history.</param>
		/// <param name="_Groups">Group(s) to relate with this history.</param>
		/// <param name="_Opportunities">Opportunity(s) to relate with this history.</param>
		/// <returns>The new history</returns>
		public Act.Framework.Histories.History NewHistory(
			Act.Framework.Histories.HistoryType _HistoryType,
			DateTime? _StartTime = null,
			double _DurationMinutes = 0,
			string _Regarding = "",
			string _Details = "",
			bool _IsPrivate = false,
			string _AttachmentFilename = null,
			bool _AttachAsShortcut = false,

			Act.Framework.Contacts.ContactList _Contacts = null,
			Act.Framework.Companies.CompanyList _Companies = null,
			Act.Framework.Groups.GroupList _Groups = null,
			Act.Framework.Opportunities.OpportunityList _Opportunities = null,
			Guid? _RecordManagerID = null
		)
		{
			if (!String.IsNullOrEmpty(_AttachmentFilename))
				if (!File.Exists(_AttachmentFilename))
					throw new FileNotFoundException(_AttachmentFilename);

			if (!_StartTime.HasValue)
				_StartTime = DateTime.Now;

			Act.Framework.SupplementalFiles.Attachment attachment = null;
			Act.Framework.Histories.History history;
			if(!String.IsNullOrEmpty(_AttachmentFilename))
			{
				FileInfo fi = new FileInfo(_AttachmentFilename);
				if(_AttachAsShortcut)
					attachment = actfwk.SupplementalFileManager.CreateShortcutAttachment(AttachmentMate.History, _AttachmentFilename, fi.Name, false);
				else
					attachment = actfwk.SupplementalFileManager.CreateAttachment(AttachmentMate.History, _AttachmentFilename, fi.Name, false);
			}
			history = actfwk.Histories.CreateHistory(_Contacts, _Groups, _Companies, _Opportunities, Guid.Empty, _HistoryType, _IsPrivate, _StartTime.Value, _StartTime.Value.AddMinutes(_DurationMinutes), _Regarding, _Details, attachment, actfwk.CurrentUser.ID, _RecordManagerID.HasValue ? _RecordManagerID.Value : actfwk.CurrentUser.ID);
			history.Update();

			return history;
		}

		/// <summary>
		/// Create a new history on the control of historytype and starttime.
		/// </summary>
		/// <param name="_DailyLimit">The DailyLimit of the new history.</param>
		/// <param name="_HistoryType">The HistoryType of the new history.</param>
		/// <param name="_StartTime">The StartTime of the new history.</param>
		/// <param name="_DurationMinutes">The * in minutes * of the length of the new history.</param>
		/// <param name="_Regarding">The Regarding field of the new history.</param>
		/// <param name="_Details">The Details field of the new history.</param>
		/// <param name="_IsPrivate">Flag to mark the history as private.</param>
		/// <param name="_AttachmentFilename">The path and filename of a file to attach to this history.  If left empty, there will be no attachment.<br><br>As of ACT! 12.0.2 and ACT! Today 6.2.0, the attachment file will be deleted once the history is created.  Also starting in version 12.0.2, you may attach a file of 10 MB as long as you add a licensing key in your Act! configuration file.  Click <a href="v10update01licenselargefiles.html">HERE</a> for more information.</param>
		/// <param name="_Contact">The Contact to use when checking the DailyLimit and to relate with this history.</param>
		/// <returns>The new history</returns>
		public Act.Framework.Histories.History NewHistory_DailyLimit(
			int _DailyLimit,
			Act.Framework.Histories.HistoryType _HistoryType,
			DateTime _StartTime,
			double _DurationMinutes = 0,
			string _Regarding = "",
			string _Details = "",
			bool _IsPrivate = false,
			string _AttachmentFilename = null,
			bool _AttachAsShortcut = false,

			Act.Framework.Contacts.Contact _Contact = null,
			Guid? _RecordManagerID = null
		)
		{
			Act.Framework.Histories.HistoryList histories;
			histories = this.GetContactHistories(_Contact, new List<HistoryType>(){ _HistoryType }, _Regarding, _StartTime.Date, _StartTime.Date.AddDays(1));
			if(histories != null && histories.Count > 0)
				return null;

			return this.NewHistory(_HistoryType, _StartTime, _DurationMinutes, _Regarding, _Details, _IsPrivate, _AttachmentFilename, _AttachAsShortcut, actfwk.Contacts.GetContactAsContactList(_Contact), null, null, null, _RecordManagerID);
		}

		public Act.Framework.Histories.HistoryList GetHistory(Activity _Activity)
		{
			return actfwk.Histories.GetHistories(_Activity);
		}

		/// <summary>
		/// Get a contact's history list by using optional filters
		/// </summary>
		/// <param name="_Contact">Contact containing history.</param>
		/// <param name="_Historytypes">(OPTIONAL, default = null) HistoryTypes to use as a filter with an OR between each history type</param>
		/// <param name="_Regarding">(OPTIONAL, default = null) Regarding text to query on (Same as saying "Regarding=text" in SQL statement)</param>
		/// <param name="_FromDate">(OPTIONAL, default = null) From Start date to filter on (if filtering on a date range)</param>
		/// <param name="_ToDate">(OPTIONAL, default = null) To Start date to filter on (if filtering on a date range)</param>
		/// <returns>A list of histories</returns>
		public Act.Framework.Histories.HistoryList GetContactHistories(
			Act.Framework.Contacts.Contact _Contact,
			List<Act.Framework.Histories.HistoryType> _Historytypes = null,
			string _Regarding = null,
			DateTime? _FromDate = null,
			DateTime? _ToDate = null
		)
		{
			
			HistorySortCriteria[] sort = new HistorySortCriteria[1]{new HistorySortCriteria(new HistoryFieldDescriptor(HistoryField.StartTime),ListSortDirection.Descending)};
			List<IFilterCriteria> filters = new List<IFilterCriteria>();
			
			//turn htypes into query
			List<IFilterCriteria> htypes = new List<IFilterCriteria>();
			if(_Historytypes != null && _Historytypes.Count > 0)
			{
				foreach(Act.Framework.Histories.HistoryType ht in _Historytypes)
					htypes.Add(new InFilterCriteria(new HistoryFieldDescriptor(HistoryField.HistoryTypeId), new int[]{ ht.HistoryTypeId }));
			}
			if(htypes.Count > 0)
				filters.Add(new FilterClause(htypes.ToArray(),FilterClause.LogicalConnector.OR));
			
			if(_Regarding != null)
				filters.Add(new ComparisonFilterCriteria(new HistoryFieldDescriptor(HistoryField.Regarding),ComparisonFilterCriteria.Operation.Equal,(object)_Regarding));
			
			if(_FromDate != null && _ToDate != null)
				filters.Add(new DateFilterCriteria(new HistoryFieldDescriptor(HistoryField.StartTime), _FromDate.Value, _ToDate.Value));
			
			//return combined results
			return actfwk.Histories.GetHistories(sort, _Contact, filters.ToArray(), false);
			
		}

		/// <summary>
		/// Get a company's history list by using optional filters
		/// </summary>
		/// <param name="_Company">Company containing history.</param>
		/// <param name="_AggregationsType">Company AggregationType</param>
		/// <param name="_Historytypes">(OPTIONAL, default = null) HistoryTypes to use as a filter with an OR between each history type</param>
		/// <param name="_Regarding">(OPTIONAL, default = null) Regarding text to query on (Same as saying "Regarding=text" in SQL statement)</param>
		/// <param name="_FromDate">(OPTIONAL, default = null) From Start date to filter on (if filtering on a date range)</param>
		/// <param name="_ToDate">(OPTIONAL, default = null) To Start date to filter on (if filtering on a date range)</param>
		/// <returns>A list of histories</returns>
		public Act.Framework.Histories.HistoryList GetCompanyHistories(
			Act.Framework.Companies.Company _Company,
			Act.Framework.ComponentModel.AggregationType _AggregationsType,
			List<Act.Framework.Histories.HistoryType> _Historytypes = null,
			string _Regarding = null,
			DateTime? _FromDate = null,
			DateTime? _ToDate = null
		)
		{
			Act.Framework.Histories.HistorySortCriteria[] sort = new Act.Framework.Histories.HistorySortCriteria[1]{new Act.Framework.Histories.HistorySortCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.StartTime),System.ComponentModel.ListSortDirection.Descending)};
			
			//turn htypes into query
			if(_Historytypes != null && _Historytypes.Count > 0)
			{
				List<Act.Framework.IFilterCriteria> filters = new List<Act.Framework.IFilterCriteria>();
				List<Act.Framework.IFilterCriteria> htypes = new List<Act.Framework.IFilterCriteria>();
				foreach(Act.Framework.Histories.HistoryType ht in _Historytypes)
				{
					htypes.Add(new Act.Framework.InFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.HistoryTypeId), new int[]{ ht.HistoryTypeId }));
				}
				if(htypes.Count > 0)
					filters.Add(new Act.Framework.FilterClause(htypes.ToArray(),Act.Framework.FilterClause.LogicalConnector.OR));
				
				if(_Regarding != null)
					filters.Add(new Act.Framework.ComparisonFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.Regarding),Act.Framework.ComparisonFilterCriteria.Operation.Equal,(object)_Regarding));
				
				if(_FromDate != null && _ToDate != null)
					filters.Add(new DateFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(HistoryField.StartTime), _FromDate.Value, _ToDate.Value));
				
				//return combined results
				return actfwk.Histories.GetHistories(sort, _Company, _AggregationsType, filters.ToArray(), false);
			}
			return null;
		}

		/// <summary>
		/// Get a group's history list by using optional filters
		/// </summary>
		/// <param name="_Group">Group containing history.</param>
		/// <param name="_AggregationsType">Group AggregationType</param>
		/// <param name="_Historytypes">(OPTIONAL, default = null) HistoryTypes to use as a filter with an OR between each history type</param>
		/// <param name="_Regarding">(OPTIONAL, default = null) Regarding text to query on (Same as saying "Regarding=text" in SQL statement)</param>
		/// <param name="_FromDate">(OPTIONAL, default = null) From Start date to filter on (if filtering on a date range)</param>
		/// <param name="_ToDate">(OPTIONAL, default = null) To Start date to filter on (if filtering on a date range)</param>
		/// <returns></returns>
		public Act.Framework.Histories.HistoryList GetGroupHistories(
			Act.Framework.Groups.Group _Group,
			Act.Framework.ComponentModel.AggregationType _AggregationsType,
			List<Act.Framework.Histories.HistoryType> _Historytypes = null,
			string _Regarding = null,
			DateTime? _FromDate = null,
			DateTime? _ToDate = null
		)
		{
			Act.Framework.Histories.HistorySortCriteria[] sort = new Act.Framework.Histories.HistorySortCriteria[1]{new Act.Framework.Histories.HistorySortCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.StartTime),System.ComponentModel.ListSortDirection.Descending)};
			
			//turn htypes into query
			if(_Historytypes != null && _Historytypes.Count > 0)
			{
				List<Act.Framework.IFilterCriteria> filters = new List<Act.Framework.IFilterCriteria>();
				List<Act.Framework.IFilterCriteria> htypes = new List<Act.Framework.IFilterCriteria>();
				foreach(Act.Framework.Histories.HistoryType ht in _Historytypes)
				{
					htypes.Add(new Act.Framework.InFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.HistoryTypeId), new int[]{ ht.HistoryTypeId }));
				}
				if(htypes.Count > 0)
					filters.Add(new Act.Framework.FilterClause(htypes.ToArray(),Act.Framework.FilterClause.LogicalConnector.OR));
				
				if(_Regarding != null)
					filters.Add(new Act.Framework.ComparisonFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.Regarding),Act.Framework.ComparisonFilterCriteria.Operation.Equal,(object)_Regarding));

				if(_FromDate != null && _ToDate != null)
					filters.Add(new DateFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.StartTime), _FromDate.Value, _ToDate.Value));
				
				//return combined results
				return actfwk.Histories.GetHistories(sort, _Group, _AggregationsType, filters.ToArray(), false);
			}
			return null;
		}

		/// <summary>
		/// Get an opportunity's history list by using optional filters
		/// </summary>
		/// <param name="_Opportunity">Opportunity containing history.</param>
		/// <param name="_AggregationsType">Group AggregationType</param>
		/// <param name="_Historytypes">(OPTIONAL, default = null) HistoryTypes to use as a filter with an OR between each history type</param>
		/// <param name="_Regarding">(OPTIONAL, default = null) Regarding text to query on (Same as saying "Regarding=text" in SQL statement)</param>
		/// <param name="_FromDate">(OPTIONAL, default = null) From Start date to filter on (if filtering on a date range)</param>
		/// <param name="_ToDate">(OPTIONAL, default = null) To Start date to filter on (if filtering on a date range)</param>
		/// <returns></returns>
		public Act.Framework.Histories.HistoryList GetOpportunityHistories
		(
			Act.Framework.Opportunities.Opportunity _Opportunity,
			Act.Framework.ComponentModel.AggregationType _AggregationsType,
			List<Act.Framework.Histories.HistoryType> _Historytypes = null,
			string _Regarding = null,
			DateTime? _FromDate = null,
			DateTime? _ToDate = null
		)
		{
			Act.Framework.Histories.HistorySortCriteria[] sort = new Act.Framework.Histories.HistorySortCriteria[1]{new Act.Framework.Histories.HistorySortCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.StartTime),System.ComponentModel.ListSortDirection.Descending)};
			List<Act.Framework.IFilterCriteria> filters = new List<Act.Framework.IFilterCriteria>();

			//turn htypes into query
			if(_Historytypes != null && _Historytypes.Count > 0 )
			{
				List<Act.Framework.IFilterCriteria> htypes = new List<Act.Framework.IFilterCriteria>();
				foreach(Act.Framework.Histories.HistoryType ht in _Historytypes)
				{
					htypes.Add(new Act.Framework.InFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.HistoryTypeId), new int[]{ ht.HistoryTypeId }));
				}
				if(htypes.Count > 0)
					filters.Add(new Act.Framework.FilterClause(htypes.ToArray(),Act.Framework.FilterClause.LogicalConnector.OR));
			}
			if(_Regarding != null)
				filters.Add(new Act.Framework.ComparisonFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.Regarding), Act.Framework.ComparisonFilterCriteria.Operation.Equal, (object)_Regarding));
			
			if(_FromDate != null && _ToDate != null)
				filters.Add(new DateFilterCriteria(new Act.Framework.Histories.HistoryFieldDescriptor(Act.Framework.Histories.HistoryField.StartTime), _FromDate.Value, _ToDate.Value));
				
			//return combined results
			return actfwk.Histories.GetHistories(sort, _Opportunity, filters.ToArray(), false);
		}

		/// <summary>
		/// Get a history by ID
		/// </summary>
		/// <param name="_HistoryID">GUID of History</param>
		/// <returns>A single history record</returns>
		public History getHistory_ByID(Guid _HistoryID)
		{
			return Reflection.invokeMethod(act.actfwk.Histories,"Item",new object[]{ _HistoryID }) as History;
		}

		/// <summary>
		/// A HistoryType object set to Library Document ("_Document_")
		/// </summary>
		public Act.Framework.Histories.HistoryType libraryDocumentHistoryType
		{
			get { return GetHistoryType("_Document_"); }
		}

		/// <summary>
		/// A standard opportunity history is a finish, won, lost, or a new opportunity
		/// </summary>
		/// <param name="history">Current History</param>
		/// <returns>Boolean</returns>
		public bool isStandardOpportunityHistory(History history)
		{
			return (isOpportunityStatusChange(history) || isOpportunityStageChangeOrNewOpportunity(history) || isOpportunityFieldChange(history));
		}

		/// <summary>
		/// Check to see if a history is a field change
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isOpportunityFieldChange(History _History)
		{
			return (_History.OpportunityList != null && _History.OpportunityList.Count > 0 && _History.HistoryTypeID == 3);
		}

		/// <summary>
		///  Check to see if a history is a History type of New Opportunity or Stage Change 
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isOpportunityStageChangeOrNewOpportunity(History _History)
		{
			if (_History.HistoryTypeID == 61 || _History.HistoryTypeID == 59)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if a history is a opportunity stage change 
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isOpportunityStageChange(History _History)
		{
			if (_History.HistoryTypeID == 61)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if a history is a status change.
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isOpportunityStatusChange(History _History)
		{
			if (_History.HistoryTypeID == 57 || _History.HistoryTypeID == 58 || _History.HistoryTypeID == 60 || _History.HistoryTypeID == 66)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if a history is a status change or a new opportunity
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isOpportunityStatusChangeOrNewOpportunity(History _History)
		{
			if (_History.HistoryTypeID == 57 || _History.HistoryTypeID == 58 || _History.HistoryTypeID == 60 || _History.HistoryTypeID == 59 || _History.HistoryTypeID == 66)
				return true;
			else
				return false;
		}

		/// <summary>
		///  Check to see if a history is a History type of New Opportunity
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isNewOpportunity(History _History)
		{
			return (_History.HistoryTypeID == 59);
		}

		/// <summary>
		/// Check if history is Access Changed type
		/// </summary>
		/// <param name="_History">Current History</param>
		/// <returns>Boolean</returns>
		public bool isAccessChanged(History _History)
		{
			if (_History.HistoryTypeID == 18)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Get a history type based on its result description.
		/// </summary>
		/// <param name="_HistoryResult">History Result</param>
		/// <returns>HistoryType</returns>
		/// <example>
		/// <code>
		/// HistoryType checkHistory = null;
		/// checkHistory = SMS.Histories.GetHistoryType("Appointment");
		/// </code>
		/// </example>
		public Act.Framework.Histories.HistoryType GetHistoryType(string _HistoryResult)
		{
			return actfwk.Histories.GetHistoryType(_HistoryResult);
		}

		/// <summary>
		/// Get a history type based on its group and result description.
		/// </summary>
		/// <param name="_ActivityType">Activity Type</param>
		/// <param name="_Result">History Result</param>
		/// <returns>HistoryType</returns>
		/// <example>
		/// <code>
		/// ActivityType activityType = null;
		/// activityType = SMS.Activities.GetActivityType("Appointment");
		/// HistoryType historyType = null;
		/// historyType = SMS.Histories.GetHistoryType(activityType, "Face To Face Meeting");
		/// </code>
		/// </example>
		public Act.Framework.Histories.HistoryType GetHistoryType(Act.Framework.Activities.ActivityType _ActivityType, string _Result)
		{
			Act.Framework.Histories.HistoryType[] histories = null;

			histories = (Act.Framework.Histories.HistoryType[])actfwk.Histories.GetHistoryTypes(_ActivityType, true, false);

			Act.Framework.Histories.HistoryType htype = null;
			for (int i = 0; i < histories.Length; i++)
			{
				htype = histories[i];

				if (htype.Name.ToLower() == _Result.ToLower())
				{
					htype = histories[i];
					break;
				}
				htype = null;
			}

			return htype;
		}

		/// <summary>
		/// Get the default history type given a standard activity type.
		/// </summary>
		/// <param name="_StandardType">A standard activity type</param>
		/// <returns>HistoryType</returns>
		public Act.Framework.Histories.HistoryType GetDefaultHistoryType(Act.Framework.Activities.StandardActivityType _StandardType)
		{
			return GetDefaultHistoryType(actfwk.Activities.GetActivityType(_StandardType));
		}
		
		/// <summary>
		/// Get the default history type given an activity type.
		/// </summary>
		/// <param name="_ActivityType">An activity type object, obtained from:  SMS.actfwk.Activities</param>
		/// <returns>HistoryType</returns>
		/// <example>
		/// <code>
		/// using IxviVex;
		/// Act.Framework.Histories.HistoryType historyType = testingfunctions.SMS.Histories.GetDefaultHistoryType(SMS.actfwk.Activities.GetActivityType(Act.Framework.Activities.StandardActivityType.Appointment));
		/// </code>
		/// </example>
		/// <example>
		/// <code>
		/// using IxviVex;
		/// Act.Framework.Histories.HistoryType[] historyTypes = null;
		/// Act.Framework.Activities.ActivityType atype = null;
		/// 
		/// atype = SMS.Activities.GetActivityType("Appointment");
		/// 
		/// Act.Framework.Histories.HistoryType historyType = null;
		/// historyType = testingfunctions.SMS.Histories.GetDefaultHistoryType(atype);
		/// if (historyType == null)
		///		System.Web.HttpContext.Current.Response.Write("No default history type");
		/// else
		///		System.Web.HttpContext.Current.Response.Write("Default History Type:  " + historyType.ToString());
		/// </code>
		/// </example>
		public Act.Framework.Histories.HistoryType GetDefaultHistoryType(Act.Framework.Activities.ActivityType _ActivityType)
		{
			Act.Framework.Histories.HistoryType[] htypes = null;
			bool errorCheck;
			Act.Framework.Histories.HistoryType meHistory = null;

			errorCheck = (_ActivityType == null);
			if (errorCheck)
				return null;
			htypes = actfwk.Histories.GetHistoryTypes(_ActivityType, true);

			foreach (Act.Framework.Histories.HistoryType meh in htypes)
			{
				if (meh.IsDefault)
				{
					meHistory = meh;
					break;
				}
				meHistory = null;
			}

			return meHistory;
		}

		/// <summary>
		/// Return the first completed history type given a specific activity type
		/// </summary>
		/// <param name="_ActivityType">ACT! activity type</param>
		/// <returns>HistoryType</returns>
		public Act.Framework.Histories.HistoryType GetCompletedHistoryType(Act.Framework.Activities.ActivityType _ActivityType)
		{
			Act.Framework.Histories.HistoryType[] htypes = null;
			bool errorCheck;
			Act.Framework.Histories.HistoryType meHistory = null;

			errorCheck = (_ActivityType == null);
			if (errorCheck)
				return null;
			htypes = actfwk.Histories.GetHistoryTypes(_ActivityType, true);

			for (int i = 0; i < htypes.Length; i++)
			{
				HistoryType meh = htypes[i];
				if (meh.ClearType == HistoryClearType.Cleared)
				{
					meHistory = meh;
					break;
				}
				meHistory = null;
			}

			return meHistory;
		}

		/// <summary>
		/// Return the first not completed history type given a specific activity type
		/// </summary>
		/// <param name="_ActivityType">ACT! activity type</param>
		/// <returns>HistoryType</returns>
		public Act.Framework.Histories.HistoryType GetNotCompletedHistoryType(Act.Framework.Activities.ActivityType _ActivityType)
		{
			Act.Framework.Histories.HistoryType[] htypes = null;
			bool errorCheck;
			Act.Framework.Histories.HistoryType meHistory = null;

			errorCheck = (_ActivityType == null);
			if (errorCheck)
				return null;
			htypes = (Act.Framework.Histories.HistoryType[]) actfwk.Histories.GetHistoryTypes(_ActivityType, true);

			for (int i = 0; i < htypes.Length; i++ )
			{
				HistoryType meh = htypes[i];
				if (meh.ClearType == HistoryClearType.NotCleared)
				{
					meHistory = meh;
					break;
				}
				meHistory = null;
			}

			return meHistory;
		}

		/// <summary>
		/// Get the most recent library document that has the given phrase within the filename.
		/// </summary>
		/// <param name="_Contact">Contact Object</param>
		/// <param name="_Filename">File name to search on</param>
		/// <param name="endsWith">If <em>true</em>, the library document must end with the parameter filename.  Default is <em>false</em>.</param>
		/// <param name="contains">If <em>true</em>, the library document must contain the parameter filename within it.  Default is <em>false</em>.</param>
		/// <returns>History Object containing the Library document or <em>null</em> (Nothing in VB)</returns>
		public Act.Framework.Histories.History GetLibraryDocument(Act.Framework.Contacts.Contact _Contact, string _Filename, bool endsWith = false, bool contains = false)
		{
			Act.Framework.Histories.HistoryList histList = null;

			string fileNameNoExt;
			string fileExt;
			bool attach;
			Act.Framework.Histories.History history = null;
			string attachNoExt;
			string attachExt;


			histList = this.GetContactHistories(_Contact, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") }, null);

			if ((histList != null) && (histList.Count > 0))
			{
				//find the specific attachment.

				fileNameNoExt = Path.GetFileNameWithoutExtension(_Filename);
				fileExt = Path.GetExtension(_Filename);

				foreach (Act.Framework.Histories.History h in histList)
				{
					attach = h.HasAttachment;

					if (attach == true)
					{

						if (string.IsNullOrWhiteSpace(h.AttachmentFileName))
							continue;

						attachNoExt = Path.GetFileNameWithoutExtension(h.AttachmentFileName);
						attachExt = Path.GetExtension(h.AttachmentFileName);

						if (
							(contains && attachNoExt.ToUpper().Contains(fileNameNoExt.ToUpper()) && attachExt.Equals(fileExt, StringComparison.OrdinalIgnoreCase))
							||
							(endsWith && attachNoExt.EndsWith(fileNameNoExt) && attachExt.Equals(fileExt, StringComparison.OrdinalIgnoreCase))
							||
							(!endsWith && attachNoExt.Equals(fileNameNoExt, StringComparison.OrdinalIgnoreCase) && attachExt.Equals(fileExt, StringComparison.OrdinalIgnoreCase))
						)
						{
							history = h;
							break;
						}

					}
				}
			}


			return history;
		}

		/// <summary>
		/// Get the most recent library document that has the given phrase within the filename.
		/// </summary>
		/// <param name="_Group">Group Object</param>
		/// <param name="_Filename">File name to search on</param>
		/// <param name="endsWith">If <em>true</em>, the library document must end with the parameter filename.  Default is <em>false</em>.</param>
		/// <param name="contains">If <em>true</em>, the library document must contain the parameter filename within it.  Default is <em>false</em>.</param>
		/// <returns>History Object containing the Library document or <em>null</em> (Nothing in VB)</returns>
		public Act.Framework.Histories.History GetLibraryDocument(Act.Framework.Groups.Group _Group, string _Filename, bool endsWith = false, bool contains = false)
		{
			Act.Framework.Histories.HistoryList histList = null;
			Act.Framework.Histories.History history = null;

			histList = this.GetGroupHistories(_Group, Act.Framework.ComponentModel.AggregationType.MyselfAndChildrenRecursive, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") }, null);

			if ((histList != null) && (histList.Count > 0))
			{
				string fileName = Path.GetFileName(_Filename);

				//find the specific attachment.
				foreach (Act.Framework.Histories.History h in histList)
				{
					if (h.HasAttachment)
					{
						if (string.IsNullOrWhiteSpace(h.AttachmentDisplayName))
							continue;

						if (contains)
						{
							string fileNameNoExt = Path.GetFileNameWithoutExtension(_Filename).ToLower();
							string fileExt = Path.GetExtension(_Filename).ToLower();
							string attachName = h.AttachmentDisplayName.ToLower();

							if (attachName.Contains(fileNameNoExt) && attachName.EndsWith(fileExt))
							{
								history = h;
								break;
							}
						}

						bool attachMatch = endsWith ? h.AttachmentDisplayName.EndsWith(fileName) : h.AttachmentDisplayName == fileName;
						if (attachMatch)
						{
							history = h;
							break;
						}

					}
				}
			}

			return history;
		}

		public Act.Framework.Histories.History GetLibraryDocument(
			Act.Framework.Opportunities.Opportunity _Opportunity,
			string _Filename,
			Act.Framework.ComponentModel.AggregationType _AggregationType = Act.Framework.ComponentModel.AggregationType.MyselfAndChildrenRecursive
		)
		{
			Act.Framework.Histories.HistoryList histList = null;
			Act.Framework.Histories.History history = null;

			histList = this.GetOpportunityHistories(_Opportunity, _AggregationType, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") }, null);
			if ((histList != null) && (histList.Count > 0))
			{
				//find the specific attachment.
				IEnumerator enumerator = histList.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Act.Framework.Histories.History h = (Act.Framework.Histories.History)enumerator.Current;
					if (h.HasAttachment)
					{
						bool sameFile = h.AttachmentFileName == _Filename;
						if (sameFile)
						{
							history = h;
							break;
						}
					}
				}
			}

			return history;
		}

		/// <summary>
		/// Get the library documents of a contact.
		/// </summary>
		/// <param name="_Contact">Contact Object</param>
		/// <returns>A list of Histories containing with either an attachment or attachment shortcut.</returns>
		public Act.Framework.Histories.HistoryList GetLibraryDocuments(Act.Framework.Contacts.Contact _Contact)
		{
			return this.GetContactHistories(_Contact, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") });
		}

		/// <summary>
		/// Get the library documents of a company.
		/// </summary>
		/// <param name="_Group">Company Object</param>
		/// <returns>A list of Histories containing with either an attachment or attachment shortcut.</returns>
		public Act.Framework.Histories.HistoryList GetLibraryDocuments(Act.Framework.Companies.Company _Group, Act.Framework.ComponentModel.AggregationType _AggregationType = Act.Framework.ComponentModel.AggregationType.MyselfAndChildrenRecursive)
		{
			return this.GetCompanyHistories(_Group, _AggregationType, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") });
		}

		/// <summary>
		/// Get the library documents of a group.
		/// </summary>
		/// <param name="_Group">Group Object</param>
		/// <returns>A list of Histories containing with either an attachment or attachment shortcut.</returns>
		public Act.Framework.Histories.HistoryList GetLibraryDocuments(Act.Framework.Groups.Group _Group, Act.Framework.ComponentModel.AggregationType _AggregationType = Act.Framework.ComponentModel.AggregationType.MyselfAndChildrenRecursive)
		{
			return this.GetGroupHistories(_Group, _AggregationType, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") });
		}

		public Act.Framework.Histories.HistoryList GetLibraryDocuments(
			Act.Framework.Opportunities.Opportunity _Opportunity,
			Act.Framework.ComponentModel.AggregationType _AggregationType = Act.Framework.ComponentModel.AggregationType.MyselfAndChildrenRecursive
		)
		{
			return this.GetOpportunityHistories(_Opportunity, _AggregationType, new List<Act.Framework.Histories.HistoryType>() { GetHistoryType("<document>") });
		}

		/// <summary>
		/// Adds an existing file as a shortcut or as an attachment to a Group with the given file name in the Library If you need to attach Shortcut file, create the shortcut by yourself first
		/// </summary>
		/// <param name="_Contact">A Contact Object</param>
		/// <param name="_Company">A Company Object</param>
		/// <param name="_Group">A Group Object</param>
		/// <param name="_Opportunity">An Opportunity Object</param>
		/// <param name="_AttachmentFilename">The path and filename of a file to attach to this history.  If left empty, there will be no attachment.<br><br>As of ACT! 12.0.2 and ACT! Today 6.2.0, the attachment file will be deleted once the history is created.  Also starting in version 12.0.2, you may attach a file of 10 MB as long as you add a licensing key in your Act! configuration file.  Click <a href="v10update01licenselargefiles.html">HERE</a> for more information.</param>
		/// <param name="_AttachAsShortcut">Attach As Shortcut</param>
		/// <param name="_DeleteFileAfterwards">Delete file after attaching</param>
		/// <returns>An added History object</returns>
		public History NewLibraryDocument(Contact _Contact, Company _Company, Group _Group, Opportunity _Opportunity, string _AttachmentFilename, bool _AttachAsShortcut, bool _DeleteFileAfterwards = false, string regarding = "")
		{
			History history = this.NewHistory(GetHistoryType("<document>"), DateTime.Now, 0, regarding, "", false, _AttachmentFilename, _AttachAsShortcut,
				_Contact != null? this.actfwk.Contacts.GetContactAsContactList(_Contact): null,
				_Company != null? this.actfwk.Companies.GetCompanyAsCompanyList(_Company): null,
				_Group != null? this.actfwk.Groups.GetGroupAsGroupList(_Group): null,
				_Opportunity != null? this.actfwk.Opportunities.GetOpportunityAsOpportunityList(_Opportunity): null);

			if(_DeleteFileAfterwards && !_AttachAsShortcut)
				try { File.Delete(_AttachmentFilename); } catch {}

			return history;
		}

		/// <summary>
		/// Adds an existing file as a shortcut or as an attachment to a Entity with the given file name in the Library If you need to attach Shortcut file, create the shortcut by yourself first
		/// </summary>
		/// <param name="entity">A MutableEntity object</param>
		/// <param name="attachmentFilename">The path and filename of a file to attach to this history.  If left empty, there will be no attachment.<br><br>As of ACT! 12.0.2 and ACT! Today 6.2.0, the attachment file will be deleted once the history is created.  Also starting in version 12.0.2, you may attach a file of 10 MB as long as you add a licensing key in your Act! configuration file.  Click <a href="v10update01licenselargefiles.html">HERE</a> for more information.</param>
		/// <param name="attachAsShortcut">Attach file as shortcut?</param>
		/// <param name="deleteFileAfterAttaching">Once a file has been attached, delete the local file?</param>
		/// <returns>An added History object, or <em>null</em> when no entity is given</returns>
		public History NewLibraryDocument(MutableEntity entity, string attachmentFilename, bool attachAsShortcut = false, bool deleteFileAfterAttaching = false)
		{
			bool hasEntity = entity != null;
			if (!hasEntity)
				return null;

			History history = this.NewHistory(GetHistoryType("<document>"), DateTime.Now, 0, "", "", false, attachmentFilename, attachAsShortcut,
				entity is Contact? this.actfwk.Contacts.GetContactAsContactList(entity as Contact): null,
				entity is Company? this.actfwk.Companies.GetCompanyAsCompanyList(entity as Company): null,
				entity is Group? this.actfwk.Groups.GetGroupAsGroupList(entity as Group): null,
				entity is Opportunity? this.actfwk.Opportunities.GetOpportunityAsOpportunityList(entity as Opportunity): null);

			if(deleteFileAfterAttaching && !attachAsShortcut)
				try { File.Delete(attachmentFilename); } catch {}

			return history;
		}

		/// <summary>
		/// Adds an existing file as a shortcut or as an attachment to a Entities with the given file name in the Library If you need to attach Shortcut file, create the shortcut by yourself first
		/// </summary>
		/// <param name="entities">An IEnumerable of an object</param>
		/// <param name="attachmentFilename">The path and filename of a file to attach to this history.  If left empty, there will be no attachment.<br><br>As of ACT! 12.0.2 and ACT! Today 6.2.0, the attachment file will be deleted once the history is created.  Also starting in version 12.0.2, you may attach a file of 10 MB as long as you add a licensing key in your Act! configuration file.  Click <a href="v10update01licenselargefiles.html">HERE</a> for more information.</param>
		/// <param name="attachAsShortcut">Attach file as shortcut?</param>
		/// <param name="deleteFileAfterAttaching">Once a file has been attached, delete the local file?</param>
		/// <returns>An added History object, or <em>null</em> when no entities are given</returns>
		public History NewLibraryDocument(MutableEntityList entities, string attachmentFilename, bool attachAsShortcut = false, bool deleteFileAfterAttaching = false)
		{
			bool hasEntities = entities != null;
			if (!hasEntities)
				return null;

			History history = this.NewHistory(GetHistoryType("<document>"), DateTime.Now, 0, string.Empty, string.Empty, false, attachmentFilename, attachAsShortcut,
				entities is ContactList? (ContactList)entities: null,
				entities is CompanyList? (CompanyList)entities: null,
				entities is GroupList? (GroupList)entities: null,
				entities is OpportunityList? (OpportunityList)entities: null);

			if(deleteFileAfterAttaching && !attachAsShortcut)
				try { File.Delete(attachmentFilename); } catch {}

			return history;
		}

		/// <summary>
		/// Get value of history field as string.
		/// </summary>
		/// <param name="history">Current History</param>
		/// <param name="fieldName">
		/// Valid field names are (use quotes for functionality, and must be case SENSITIVE):
		/// "StartTime" , "EndTime" , "CompletionDate" , "CreateDate" , "EditDate" , "Regarding" , "Result" , "Details" , "Type"
		/// "Duration" , "DurationFormatted"
		/// "Manage"
		/// </param>
		/// <returns>string</returns>
		public string GetField_String
		(
			Act.Framework.Histories.History history,
			string fieldName
		)
		{
			string returnThis = string.Empty;
			DateTime dt;

			switch (fieldName)
			{
				case "Type":
					returnThis = history.HistoryType.ActivityTypeName;
					break;

				case "CreateDate":
					dt = history.CreateDate;
					returnThis = dt.ToShortDateString();
					break;

				case "Details":
					returnThis = history.Details;
					break;

				case "Duration":
					returnThis = history.Duration;
					break;

				case "CompletionDate":
					dt = history.EndTime;
					returnThis = dt.ToShortDateString();
					break;

				case "EndTime":
					dt = history.EndTime;
					returnThis = dt.ToShortTimeString();
					break;

				case "EditDate":
					dt = history.EditDate;
					returnThis = dt.ToShortDateString();
					break;

				case "Regarding":
					returnThis = history.Regarding;
					break;

				case "Manage":
					returnThis = history.ManageUserName;
					break;

				case "StartTime":
					dt = history.StartTime;
					returnThis = dt.ToShortDateString();
					break;

				case "DurationFormatted":
					returnThis = history.Duration;
					break;

				case "Result":
					returnThis = history.HistoryType.Name;
					break;
			}

			return returnThis;
		}
	}
}
