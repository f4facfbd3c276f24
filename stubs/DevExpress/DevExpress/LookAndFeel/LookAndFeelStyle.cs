// Stand-in for DevExpress.LookAndFeel.LookAndFeelStyle: the drawing styles of controls.
namespace DevExpress.LookAndFeel {
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Skin }
}
