// Stand-in for the Infragistics.Win interface for a provider of an image-and-text element's image, text and layout.
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
    public interface IUIElementImageAndTextProvider
    {
        string GetText(ImageAndTextUIElement element);
        Image GetImage(ImageAndTextUIElement element);
        Size GetPadding(ImageAndTextUIElement element);
        Size GetImagePadding(ImageAndTextUIElement element);
        Size GetTextPadding(ImageAndTextUIElement element);
        Size GetScaledImageSize(ImageAndTextUIElement element);
        TextPlacement GetTextPlacement(ImageAndTextUIElement element);
        HotkeyPrefix HotkeyPrefix(ImageAndTextUIElement element);
        ScaleImage ScaleImage(ImageAndTextUIElement element);
        bool IsMultiLine(ImageAndTextUIElement element);
        bool IsVertical(ImageAndTextUIElement element);
        bool ReserveShadowSpace(ImageAndTextUIElement element);
        bool RotateText(ImageAndTextUIElement element);
        bool ShadowImage(ImageAndTextUIElement element);
        bool UseTextPlacement(ImageAndTextUIElement element);
        bool WrapText(ImageAndTextUIElement element);
        void AdjustImageDisplayRect(ImageAndTextUIElement element, ref Rectangle displayRect);
        void AdjustTextDisplayRect(ImageAndTextUIElement element, ref Rectangle displayRect);
    }
}
