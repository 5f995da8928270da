// stubs/SdlDotNet: the project's replacement of SdlDotNet's sprites, with only the members that src/
// calls; a sprite is a surface (an animation's current frame, or rendered text) at a position.
namespace SdlDotNet.Graphics.Sprites {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using SdlDotNet.Graphics;

	public abstract class Sprite {
		Point _position;

		public abstract Surface Surface { get; }

		public Point Position {
			get { return _position; }
			set { _position = value; }
		}

		public Size Size {
			get { return Surface == null ? Size.Empty : Surface.Rectangle.Size; }
		}

		public Rectangle Rectangle {
			get { return new Rectangle(_position, Size); }
		}

		public int Width {
			get { return Size.Width; }
		}
	}

	/// <summary>
	/// The frames of one animation, each shown Delay milliseconds.
	/// </summary>
	public class AnimationCollection : List<Surface> {
		int _delay;

		public void Add(SurfaceCollection surfaces) {
			AddRange(surfaces);
		}

		public int Delay {
			get { return _delay; }
			set { _delay = value; }
		}
	}

	/// <summary>
	/// Shows the current animation's frames in turn while Animate is true, one each Delay
	/// milliseconds from the moment the animation was chosen.
	/// </summary>
	public class AnimatedSprite : Sprite {
		Dictionary<string, AnimationCollection> _animations = new Dictionary<string, AnimationCollection>();
		string _current;
		bool _animate;
		int _start = Environment.TickCount;
		int _frame;

		public Dictionary<string, AnimationCollection> Animations {
			get { return _animations; }
		}

		public string CurrentAnimation {
			set {
				_current = value;
				_start = Environment.TickCount;
				_frame = 0;
			}
		}

		public bool Animate {
			set { _animate = value; }
		}

		public override Surface Surface {
			get {
				if (_current == null)
					return null;
				AnimationCollection _anim = _animations[_current];
				if (_anim.Count == 0)
					return null;
				if (_animate && _anim.Delay > 0)
					_frame = (int)((uint)(Environment.TickCount - _start) / (uint)_anim.Delay % (uint)_anim.Count);
				return _anim[_frame % _anim.Count];
			}
		}
	}

	public class TextSprite : Sprite {
		Surface _sur;

		public TextSprite(string text, SdlDotNet.Graphics.Font font) {
			_sur = font.render(text, Color.White);
		}

		public override Surface Surface {
			get { return _sur; }
		}
	}
}
