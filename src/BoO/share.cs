/*
 * Static state shared by the background and the playable character: map offset, map size and
 * character position.
 */
namespace BoO {
	using System.Drawing;
	internal class share {
		public static Rectangle map_size = new Rectangle();
		public static Rectangle map_coord = new Rectangle();
		
		public static Rectangle main_char	= new Rectangle(); 
		public static Point main_char_vcoord = new Point();
		public static int main_char_speed;
	}
}
