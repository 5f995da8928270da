// stubs/SdlDotNet: the project's replacement of SdlDotNet's graphics (the window, surfaces, fonts),
// with only the members that src/ calls. Each hands on to Tao.Sdl and SDL 1.2, SDL_image and SDL_ttf.
namespace SdlDotNet.Graphics {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using Tao.Sdl;
	using SdlDotNet.Graphics.Sprites;

	public static class Video {
		static Surface _screen;

		public static Surface SetVideoMode(int width, int height, int bpp, bool resizable, bool openGL, bool fullscreen, bool hardware, bool frame) {
			if (Sdl.SDL_WasInit(Sdl.SDL_INIT_VIDEO) == 0 && Sdl.SDL_Init(Sdl.SDL_INIT_VIDEO) != 0)
				throw new Exception(Sdl.SDL_GetError());
			int _flags = hardware ? Sdl.SDL_HWSURFACE : Sdl.SDL_SWSURFACE;
			if (resizable) _flags |= Sdl.SDL_RESIZABLE;
			if (openGL) _flags |= Sdl.SDL_OPENGL;
			if (fullscreen) _flags |= Sdl.SDL_FULLSCREEN;
			if (!frame) _flags |= Sdl.SDL_NOFRAME;
			IntPtr _handle = Sdl.SDL_SetVideoMode(width, height, bpp, _flags);
			if (_handle == IntPtr.Zero)
				throw new Exception(Sdl.SDL_GetError());
			_screen = new Surface(_handle);
			return _screen;
		}

		public static Surface Screen {
			get { return _screen; }
		}

		public static string WindowCaption {
			set { Sdl.SDL_WM_SetCaption(value, value); }
		}
	}

	/// <summary>
	/// An SDL_Surface. Tao.Sdl declares SDL_Surface with pack 4, which misreads it on 64-bit
	/// machines, so its fields are read at their native offsets.
	/// </summary>
	public class Surface : IDisposable {
		IntPtr _handle;
		bool _alpha_blending;
		byte _alpha = 255;
		bool _transparent;
		Color _transparent_color = Color.Black;

		internal Surface(IntPtr handle) {
			if (handle == IntPtr.Zero)
				throw new Exception(Sdl.SDL_GetError());
			_handle = handle;
		}

		public Surface(string file) : this(SdlImage.IMG_Load(file)) {
		}

		public Surface(Surface surface) : this(Sdl.SDL_ConvertSurface(surface.Handle, surface.format, surface.flags)) {
		}

		public IntPtr Handle {
			get { return _handle; }
		}

		/// <summary>
		/// Frees the native surface.
		/// </summary>
		public void Dispose() {
			Sdl.SDL_FreeSurface(_handle);
		}

		int flags {
			get { return Marshal.ReadInt32(_handle, 0); }
		}

		IntPtr format {
			get { return Marshal.ReadIntPtr(_handle, 8); }
		}

		public int Width {
			get { return Marshal.ReadInt32(_handle, 16); }
		}

		public int Height {
			get { return Marshal.ReadInt32(_handle, 20); }
		}

		public Rectangle Rectangle {
			get { return new Rectangle(0, 0, Width, Height); }
		}

		public Surface Convert(Surface surface) {
			return new Surface(Sdl.SDL_ConvertSurface(_handle, surface.format, Sdl.SDL_SWSURFACE));
		}

		public bool AlphaBlending {
			set { _alpha_blending = value; set_alpha(); }
		}

		public byte Alpha {
			set { _alpha = value; set_alpha(); }
		}

		void set_alpha() {
			Sdl.SDL_SetAlpha(_handle, _alpha_blending ? Sdl.SDL_SRCALPHA : 0, _alpha);
		}

		public Color TransparentColor {
			set { _transparent_color = value; set_color_key(); }
		}

		public bool Transparent {
			set { _transparent = value; set_color_key(); }
		}

		void set_color_key() {
			Sdl.SDL_SetColorKey(_handle, _transparent ? Sdl.SDL_SRCCOLORKEY : 0, map(_transparent_color));
		}

		int map(Color c) {
			return Sdl.SDL_MapRGB(format, c.R, c.G, c.B);
		}

		/// <summary>
		/// A new surface of the same pixel format holding a copy of that area's pixels.
		/// </summary>
		public Surface CreateSurfaceFromClipRectangle(Rectangle clip) {
			IntPtr _format = format;
			Surface _sur = new Surface(Sdl.SDL_CreateRGBSurface(Sdl.SDL_SWSURFACE, clip.Width, clip.Height, Marshal.ReadByte(_format, 8),
				Marshal.ReadInt32(_format, 20), Marshal.ReadInt32(_format, 24), Marshal.ReadInt32(_format, 28), Marshal.ReadInt32(_format, 32)));
			Sdl.SDL_Rect _src = rect(clip);
			Sdl.SDL_Rect _dst = rect(_sur.Rectangle);
			Sdl.SDL_BlitSurface(_handle, ref _src, _sur.Handle, ref _dst);
			return _sur;
		}

		/// <summary>
		/// Writes colours[x, y] to the pixel at point plus (x, y).
		/// </summary>
		public void SetPixels(Point point, Color[,] colors) {
			for (int _x = 0; _x < colors.GetLength(0); _x ++) {
				for (int _y = 0; _y < colors.GetLength(1); _y ++) {
					Sdl.SDL_Rect _r = new Sdl.SDL_Rect((short)(point.X + _x), (short)(point.Y + _y), 1, 1);
					Sdl.SDL_FillRect(_handle, ref _r, map(colors[_x, _y]));
				}
			}
		}

		public void Blit(Surface source) {
			Blit(source, new Point(0, 0), source.Rectangle);
		}

		public void Blit(Surface source, Point destination, Rectangle sourceRectangle) {
			Sdl.SDL_Rect _src = rect(sourceRectangle);
			Sdl.SDL_Rect _dst = new Sdl.SDL_Rect((short)destination.X, (short)destination.Y, 0, 0);
			Sdl.SDL_BlitSurface(source.Handle, ref _src, _handle, ref _dst);
		}

		public void Blit(Sprite sprite) {
			Blit(sprite, sprite.Position);
		}

		public void Blit(Sprite sprite, Point destination) {
			Surface _sur = sprite.Surface;
			if (_sur != null)
				Blit(_sur, destination, _sur.Rectangle);
		}

		/// <summary>
		/// Shows the frame drawn on the screen.
		/// </summary>
		public void Update() {
			Sdl.SDL_Flip(_handle);
		}

		static Sdl.SDL_Rect rect(Rectangle r) {
			return new Sdl.SDL_Rect((short)r.X, (short)r.Y, (short)r.Width, (short)r.Height);
		}
	}

	public class SurfaceCollection : List<Surface> {
	}

	public class Font {
		IntPtr _handle;

		public Font(string file, int size) {
			if (SdlTtf.TTF_WasInit() == 0)
				SdlTtf.TTF_Init();
			_handle = SdlTtf.TTF_OpenFont(file, size);
			if (_handle == IntPtr.Zero)
				throw new Exception(SdlTtf.TTF_GetError());
		}

		internal Surface render(string text, Color color) {
			return new Surface(SdlTtf.TTF_RenderText_Blended(_handle, text, new Sdl.SDL_Color(color.R, color.G, color.B)));
		}
	}
}

namespace SdlDotNet.Graphics.Primitives {
	/// <summary>
	/// src/ imports this namespace and uses nothing of it; this type only makes it exist.
	/// </summary>
	internal class primitives {
	}
}
