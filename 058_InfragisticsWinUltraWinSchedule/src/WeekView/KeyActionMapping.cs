#region Using directives

using System;
using Infragistics.Shared;
using System.Windows.Forms;

#endregion
    
namespace Infragistics.Win.UltraWinSchedule.WeekView
{
    /// <summary>
    /// KeyActionMapping
    /// </summary>
    public class KeyActionMapping : KeyActionMappingBase
    {
		/// <summary>
        /// Constructor for the KeyActionMapping class.
        /// </summary>
		/// <param name="keyCode"></param>
		/// <param name="actionCode"></param>
		/// <param name="stateDisallowed"></param>
		/// <param name="stateRequired"></param>
		/// <param name="specialKeysDisallowed"></param>
		/// <param name="specialKeysRequired"></param>
		public KeyActionMapping(Keys keyCode, UltraWeekViewAction actionCode, UltraWeekViewState stateDisallowed, 
						 UltraWeekViewState stateRequired, SpecialKeys specialKeysDisallowed,
						 SpecialKeys specialKeysRequired) 
						:base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, 
						      specialKeysRequired)
		{}

		/// <summary>
		/// The UltraWeekView action associated with this key mapping.
		/// If action that requires the availability of a subbject then the 
		/// predefined action should be invoked and not this read only property.
		/// </summary>
		public UltraWeekViewAction ActionCode
		{get{return (UltraWeekViewAction)base.ActionCode;}set
		{if (false == System.Enum.IsDefined(typeof(UltraWeekViewAction), value))
		 {
			 // Values outside the defined actions are rejected, so a cast integer cannot store an
			 // unknown action code.
			 throw new ArgumentException(SR.GetString("LE_ArgumentException_109"));
		 }
		 
		 base.ActionCode=value;}}

		/// <summary>
		/// The set of WeekView-Specific state flags that are disallowed when the action is invoked..
		/// </summary>
		public UltraWeekViewState StateDisallowed
		{
			get{return (UltraWeekViewState)base.StateDisallowed;}
			// The state flags are stored in the base as a long so that the shared base class can
			// hold the state enums of different views.
			set{base.StateDisallowed = (long)value;}
		}

		/// <summary>
		/// The set of WeekView-Specific state flags that are required when the action is invoked.
		/// </summary>
		public UltraWeekViewState StateRequired
		{
			get{return (UltraWeekViewState)base.StateRequired;}
			set{base.StateRequired = (long)value;}
		}
    }

}
