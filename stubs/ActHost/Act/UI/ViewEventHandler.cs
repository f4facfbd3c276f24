// Stand-in for the CRM desktop program's view event handler.
namespace Act.UI
{
    public delegate void ViewEventHandler(object sender, ViewEventArgs e);
}
