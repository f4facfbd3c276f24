// Stand-in for the CRM web program's tab provider: a plug-in's callback that names a layout tab and its page.
namespace Act.Web.Framework
{
    public delegate bool CustomTabProvider(ACTSessionManager session, out string name, out string url);
}
