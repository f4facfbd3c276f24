/*
 * Holds session key strings as constants; the two licensing keys share one prefix and the third
 * uses another.
 */
namespace ValroTix.Web.Shared
{
	public static class SessionVariables
	{
		//Used for licensing
		public const string EVLEVANSerial = @"EVLEVANSerial.EVLEVANSerialObject";
		public const string Framework = @"EVLEVANSerial.FrameworkReference";

		public const string ACTSESSION = @"BRADEVIO.ACTSESSIONREF";
	}
}
