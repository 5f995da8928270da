// stubs/SdlDotNet: the project's replacement of SdlDotNet's event loop and keyboard events, with only
// the members that src/ calls, handing on to Tao.Sdl and SDL 1.2.
namespace SdlDotNet.Core {
	using System;
	using Tao.Sdl;
	using SdlDotNet.Input;

	public class TickEventArgs : EventArgs {
	}

	public class QuitEventArgs : EventArgs {
	}

	public static class Events {
		static int _fps = 30;
		static bool _quit;

		public static event EventHandler<KeyboardEventArgs> KeyboardDown;
		public static event EventHandler<KeyboardEventArgs> KeyboardUp;
		public static event EventHandler<TickEventArgs> Tick;
		public static event EventHandler<QuitEventArgs> Quit;

		public static int Fps {
			set { _fps = value; }
		}

		/// <summary>
		/// Hands on SDL's events and raises Tick Fps times a second until QuitApplication.
		/// </summary>
		public static void Run() {
			Sdl.SDL_Event _event;
			while (!_quit) {
				int _start = Sdl.SDL_GetTicks();
				while (!_quit && Sdl.SDL_PollEvent(out _event) != 0) {
					if (_event.type == Sdl.SDL_KEYDOWN && KeyboardDown != null)
						KeyboardDown(null, new KeyboardEventArgs(_event.key.keysym.scancode));
					else if (_event.type == Sdl.SDL_KEYUP && KeyboardUp != null)
						KeyboardUp(null, new KeyboardEventArgs(_event.key.keysym.scancode));
					else if (_event.type == Sdl.SDL_QUIT && Quit != null)
						Quit(null, new QuitEventArgs());
				}
				if (_quit)
					break;
				if (Tick != null)
					Tick(null, new TickEventArgs());
				int _wait = 1000 / _fps - (Sdl.SDL_GetTicks() - _start);
				if (_wait > 0)
					Sdl.SDL_Delay(_wait);
			}
			Sdl.SDL_Quit();
		}

		public static void QuitApplication() {
			_quit = true;
		}
	}
}

namespace SdlDotNet.Input {
	using System;
	using System.Collections.Generic;

	public class KeyboardEventArgs : EventArgs {
		/// <summary>
		/// SDL 1.2 on X11 reports X keycodes: the main keys are the PC scan code plus 8, the
		/// cursor block has codes of its own.
		/// </summary>
		static Dictionary<int, int> x11_extended = new Dictionary<int, int> {
			{110, 71}, {111, 72}, {112, 73}, {113, 75}, {114, 77}, {115, 79}, {116, 80}, {117, 81}, {118, 82}, {119, 83}
		};
		int _scancode;

		internal KeyboardEventArgs(byte keycode) {
			if (x11_extended.ContainsKey(keycode))
				_scancode = x11_extended[keycode];
			else
				_scancode = keycode - 8;
		}

		/// <summary>
		/// The PC keyboard's scan code: Esc 1, A 30, Up 72, Left 75, Right 77, Down 80.
		/// </summary>
		public int Scancode {
			get { return _scancode; }
		}
	}
}

namespace SdlDotNet.Audio {
	/// <summary>
	/// src/ imports this namespace and uses nothing of it; this type only makes it exist.
	/// </summary>
	internal class audio {
	}
}
