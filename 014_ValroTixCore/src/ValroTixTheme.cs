/*
 * Lists the eight skins, with Default as the zero value.
 */
namespace ValroTix.Core
{
    // Skin type
    public enum ValroTixTheme
    {
        Default,
        Dark,
        Grey,
        Blue,
        Green,
        Silver,
        Caramel,
        Classic
    }
}
