// Stand-in for the XtendedMenu library (an owner-drawn menu item): a plain MenuItem, used for
// the entries that child windows append to the main window's Window menu.
using System;
using System.Windows.Forms;

namespace XtendedMenu
{
	public class XtendedMenuItem : MenuItem
	{
		public XtendedMenuItem(string f_pStrText, EventHandler f_onClick) : base(f_pStrText, f_onClick)
		{
		}
	}
}
