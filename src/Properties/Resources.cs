/*
 * Loads the component's three chart-type icons from PNG files embedded in the assembly; every
 * property read opens the resource stream again and builds a new Bitmap.
 */
using System.Drawing;

namespace GarroTec.Conduit.Properties
{
	/// <summary>The component's icons, embedded as PNG files from Resources/.</summary>
	internal static class Resources
	{
		internal static Bitmap PG_Conduit_Column => Load("PG_Conduit_Column");
		internal static Bitmap PG_Conduit_Bar => Load("PG_Conduit_Bar");
		internal static Bitmap PG_Conduit_LineChart => Load("PG_Conduit_LineChart");

		private static Bitmap Load(string name) =>
			new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("GarroTec.Conduit.Resources." + name + ".png"));
	}
}
