// Stand-in for DevExpress.XtraSplashScreen.SplashFormStartPosition: where a wait form opens.
namespace DevExpress.XtraSplashScreen {
	public enum SplashFormStartPosition { Default, Manual }
}
