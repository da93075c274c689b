/*
 * Event data that carries one integer item, which starts at zero.
 */
using System;

namespace IxsaVan.DalrotroView{
	public class DalrotroViewEventArgs : EventArgs
	{
		public int Item = 0;
	}
}
