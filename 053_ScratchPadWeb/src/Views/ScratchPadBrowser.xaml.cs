/*
 * Window code-behind that only loads the components defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScratchPadWeb.Views
{
    public partial class ScratchPadBrowser : Window
    {
        public ScratchPadBrowser()
        {
            InitializeComponent();
        }
    }
}
