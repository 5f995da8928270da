/*
 * Screen settings: the window size in pixels, the fullscreen flag, and the colour drawn as
 * transparent.
 */
namespace BoO_Config {
	using System.Drawing;
	internal class Video {
		public static bool fullscreen = false;
		public static int res_h = 800, res_v = 600;
		public static Color transparent_color = Color.FromArgb(255, 153, 255);
		public static Color[,] transparent_color_a = new Color[1,1] { { transparent_color } };
	}
}
