// Stand-in for the CRM desktop program's button (menu or toolbar item that runs a command).
using System;
using System.Drawing;

namespace Act.UI.Core
{
    public class CommandBarButton : CommandBarControl
    {
        public CommandBarButton(string text, string toolTipText, EventHandler click, string command, Image image, Image disabledImage)
            : base(text, command)
        {
            ToolTipText = toolTipText;
            Image = image;
            if (click != null) Click += (s, e) => click(s, e);
        }

        public CommandBarButton(string text, string toolTipText, EventHandler click, string command, string imageName)
            : this(text, toolTipText, click, command, (Image)null, (Image)null)
        {
        }

        public CommandBarButton(string text, string toolTipText, EventHandler click, string command)
            : this(text, toolTipText, click, command, (Image)null, (Image)null)
        {
        }
    }
}
