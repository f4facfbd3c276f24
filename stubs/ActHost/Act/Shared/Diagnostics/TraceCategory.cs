// Stand-in for the CRM host's trace categories: the areas a trace line belongs to.
namespace Act.Shared.Diagnostics
{
    public enum TraceCategory
    {
        All, Application, Assert, Combo, CombosAndGrids, ControlLayout, Controls, ControlsMessages, Debug, Default,
        Design, DoesNotTakeFocus, Drawing, Editors, EmbeddableEditor, Error, Exception, ExceptionLogging, Focus,
        Framework, GOTFOCUS, General, IGSerialization, Infragistics, LicenseManagement, MaskedEdit, Misc, Native,
        Reporting, Schedule, Scheduling, SelectedDateRanges, ToolTip, UIElements, UI_CONTROLS_AND_EDITORS,
        UltraControlChangeNotification, UltraWinSchedule_UltraCalendarInfo, UserInterface, Util, ValueList, Win,
        Workarounds
    }
}
