// Stand-in for namespaces of the library's other assemblies that files name in a using line and take nothing from.
namespace Infragistics.Win.Layout { }
namespace Infragistics.Win.UltraWinGrid { }
namespace Infragistics.Win.InternalUtilities { }
namespace Infragistics.Win.EmbeddableEditors { }
namespace Infragistics.Win.UltraWinSchedule.UltraCalendarCommon { }
namespace Infragistics.Win.UltraWinSchedule.TimeZoneSupport { }
namespace Infragistics.Win.UltraWinSchedule.InternalUtilities { }
namespace Infragistics.Win.UltraWinSchedule.EditorLibraryExports { }
namespace Infragistics.Win.UltraWinSchedule.CalendarCoreEvent { }
namespace Infragistics.Win.UltraWinSchedule.Design { }
