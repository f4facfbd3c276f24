/*
 * Carries one mouse message as a read-only value: the buttons, the kind of message and a point.
 * The constructor sets every field, and the getters only read them back.
 */
using System.Windows.Forms;

namespace Infragistics.Win
{
	public struct MouseMessageInfo
	{
		private MouseButtons buttons;
		private MouseMessageType mouseMessageType;
		/// <summary>
		/// No conversion is applied to x and y. The scroll-timer ticks pass client coordinates from
		/// PointToClient, which ShouldStartDrag then compares with the stored press point.
		/// </summary>
		private int x;
		private int y;

		public MouseMessageInfo (MouseButtons     buttons,
			MouseMessageType mouseMessageType,
			int              x,
			int              y)
		{
			this.buttons           = buttons;
			this.mouseMessageType  = mouseMessageType;
			this.x                 = x;
			this.y                 = y;
		}

		public System.Windows.Forms.MouseButtons Buttons
		{
			get
			{
				return this.buttons;
			}
		}

		public MouseMessageType MouseMessageType
		{
			get
			{
				return this.mouseMessageType;
			}
		}

		public int X
		{
			get
			{
				return this.x;
			}
		}

		public int Y
		{
			get
			{
				return this.y;
			}
		}
	}
}
