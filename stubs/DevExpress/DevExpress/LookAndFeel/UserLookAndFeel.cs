// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel: a control's own look, or the default one.
namespace DevExpress.LookAndFeel {
	public class UserLookAndFeel {
		public UserLookAndFeel() { UseDefaultLookAndFeel = true; }
		public LookAndFeelStyle Style { get; set; }
		public bool UseDefaultLookAndFeel { get; set; }
	}
}
