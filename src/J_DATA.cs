/*
 * Shape of the JSON argument: target port and decimal character codes.
 */
using System.Collections.Generic;

namespace BarCodeLibrary
{
	class J_DATA
	{
		public string Port { get; set; }
		public string Printer { get; set; }
		public IList<string> Esc { get; set; }
	}
}
