// Stand-in for the schedule library's shared string customizer: the one ResourceCustomizer its Resources class hands out and SR reads first.
using Infragistics.Shared;

internal class ResourceCustomizerLocator
{
    internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}
