namespace BoO.lib {
	using BoO_Config;
	using BoO.lib.obj;
	using System.Collections.Generic;
	using System.Drawing;
	using SdlDotNet.Core;
	using SdlDotNet.Graphics;
	using SdlDotNet.Graphics.Sprites;
	using System.Xml.XPath;
	using System.Timers;
	internal class collision {
		// simple rectangle overlay
		public static bool collide(Rectangle rec1, Rectangle rec2) {
            // make the collision just 20px high.
            rec1 = new Rectangle(new Point(rec1.X, rec1.Y + rec1.Height - 20), new Size(rec1.Width, 20));
			if(rec1.IntersectsWith(rec2)){
				return true;
			}
			return false;
		}
		// check if rectangle rec1 collides with anything in the list of rectangles rec2
		public static bool collide(Rectangle rec1, List<Rectangle> rec2) {
			for(int i = 0; i < rec2.Count; i++) {
				if(collide(rec1, rec2[i])) {
					return true;
				}
			}
			return false;
		}
		public static obj.objInteractive collide_with_objInteractive(Rectangle vrec) {
			obj.objInteractive o = null;
			// Checks every interactive object and returns the last one that overlaps vrec, or null
			// when none does.
			foreach(string key in obj.level._interact_images.Keys) {
				if(obj.level._interact_images[key].vrec.IntersectsWith(vrec)) {
					o = obj.level._interact_images[key];
				}
			}
			return o;
		}
	}
}
