using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Texts = ScratchPad.Common.Properties.Resources;
using ScratchPad.Common.ViewModel;
using Unity;

namespace ScratchPad.Common
{
    /// <summary>
    /// The scratch-pad window of every edition: the pad's text and a tool bar that sends it as a history, note, call,
    /// meeting or to-do, opens the settings (ApplicationCommands.Properties, handled by the edition) and prints
    /// (ApplicationCommands.Print). The container gives it the view model; the pad is saved when the window closes.
    /// </summary>
    public class WindowBase : Window
    {
        private readonly Button configure = new Button { Content = Texts.Configure, Command = ApplicationCommands.Properties };
        private ScratchPadViewModel scratchPadViewModel;

        public WindowBase()
        {
            Title = Texts.Title;
            Width = 420;
            Height = 320;

            var bar = new ToolBar();
            bar.Items.Add(SendButton(Texts.History, pad => pad.SendHistory()));
            bar.Items.Add(SendButton(Texts.Note, pad => pad.SendNote()));
            bar.Items.Add(SendButton(Texts.Call, pad => pad.SendCall()));
            bar.Items.Add(SendButton(Texts.Meeting, pad => pad.SendMeeting()));
            bar.Items.Add(SendButton(Texts.Todo, pad => pad.SendTodo()));
            bar.Items.Add(configure);
            bar.Items.Add(new Button { Content = Texts.Print, Command = ApplicationCommands.Print });

            var text = new TextBox { AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            text.SetBinding(TextBox.TextProperty, new Binding("Text") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

            var panel = new DockPanel();
            DockPanel.SetDock(bar, Dock.Top);
            panel.Children.Add(bar);
            panel.Children.Add(text);
            Content = panel;
        }

        public IUnityContainer Container { get; set; }

        [Dependency]
        public ScratchPadViewModel ScratchPadViewModel
        {
            get { return scratchPadViewModel; }
            set
            {
                scratchPadViewModel = value;
                DataContext = value;
                configure.Visibility = value != null && value.AllowConfiguration ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && ScratchPadViewModel != null)
            {
                ScratchPadViewModel.Save();
            }
        }

        public void PrintBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                var document = new FlowDocument(new Paragraph(new Run(ScratchPadViewModel.Text)));
                dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, Title);
            }
        }

        public void PrintBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ScratchPadViewModel != null && !string.IsNullOrEmpty(ScratchPadViewModel.Text);
        }

        private Button SendButton(string text, Func<ScratchPadViewModel, bool> send)
        {
            var button = new Button { Content = text };
            button.Click += (sender, e) =>
            {
                if (ScratchPadViewModel != null)
                {
                    send(ScratchPadViewModel);
                }
            };
            return button;
        }
    }
}
