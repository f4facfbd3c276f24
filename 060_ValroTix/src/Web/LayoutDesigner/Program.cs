namespace ValroTix.Web.LayoutDesigner
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Starts the layout designer: its wizard form, until it is closed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
