/*
 * A map object drawn from an animated sprite that keeps a fixed map position in _coord. Each move
 * call derives its screen position _vcoord from the scroll offset in share.map_coord. When built
 * with collide true, move also adds its map-space rectangle to level.collides, so the collision
 * checks against that list include it.
 */
using BoO.lib.obj.interfaces;
namespace BoO.lib.obj {
	using BoO_Config;
	using System.Collections.Generic;
	using System.Drawing;
	using SdlDotNet.Core;
	using SdlDotNet.Graphics;
	using SdlDotNet.Graphics.Sprites;
	using System.Xml.XPath;
	using System.Timers;
	using BoO.lib;
	internal class objAbove:ICoord {
		protected AnimatedSprite _anim;
		protected Point _vcoord;
		protected Point _coord;
		protected Rectangle _vrec;
		protected Rectangle _rec;
		protected bool collide;
		protected string _cur_anim;
		/// <summary>
		/// _anim is still null here, so sett_coord and sett_vcoord set the points but leave _rec
		/// and _vrec empty until a later call.
		/// </summary>
		public objAbove(bool c, Point vc) {
			collide = c;
			sett_coord(vc);
			sett_vcoord(vc);
			this._anim = new AnimatedSprite();
			this._anim.Position = this._vcoord;
		}
		public void set_anim(string anim, SurfaceCollection surcol, int delay) {
			AnimationCollection _animcol = new AnimationCollection();
			_animcol.Add(surcol);
			_animcol.Delay = delay;
			_anim.Animations.Add(anim, _animcol);
		}
		public void set_cur_anim(string anim) // sets the current animation..
		{
			_anim.CurrentAnimation = anim;
			_cur_anim = anim;
		}
		public void set_anim(bool anim) {
			_anim.Animate = anim;
		}
		public void move(Dictionary<string, bool> keys) {
			// Screen position is the map position minus the scroll offset, so coord (500,300) with
			// map_coord at (200,100) gives (300,200).
			this.sett_vcoord(_coord.X - share.map_coord.X, _coord.Y - share.map_coord.Y);
			this._anim.Position = this._vcoord;
			if(collide) {
				// This runs on every move call and adds a fresh rectangle each time.
				level.collides.Add(new Rectangle(_coord, this._anim.Size));
			}
		}
		public void render() {
			SdlDotNet.Graphics.Video.Screen.Blit(_anim, _vcoord);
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
		// define getter methode for the object's coords.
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
