// Stand-in for the CRM host's image sizes; the value is the edge in pixels.
namespace Act.Shared.Images
{
    public enum ImageSize
    {
        Small = 16,
        X16 = 16
    }
}
