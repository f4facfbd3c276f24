// Stand-in for the Infragistics.Win embeddable editor event handlers.
using System;

namespace Infragistics.Win
{
    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
    public delegate void EmbeddableClickEventHandler(object sender, EmbeddableClickEventArgs e);
    public delegate void EmbeddableMouseEventHandler(object sender, EmbeddableMouseEventArgs e);
    public delegate void EmbeddableMouseDownEventHandler(object sender, EmbeddableMouseDownEventArgs e);
}
