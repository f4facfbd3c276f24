// Stand-in for the Infragistics.Win interface of a control that hands its embeddable editor to hosts.
namespace Infragistics.Win
{
    public interface IProvidesEmbeddableEditor
    {
        EmbeddableEditorBase Editor { get; }
    }
}
