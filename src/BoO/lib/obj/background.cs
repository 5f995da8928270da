using BoO.lib;
namespace BoO.lib.obj {
	using BoO_Config;
	using System.Collections.Generic;
	using System.Drawing;
	using SdlDotNet.Core;
	using SdlDotNet.Graphics;
	using SdlDotNet.Graphics.Sprites;
	using System.Xml.XPath;
	using System.Timers;
	/// <summary>
	/// Scrolling map that draws an 800x600 window of a larger surface, the window given by slice.
	/// </summary>
	internal class background {
		private Surface _sur;
		private int[] slice;
		private int scrolling_speed;

		public Rectangle _tmp_col_check;
		
		public background(Surface s, int ss) {
			_sur = s;
			_sur.TransparentColor = BoO_Config.Video.transparent_color;
			_sur.Transparent = true;
			scrolling_speed = ss;
			// slice holds left, right, top and bottom of the visible window on the map surface,
			// all in map pixels.
			slice = new int[4] {0, BoO_Config.Video.res_h, 0, BoO_Config.Video.res_v};
		}
		
		public void move(Dictionary<string, bool> keys) {
			if(keys["left"]) {
				// The test box sits at the character's map position moved one step, so the map
				// stops before the character walks into an obstacle.
				_tmp_col_check = new Rectangle(new Point(share.main_char_vcoord.X - share.main_char_speed, share.main_char_vcoord.Y), share.main_char.Size);
				if(collision.collide(_tmp_col_check, level.collides)) {
					return;
				}
				if(slice[0] - scrolling_speed >= 0) { // okay... we can move left. so let's check where the playable character is
					Point middle = calc.get_middle(share.main_char); // now calc it.
					// Scrolls only while the character is at or left of the screen middle, so it
					// walks freely near the map edges and stays centered otherwise.
					if(middle.X <= BoO_Config.Video.res_h >> 1) { // right >> is a bitshift to the right so in this case we just divide by two
						slice[0] -= scrolling_speed;
						slice[1] -= scrolling_speed;
						BoOevents.events.bg_update = true;
					}
				}
			} else if(keys["right"]) {
				_tmp_col_check = new Rectangle(new Point(share.main_char_vcoord.X + share.main_char_speed, share.main_char_vcoord.Y), share.main_char.Size);
				if(collision.collide(_tmp_col_check, level.collides)) {
					return;
				}
				// The right edge of the window may not pass the width of the map surface.
				if(slice[1] + scrolling_speed <= _sur.Width) { // okay... we can move right. so let's check where the playable character is
					Point middle = calc.get_middle(share.main_char); // now calc it.
					if(middle.X >= BoO_Config.Video.res_h >> 1) { // right >> is a bitshift to the right so in this case we just divide by two
						slice[0] += scrolling_speed;
						slice[1] += scrolling_speed;
						BoOevents.events.bg_update = true;
					}
				}
			} else if(keys["up"]) {
				_tmp_col_check = new Rectangle(new Point(share.main_char_vcoord.X, share.main_char_vcoord.Y - share.main_char_speed), share.main_char.Size);
				if(collision.collide(_tmp_col_check, level.collides)) {
					return;
				}
				if(slice[2] - scrolling_speed >= 0) { // okay... we can move up. so let's check where the playable character is
					Point middle = calc.get_middle(share.main_char); // now calc it.
					if(middle.Y <= BoO_Config.Video.res_v >> 1) { // right >> is a bitshift to the right so in this case we just divide by two
						slice[2] -= scrolling_speed;
						slice[3] -= scrolling_speed;
						BoOevents.events.bg_update = true;
					}
				}
			} else if(keys["down"]) {
				_tmp_col_check = new Rectangle(new Point(share.main_char_vcoord.X, share.main_char_vcoord.Y + share.main_char_speed), share.main_char.Size);
				if(collision.collide(_tmp_col_check, level.collides)) {
					return;
				}
				if(slice[3] + scrolling_speed <= _sur.Height) { // okay... we can move down. so let's check where the playable character is
					// This is the same middle test as for the other directions, done without a
					// local.
					if(calc.get_middle(share.main_char).Y >= BoO_Config.Video.res_v >> 1) { // right >> is a bitshift to the right so in this case we just divide by two
						slice[2] += scrolling_speed;
						slice[3] += scrolling_speed;
						BoOevents.events.bg_update = true;
					}
				}
			}
            // Other objects read this window to turn their map coordinates into screen
            // coordinates.
            share.map_coord = new Rectangle(this.slice[0], this.slice[2], this.slice[1], this.slice[3]);
		}
		public void render() {
			// The third and fourth values passed here are the right and bottom edges, not width
			// and height.
			SdlDotNet.Graphics.Video.Screen.Blit(_sur, new Point(0, 0), new Rectangle(this.slice[0], this.slice[2], this.slice[1], this.slice[3]));
		}
		public Surface surface {
			get {
				return _sur;
			}
		}
	}
}
