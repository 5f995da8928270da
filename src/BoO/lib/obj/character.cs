using BoO.lib.obj.interfaces;
namespace BoO.lib.obj {
	using BoO_Config;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Text;
	using SdlDotNet.Core;
	using SdlDotNet.Graphics;
	using SdlDotNet.Graphics.Sprites;
	using System.IO;
	using System.Xml.XPath;
	using System.Timers;
	using BoO.lib;
	/// <summary>
	/// A character with screen coordinates (_coord) and map coordinates (_vcoord), animated from
	/// one image folder per animation.
	/// </summary>
	internal class character:ICoord {
		protected AnimatedSprite _anim;
		protected string direction;
		protected Point _vcoord;
		protected Point _coord;
		protected string name;
		protected String id;
		protected int hp;
		protected int mp;
		public int speed;
		protected Rectangle _vrec;
		protected Rectangle _rec;
		protected bool playable;
		public Rectangle _tmp_col_check;
		public character(String na, String id, int hp, int mp, int sp, int alpha, bool playable, Point coord) { // character constructor
			name = na;
			this.id = id;
			this.hp = hp;
			this.mp = mp;
			this.speed = sp;
			this.playable = playable;
			// Point is a struct, so both fields get their own copy of coord.
			this._coord = this._vcoord = coord; // screen and map coords both start at the given position
			// now initialize the video animations
			_anim = new AnimatedSprite();
			_anim.Animate = true;
			_anim.Position = _coord;
			if(playable) {
				// Only the playable character sets the shared speed that the background uses for
				// its collision checks.
				share.main_char_speed = speed;
			}
			load_images(alpha);
		}
		private void load_images(int alpha) {
			// here we start with the preparation for the images..
			// now open the char's folder below the char image directory, it holds one folder per animation
			String img_dir;
			img_dir = (Main.PROGRAM_ROOT_PATH) + "/" + Main.char_dir + "/" + this.id;
			// A missing image folder quits the application instead of running with no animations.
			if(!Directory.Exists(img_dir)) {
				Events.QuitApplication();
				return;
			}
			DirectoryInfo di = new DirectoryInfo(img_dir);
			// Each subfolder name becomes an animation name, such as left, right, up, down or
			// stand.
			foreach(DirectoryInfo vdir in di.GetDirectories()) // this will hold the animations. i mean the animations like up down left right button_1 ATTACK and things like that
			{ // now hold all the files for the animations
				SurfaceCollection _sur = new SurfaceCollection();
				string dir_name = vdir.Name;
				DirectoryInfo animdir = new DirectoryInfo(img_dir + "/" + dir_name);
				int counter = 0;
				foreach(FileInfo vanim in animdir.GetFiles()) { // here we hold all the images of the animation..
					// Converting to the screen format once here avoids a conversion on every blit.
					Surface imgfile = new Surface(vanim.FullName);
					Surface imgscreenfmt = imgfile.Convert(SdlDotNet.Graphics.Video.Screen);
					imgfile.Dispose();
					// 255 means opaque, so alpha blending is turned on only below that.
					if(alpha < 255) {
						imgscreenfmt.AlphaBlending = true;
						imgscreenfmt.Alpha = Convert.ToByte(alpha);
					}
					imgscreenfmt.TransparentColor = BoO_Config.Video.transparent_color;
					imgscreenfmt.Transparent = true;
					_sur.Add(imgscreenfmt);
					// Each image but the first is added twice, so 3 files make 5 frames.
					if(counter > 0) {
						// every image but the first is added twice
						_sur.Add(imgscreenfmt);
					}
					counter++;
				}
				Console.WriteLine("Found " + _sur.Count + " Animations for Animation " + dir_name);
				if(_sur.Count > 0) {
					// The delay spreads one run of the animation over about a second, for example
					// 1000 / 5 = 200 ms per frame.
					this.set_anim(dir_name, _sur, 1000 / _sur.Count);
				}
			}
		}
		public void set_anim(string anim, SurfaceCollection surcol, int delay) // provides new animations (up down, left, right, atk_l1) for the character.
		{
			AnimationCollection _animcol = new AnimationCollection();
			_animcol.Add(surcol);
			_animcol.Delay = delay;
			_anim.Animations.Add(anim, _animcol);
		}
		public void set_cur_anim(string anim) // sets the current animation..
		{
			_anim.CurrentAnimation = anim;
			direction = anim;
		}
		public void set_anim(bool anim) {
			_anim.Animate = anim;
		}
		public void move(Dictionary<string, bool> keys) {
			if(keys["left"]) {
				this._tmp_col_check = new Rectangle(new Point(this._vcoord.X - speed, this._vcoord.Y), this._anim.Size);
				// Collision is tested at the map position, since the obstacles are stored in map
				// coordinates.
				if(collision.collide(this._tmp_col_check, level.collides))
				{
					return;
				}
				// The character may not leave the left edge of the screen.
				if(_coord.X - speed < 0) {
					return;
				}
				// The background already scrolled this tick, so the screen position stays fixed
				// and only the map position changes.
				if(BoOevents.events.bg_update == false) // no need to update coords if the map is moving
				{
					update_coord(-speed, 0); // i want the playable char in the middle of the screen
				}
				update_vcoord(-speed, 0); // and send the playable char to the middle
				if(direction != "left") {
					set_cur_anim("left"); // update pic of char
				}
			} else if(keys["right"]) {
				this._tmp_col_check = new Rectangle(new Point(this._vcoord.X + speed, this._vcoord.Y), this._anim.Size);
				if(collision.collide(this._tmp_col_check, level.collides))
				{
					return;
				}
				// The right edge of the sprite may not pass the screen width.
				if(_coord.X + speed + _anim.Rectangle.Width > BoO_Config.Video.res_h) {
					return;
				}
				if(BoOevents.events.bg_update == false) // no need to update coords if the map is moving
				{
					update_coord(speed, 0); // i want the playable char in the middle of the screen
				}
				update_vcoord(speed, 0); // and send the playable char to the middle
				if(direction != "right") {
					set_cur_anim("right"); // update pic of char
				}
			} else if(keys["up"]) {
				this._tmp_col_check = new Rectangle(new Point(this._vcoord.X, this._vcoord.Y - this.speed), this._anim.Size);
				if(collision.collide(this._tmp_col_check, level.collides))
				{
					return;
				}
				if(_coord.Y - speed < 0) {
					return;
				}
				if(BoOevents.events.bg_update == false) // no need to update coords if the map is moving
				{
					update_coord(0, -speed); // i want the playable char in the middle of the screen
				}
				// The map position stays at zero or above.
				if(_vcoord.Y - speed >= 0) {
					update_vcoord(0, -speed); // i want the playable char in the middle of the screen
				}
				if(direction != "up") {
					set_cur_anim("up"); // update pic of char
				}
			} else if(keys["down"]) {
				this._tmp_col_check = new Rectangle(new Point(this._vcoord.X, this._vcoord.Y + this.speed), this._anim.Size);
				if(collision.collide(this._tmp_col_check, level.collides))
				{
					return;
				}
				if(_coord.Y + speed + _anim.Rectangle.Height > BoO_Config.Video.res_v) {
					return;
				}
				if(BoOevents.events.bg_update == false) // no need to update coords if the map is moving
				{
					update_coord(0, speed); // i want the playable char in the middle of the screen
				}
				// The bottom of the character stays inside the map height.
				if(_vcoord.Y + speed + _anim.Rectangle.Height <= share.map_size.Height) {
					update_vcoord(0, speed); // i want the playable char in the middle of the screen
				}
				if(direction != "down") {
					set_cur_anim("down"); // update pic of char
				}
			} else if(direction != "stand") // char is not moving update the animation to stand
			{
				set_cur_anim("stand");
			}
			if(keys["button_1"]) {
				Console.WriteLine("button_1 pressed");
			}
			// sync sprite coords and this coords...
			_anim.Position = _coord;
			// The background reads these shared values on the next tick for its scroll and
			// collision checks.
			if(playable) {
				share.main_char = _anim.Rectangle;
				share.main_char_vcoord = _vcoord;
			}
		}
		public void render() {
			// The character is drawn at screen coordinates, not map coordinates.
			SdlDotNet.Graphics.Video.Screen.Blit(_anim, _coord);
		}
		// provide handy update methods for the coords :)
		public void update_coord(int x, int y) {
			_coord.X += x;
			_coord.Y += y;
			if(_anim != null) {
				_rec = new Rectangle(_coord, _anim.Size);
			}
		}
		public void update_coord(Point p) {
			update_coord(p.X, p.Y);
		}
		public void update_vcoord(int x, int y) {
			_vcoord.X += x;
			_vcoord.Y += y;
			if(_anim != null) {
				_vrec = new Rectangle(_vcoord, _anim.Size);
			}
		}
		public void update_vcoord(Point p) {
			update_vcoord(p.X, p.Y);
		}
		/// <summary>
		/// Sets a coordinate outright instead of adding to it.
		/// </summary>
		public void sett_coord(int x, int y) {
			_coord.X = x;
			_coord.Y = y;
			if(_anim != null) {
				_rec = new Rectangle(_coord, _anim.Size);
			}
		}
		public void sett_coord(Point p) {
			sett_coord(p.X, p.Y);
		}
		public void sett_vcoord(int x, int y) {
			_vcoord.X = x;
			_vcoord.Y = y;
			if(_anim != null) {
				_vrec = new Rectangle(_vcoord, _anim.Size);
			}
		}
		public void sett_vcoord(Point p) {
			sett_vcoord(p.X, p.Y);
		}
		// define getter methode for playablechar's coords.
		public Point coord {
			get {
				return this._coord;
			}
		}
		public Point vcoord {
			get {
				return this._vcoord;
			}
		}
		public Rectangle rec {
			get {
				return this._rec;
			}
		}
		public Rectangle vrec {
			get {
				return this._vrec;
			}
		}
	}
}
