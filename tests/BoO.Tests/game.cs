/*
 * Gives each test class a shared fixture. The constructor opens an 800x600 screen on SDL's dummy
 * video driver if none is open yet, and makes a fresh temporary folder that becomes both the
 * program root and the working folder. It then empties level's static layer tables and collide
 * list, resets share's rectangles, and writes a 1600x1200 green background for map lv. The helpers
 * write BMPs and a map into that folder, build a level, run ticks with chosen keys, and read
 * animations by reflection and screen pixels through SDL. Dispose goes back to the output folder
 * and deletes the temporary one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using BoO.lib.obj;
using SdlDotNet.Graphics.Sprites;
using Tao.Sdl;
using Xunit;

// SDL's state is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BoO.Tests {
	/// <summary>
	/// Opens SDL's dummy screen once, and gives each test a fresh program folder (PROGRAM_ROOT_PATH
	/// and the working folder) and empty layers.
	/// </summary>
	public abstract class game : IDisposable {
		/// <summary>
		/// The Guid makes a separate folder for each fixture instance, so one test's files never
		/// reach another's.
		/// </summary>
		string dir = Path.Combine(Path.GetTempPath(), "boo-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The working folder as found when this static field is set; Dispose and the start-map
		/// test go back to it.
		/// </summary>
		protected static readonly string output_dir = Environment.CurrentDirectory;
		/// <summary>
		/// Tests prepend this to their own blocks; the constructor writes the data/level/lv/bg.bmp
		/// it names.
		/// </summary>
		protected const string main_block = "[Main]\nID = lv\n\n[Background]\nID = 0\nImage = bg.bmp\n\n";

		protected game() {
			// Video.Screen stays set after the first SetVideoMode, so the screen opens once per
			// process, and the driver variable is set before SDL's video starts.
			if (SdlDotNet.Graphics.Video.Screen == null) {
				Environment.SetEnvironmentVariable("SDL_VIDEODRIVER", "dummy");
				SdlDotNet.Graphics.Video.SetVideoMode(800, 600, 32, false, false, false, false, true);
			}
			Directory.CreateDirectory(dir);
			enter(dir);
			// These tables are static on level, so without clearing, each test would start with
			// the previous test's objects.
			level._background_images.Clear();
			level._static_images.Clear();
			level._above_images.Clear();
			level._interact_images.Clear();
			level._character_images.Clear();
			level.collides.Clear();
			// The chained assignment gives all three the empty rectangle.
			share.map_size = share.map_coord = share.main_char = new Rectangle();
			share.main_char_vcoord = new Point();
			BoOevents.events.bg_update = false;
			// Larger than the 800x600 screen so the map can scroll; tests needing another size
			// overwrite this file.
			image("data/level/lv/bg.bmp", 1600, 1200, Color.Green);
		}

		public void Dispose() {
			// The working folder lies inside dir, so it is moved out before the recursive delete.
			Environment.CurrentDirectory = output_dir;
			Directory.Delete(dir, true);
		}

		protected static void enter(string dir) {
			BoO_Config.Main.PROGRAM_ROOT_PATH = dir;
			Environment.CurrentDirectory = dir;
		}

		/// <summary>
		/// Writes a one-colour 24-bit BMP.
		/// </summary>
		protected static void image(string path, int w, int h, Color c) {
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// BMP rows are padded to a multiple of 4 bytes: w = 20 gives 60, w = 810 gives 2430
			// rounded up to 2432.
			int _row = (w * 3 + 3) & ~3;
			// 54 header bytes (14 file header, 40 info header), then the rows.
			byte[] _b = new byte[54 + _row * h];
			_b[0] = (byte)'B';
			_b[1] = (byte)'M';
			// The offsets hold file size, pixel data start, info header size, width, height, one
			// plane and 24 bits a pixel; the other bytes stay zero, meaning no compression.
			BitConverter.GetBytes(_b.Length).CopyTo(_b, 2);
			BitConverter.GetBytes(54).CopyTo(_b, 10);
			BitConverter.GetBytes(40).CopyTo(_b, 14);
			BitConverter.GetBytes(w).CopyTo(_b, 18);
			BitConverter.GetBytes(h).CopyTo(_b, 22);
			BitConverter.GetBytes((short)1).CopyTo(_b, 26);
			BitConverter.GetBytes((short)24).CopyTo(_b, 28);
			for (int _y = 0; _y < h; _y ++) {
				for (int _x = 0; _x < w; _x ++) {
					// Each pixel is stored blue, green, red; with one colour, the bottom-up row
					// order of a positive height doesn't matter.
					_b[54 + _y * _row + _x * 3] = c.B;
					_b[55 + _y * _row + _x * 3] = c.G;
					_b[56 + _y * _row + _x * 3] = c.R;
				}
			}
			File.WriteAllBytes(path, _b);
		}

		/// <summary>
		/// The playable character hero's folders, one 32x48 frame each, in a colour of its own.
		/// </summary>
		protected static readonly Dictionary<string, Color> hero_colors = new Dictionary<string, Color> {
			{"stand", Color.Blue}, {"left", Color.Red}, {"right", Color.Yellow}, {"up", Color.Cyan}, {"down", Color.Magenta}
		};

		protected static string hero(int x, int y) {
			foreach (string _anim in hero_colors.Keys)
				image("data/img/char/hero/" + _anim + "/0.bmp", 32, 48, hero_colors[_anim]);
			return "[Character]\nID = hero\nName = Hero\nHP = 1\nMP = 1\nPlayable = true\nPosition = " + x + "," + y + "\n\n";
		}

		/// <summary>
		/// The map is written as data/maps/t.map under the working folder; the first argument, 10,
		/// is what the start-map test reads back as share.main_char_speed.
		/// </summary>
		internal static level load(string map) {
			Directory.CreateDirectory("data/maps");
			File.WriteAllText("data/maps/t.map", map);
			return new level(10, "t");
		}

		/// <summary>
		/// All five keys are present, true only if named, so keys("right") gives right true and the
		/// other four false.
		/// </summary>
		protected static Dictionary<string, bool> keys(params string[] pressed) {
			Dictionary<string, bool> _keys = new Dictionary<string, bool>();
			foreach (string _k in new string[] {"up", "down", "left", "right", "button_1"})
				_keys.Add(_k, Array.IndexOf(pressed, _k) >= 0);
			return _keys;
		}

		/// <summary>
		/// One tick's updates in Game_start.eTick's order.
		/// </summary>
		internal static void tick(level l, params string[] pressed) {
			l.keys = keys(pressed);
			l.update_background();
			l.update_main();
			l.update_objsStatic();
			l.update_objsInteractive();
			l.update_characters();
			l.update_objsAbove();
			BoOevents.events.bg_update = false;
		}

		protected static AnimationCollection animation(object o, string name) {
			// The private field is looked up by name on the runtime type; the cast throws if it
			// holds no AnimatedSprite.
			AnimatedSprite _anim = (AnimatedSprite)o.GetType().GetField("_anim", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
			return _anim.Animations[name];
		}

		protected static void clear_screen() {
			Sdl.SDL_Rect _r = new Sdl.SDL_Rect(0, 0, 800, 600);
			Sdl.SDL_FillRect(SdlDotNet.Graphics.Video.Screen.Handle, ref _r, 0);
		}

		/// <summary>
		/// The colour of the screen's pixel at x, y, as ARGB.
		/// </summary>
		protected static int screen(int x, int y) {
			IntPtr _sur = SdlDotNet.Graphics.Video.Screen.Handle;
			Sdl.SDL_LockSurface(_sur);
			// The surface is locked so its pixels pointer (offset 32) is valid; the row pitch is
			// read from offset 24 and each pixel takes 4 bytes, so (5, 5) with a pitch of 3200
			// reads byte 16020.
			int _pixel = Marshal.ReadInt32(Marshal.ReadIntPtr(_sur, 32), y * Marshal.ReadInt16(_sur, 24) + x * 4);
			Sdl.SDL_UnlockSurface(_sur);
			byte _r, _g, _b;
			Sdl.SDL_GetRGB(_pixel, Marshal.ReadIntPtr(_sur, 8), out _r, out _g, out _b);
			// FromArgb(r, g, b) gives alpha 255, so the result compares equal to
			// Color.Red.ToArgb() and the like.
			return Color.FromArgb(_r, _g, _b).ToArgb();
		}
	}
}
