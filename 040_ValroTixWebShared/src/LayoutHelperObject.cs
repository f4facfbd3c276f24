/*
 * Pairs a web control with an X and Y position, both starting at zero, and gives each instance its
 * own identifier.
 */
using System;
using System.Web.UI;

namespace ValroTix.Web.Shared
{
	public partial class LayoutHelperObject
	{
		private int _x = 0;
		private int _y = 0;
		private Control _control = null;
		private Guid _id;

		public int PositionX
		{
			get { return _x; }
			set { _x = value; }
		}
		public int PositionY
		{
			get { return _y; }
			set { _y = value; }
		}
		public Control LayoutItem
		{
			get { return _control; }
			set { _control = value; }
		}
		public Guid ID
		{
			get { return _id; }
			private set { _id = value; }
		}

		public LayoutHelperObject()
		{
			Constructor(this);
			// The identifier is assigned after Constructor runs, and its setter is private, so
			// only this constructor sets it.
			ID = Guid.NewGuid();
		}
	}
}
