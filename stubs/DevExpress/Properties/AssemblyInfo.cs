// Stand-in for the vendor assemblies' attributes: they see each other's internal members.
using System.Runtime.CompilerServices;
[assembly: InternalsVisibleTo("DevExpress.Web.ASPxRichEdit")]
