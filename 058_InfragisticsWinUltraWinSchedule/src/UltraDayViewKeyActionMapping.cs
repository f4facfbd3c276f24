/*
 * Gives the key mapping base class typed access for the day view: constructor and properties
 * convert UltraDayViewAction and UltraDayViewState values to and from the base class storage,
 * where states are held as long.
 */
using System;
using Infragistics.Shared;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Printing;


namespace Infragistics.Win.UltraWinSchedule
{
	public class UltraDayViewKeyActionMapping : KeyActionMappingBase
	{
		public UltraDayViewKeyActionMapping( Keys keyCode, 
			UltraDayViewAction actionCode, 
			UltraDayViewState stateDisallowed, 
			UltraDayViewState stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired )
			:base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired,specialKeysDisallowed,specialKeysRequired )
		{
		}
		
		public new UltraDayViewAction ActionCode 
		{
			get
			{
				return (UltraDayViewAction)base.ActionCode;
			}
			set
			{
				// Enum.IsDefined accepts only single declared values, so any undeclared number is
				// rejected with an ArgumentException.
				if ( !Enum.IsDefined(typeof(UltraDayViewAction), value) )
					throw new ArgumentException(SR.GetString("LE_ArgumentException_84"));

				base.ActionCode = value;
			}
		}
		
		public new UltraDayViewState StateDisallowed 
		{
			get
			{
				// The stored long is narrowed to int before the cast, so only its low 32 bits
				// reach the enum.
				return (UltraDayViewState)((int)base.StateDisallowed);
			}
			set
			{
				base.StateDisallowed = (long)value;
			}
		}
		
		public new UltraDayViewState StateRequired
		{
			get
			{
				return (UltraDayViewState)((int)base.StateRequired);
			}
			set
			{
				base.StateRequired = (long)value;
			}
		}
	}
}
