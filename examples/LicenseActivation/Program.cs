using System;
using System.Windows.Forms;

// Opens the add-on's licence activation form, as the add-on's Register command would.
static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new ValroTix.Lic.ActivationForm());
    }
}
