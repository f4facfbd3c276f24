/*
 * Runs every call-state change on the host window's thread through Control.Invoke and drives one
 * shared CallWidgetForm. ShowCall is the only path that creates the form. The other methods go
 * through OnExistingWidget and do nothing until a live form exists. Exceptions from Invoke and
 * from inside the delegate are recorded and cleared, so callers never see a failure.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Seldalin.CallManager.My;

namespace Seldalin.CallManager
{
	/// <summary>
	/// Shows and updates the call widget card on the Act! UI thread.
	/// </summary>
	[StandardModule]
	internal sealed class CallWidget
	{
		/// <summary>
		/// Shared by all calls. It is created only inside an Invoke delegate and replaced once the
		/// user's form has been disposed.
		/// </summary>
		private static CallWidgetForm widget;

		public static void ShowCall(string direction, string phoneNumber, string callerName = "", bool isExtension = false, string lookupNumber = "")
		{
			// With the setting off or no host window, the card is neither created nor shown.
			if (MySettingsProperty.Settings.showCallWidget && Module1.actapp != null)
			{
				try
				{
					((Control)Module1.actapp).Invoke((Action)delegate
					{
						try
						{
							// A closed form is disposed and cannot be reshown, so a fresh one is
							// built.
							if (widget == null || widget.IsDisposed)
							{
								widget = new CallWidgetForm();
							}
							// The call details are loaded before the form is shown, so it never
							// appears with the previous call's details.
							widget.StartCall(direction, phoneNumber, callerName, isExtension, lookupNumber);
							widget.ShowAnchored();
							widget.RaiseWithoutActivating();
						}
						catch (Exception ex2)
						{
							ProjectData.SetProjectError(ex2);
							ProjectData.ClearProjectError();
						}
					});
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
		}

		public static void UpdateCaller(string direction, string phoneNumber, string callerName, bool isExtension, string lookupNumber = "")
		{
			OnExistingWidget((Action)delegate
			{
				widget.UpdateCaller(direction, phoneNumber, callerName, isExtension, lookupNumber);
			});
		}

		public static void SetAnswered()
		{
			OnExistingWidget((Action)delegate
			{
				widget.SetAnswered();
			});
		}

		public static void SetHold(bool onHold)
		{
			OnExistingWidget((Action)delegate
			{
				widget.SetHold(onHold);
			});
		}

		public static void SetEnded()
		{
			OnExistingWidget((Action)delegate
			{
				widget.SetEnded();
			});
		}

		public static void SetRecording(bool recording)
		{
			OnExistingWidget((Action)delegate
			{
				widget.SetRecording(recording);
			});
		}

		private static void OnExistingWidget(Action action)
		{
			// A quick check on the caller's thread skips the cross-thread Invoke when there is no
			// widget to update.
			if (Module1.actapp != null && widget != null && !widget.IsDisposed)
			{
				try
				{
					((Control)Module1.actapp).Invoke((Action)delegate
					{
						try
						{
							// Checked again because the form may have been closed before the
							// delegate ran.
							if (widget != null && !widget.IsDisposed)
							{
								action.Invoke();
							}
						}
						catch (Exception ex2)
						{
							ProjectData.SetProjectError(ex2);
							ProjectData.ClearProjectError();
						}
					});
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
		}
	}
}
