/*
 * COM-visible add-in entry class, identified to COM by its ProgId and Guid attributes. The
 * constructor passes the shared service provider and the ProgID to the base Connect. The COM
 * register and unregister hooks pass the same ProgID, together with the resource name and
 * description, to the base helpers.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Web;
using Act.Outlook.Service.Shared;
using Act.Outlook.Addin.Shared;

namespace DalviDorAPFW
{
	/// <summary>
	/// The object for implementing an Add-in.
	/// </summary>
    [ProgId(PROG_ID)]
    [Guid("5EFD9B6A-DBC9-4B76-ACCC-42D4BEDD5E7A")]
	public class Connect : Act.Outlook.Addin.Shared.Connect
	{
        #region Constants
		/// <summary>
		/// The same constant feeds the ProgId attribute, the base constructor and both registration
		/// hooks, so they stay in step.
		/// </summary>
		public const String PROG_ID = "DalviDorAPFW.Connect";
        #endregion//Constants

        #region Constructors

		public Connect() : base(Services.GetServiceProvider(), PROG_ID, true)
		{
		}

		#endregion//Constructors

        #region Methods //(alphabetical order)

        /// <summary>
        /// Called by COM registration tooling, not by add-in code.
        /// </summary>
        [ComRegisterFunction]
        internal static void Register(Type type)
        {
            Connect.COMHelper_Register(type, PROG_ID, GlobalResources.COMAddinName, GlobalResources.COMAddinDescription);
        }

        [ComUnregisterFunction]
        internal static void Unregister(Type type)
        {
            Connect.COMHelper_Unregister(type, PROG_ID);
        }


        #endregion //Methods
    }

}
