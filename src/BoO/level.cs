/*
 * Loads a level from a text map file and keeps its sprites in static sorted tables, so the game
 * can move and draw them. The constructor reads the .map file named after the level and splits it
 * into bracketed sections separated by blank lines. load_level_data turns each section into
 * backgrounds, characters, objects or collision rectangles, loading image frames from folders and
 * registering them through the set_ methods. The tables and the collides list are static, so every
 * level instance shares them. keys must be assigned before the update_ methods, which pass it to
 * each entity's move, while the render_ methods draw each table in ascending key order.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using SdlDotNet;
using SdlDotNet.Core;
using SdlDotNet.Graphics;
using SdlDotNet.Input;
using SdlDotNet.Graphics.Primitives;
using SdlDotNet.Audio;
using BoO_Config;

namespace BoO
{
	namespace lib
	{
		namespace obj {
			/// <summary>
			/// Holds one level's map data; nothing in this class clears the static tables, so
			/// loading a second level that reuses an ID makes the dictionary Add throw.
			/// </summary>
			class level
			{
				/// <summary>
				/// Level name; the map is read from PROGRAM_ROOT_PATH/map_dir/&lt;name&gt;.map.
				/// </summary>
				string name;

				/// <summary>
				/// Folder prefix for background images, set by the [Main] section's ID line; it is
				/// null until then, so [Main] must come before any [Background] section in the
				/// file.
				/// </summary>
				string data_dir;

				/// <summary>
				/// Backgrounds keyed by number; int keys make update and render run from the lowest
				/// number up, so background 0 is drawn first and lies beneath higher numbers.
				/// </summary>
				public static SortedDictionary<int, background> _background_images = new SortedDictionary<int, background>();

				/// <summary>
				/// The static, above, interactive and character tables are keyed by string ID and
				/// iterated in sorted key order; repeated objects get keys of the form ID_index.
				/// </summary>
				public static SortedDictionary<string,objStatic> _static_images = new SortedDictionary<string,objStatic>();

				public static SortedDictionary<string,objAbove> _above_images = new SortedDictionary<string,objAbove>();

				public static SortedDictionary<string,objInteractive> _interact_images = new SortedDictionary<string,objInteractive>();

				public static SortedDictionary<string,character> _character_images = new SortedDictionary<string,character>();

				/// <summary>
				/// Key state handed to every entity's move; it is only set through the keys
				/// property and is null until then.
				/// </summary>
				Dictionary<string,bool> _keys;

				int _scrolling_speed = 10;

				/// <summary>
				/// Collision rectangles readable by other code; update_main rebuilds it from
				/// ud_collides.
				/// </summary>
				public static List<Rectangle> collides = new List<Rectangle>();

				/// <summary>
				/// Rectangles from [Collide] sections, kept apart so update_main can reset collides
				/// to exactly this set.
				/// </summary>
				List<Rectangle> ud_collides = new List<Rectangle>();

				/// <summary>
				/// The whole map, including every image folder, is loaded synchronously here; a
				/// missing map file or object folder asks the application to quit rather than
				/// throwing.
				/// </summary>
				public level (int ss, string n) {
					name = n;
					scrolling_speed = ss;
					load_level();
				}

				/// <summary>
				/// Clears collides and refills it from ud_collides, so anything added to collides
				/// since the last call is dropped; with two [Collide] rectangles, collides holds
				/// exactly those two afterwards.
				/// </summary>
				public void update_main() {
					collides.Clear();
					foreach (Rectangle _r in ud_collides) {
						collides.Add(_r);
					}
				}

				/// <summary>
				/// Draws a copy of the background onto the screen at once, records its rectangle as
				/// the map size and stores it; each call overwrites share.map_size, so the last
				/// background added decides it, and a duplicate number throws on Add.
				/// </summary>
				public void set_background (int nr, background bg) {
					SdlDotNet.Graphics.Video.Screen.Blit(new Surface(bg.surface));
					share.map_size = bg.surface.Rectangle;
					_background_images.Add(nr, bg);
				}

				/// <summary>
				/// dict must contain key 0 or the indexer throws before anything is added; map_size
				/// is first taken from background 0 and then overwritten by each set_background,
				/// ending with the highest number.
				/// </summary>
				public void set_backgrounds (SortedDictionary<int, background> dict) {
					share.map_size = dict[0].surface.Rectangle;
					foreach (int _nr in dict.Keys) {
						set_background(_nr, dict[_nr]);
					}
				}

				public void update_background () {
					background _bg;
					foreach (int _nr in _background_images.Keys) {
						_bg = _background_images[_nr];
						_bg.move(_keys);
					}
				}

				public void render_background () {
					background _bg;
					foreach (int _nr in _background_images.Keys) {
						_bg = _background_images[_nr];
						_bg.render();
					}
				}

				public void set_character (string id, character ch) {
					_character_images.Add(id, ch);
				}

				public void set_characters (SortedDictionary<string,character> dict) {
					foreach (string _id in dict.Keys) {
						set_character(_id, dict[_id]);
					}
				}

				/// <summary>
				/// Passes the same key state to each character; keys must be set beforehand or move
				/// receives null.
				/// </summary>
				public void update_characters () {
					character ch;
					foreach (string _id in _character_images.Keys) {
						ch = _character_images[_id];
						ch.move(_keys);
					}
				}

				public void render_characters () {
					character ch;
					foreach (string _id in _character_images.Keys) {
						ch = _character_images[_id];
						ch.render();
					}
				}

				public void set_objInteractive (string id, objInteractive oi) {
					_interact_images.Add(id, oi);
				}

				/// <summary>
				/// Entries go in one at a time through the single-item setter, so a duplicate ID
				/// stops the loop with an exception and leaves the earlier entries added.
				/// </summary>
				public void set_objsInteractive (SortedDictionary<string,objInteractive> dict) {
					foreach (string _id in dict.Keys) {
						set_objInteractive(_id, dict[_id]);
					}
				}

				/// <summary>
				/// The indexer only reads the table, so using it inside the foreach over Keys does
				/// not disturb the enumeration.
				/// </summary>
				public void update_objsInteractive () {
					foreach (string _id in _interact_images.Keys) {
						_interact_images[_id].move(_keys);
					}
				}

				public void render_objsInteractive () {
					objInteractive oi;
					foreach (string _id in _interact_images.Keys) {
						oi = _interact_images[_id];
						oi.render();
					}
				}

				public void set_objAbove (string id, objAbove oi) {
					_above_images.Add(id, oi);
				}

				public void set_objsAbove (SortedDictionary<string,objAbove> dict) {
					foreach (string _id in dict.Keys) {
						set_objAbove(_id, dict[_id]);
					}
				}

				public void update_objsAbove () {
					foreach (string _id in _above_images.Keys) {
						_above_images[_id].move(_keys);
					}
				}

				public void render_objsAbove () {
					objAbove oi;
					foreach (string _id in _above_images.Keys) {
						oi = _above_images[_id];
						oi.render();
					}
				}

				public void set_objStatic (string id, objStatic oi) {
					_static_images.Add(id, oi);
				}

				public void set_objsStatic (SortedDictionary<string,objStatic> dict) {
					foreach (string _id in dict.Keys) {
						set_objStatic(_id, dict[_id]);
					}
				}

				public void update_objsStatic () {
					foreach (string _id in _static_images.Keys) {
						_static_images[_id].move(_keys);
					}
				}

				public void render_objsStatic () {
					objStatic oi;
					foreach (string _id in _static_images.Keys) {
						oi = _static_images[_id];
						oi.render();
					}
				}

				public int scrolling_speed {
					get { return _scrolling_speed; }
					set { _scrolling_speed = value; }
				}

				/// <summary>
				/// The setter stores the caller's dictionary reference, so later changes the caller
				/// makes to it are seen by the next move calls.
				/// </summary>
				public Dictionary<string,bool> keys {
					get { return _keys; }
					set { _keys = value; }
				}

				/// <summary>
				/// Reads the map as blocks. A section header line starts a block, following lines
				/// are collected, and a blank line or the end of the file hands the block to
				/// load_level_data. If the file is missing, the application is asked to quit and
				/// nothing is read.
				/// </summary>
				void load_level() {
					// For a level named forest this gives PROGRAM_ROOT_PATH/<map_dir>/forest.map.
					string _map_path = Main.PROGRAM_ROOT_PATH + "/" + Main.map_dir + "/" + name + ".map";
					string _block = null;
					string _type = null;
					// _start is true while lines belong to a section; _block collects them, each
					// with a trailing newline, and _type records which section they are for.
					bool _start = false;
					// A missing file quits without reading, and the constructor still returns
					// normally with empty tables.
					if (!File.Exists(_map_path)) {
						Events.QuitApplication();
						return;
					}
					StreamReader _reader = new StreamReader(_map_path);
					string _line;
					while (!_reader.EndOfStream) {
						_line = _reader.ReadLine();
						// Lines starting with # are skipped everywhere, even inside a section, so
						// they never reach load_level_data.
						if (_line.StartsWith("#")) {
							continue;
						}
						// A blank line ends the current section: the block is trimmed and parsed,
						// then the state resets. Trim also drops the final newline, so a two-line
						// section arrives as the two lines joined by one newline.
						if (_line.Equals("")) {
							if(_block != null) {
								load_level_data(_type, _block.Trim());
							}
							_block = null;
							_type = null;
							_start = false;
						}
						// Inside a section every line is appended unchanged, header lines
						// included, so sections must be separated by a blank line or the next
						// header becomes content of the previous block.
						if (_start) {
							_block += _line + "\n";
							continue;
						}
						// Headers are matched exactly, with no surrounding spaces; the header line
						// itself is not stored, and any other line outside a section is ignored.
						if (_line.Equals("[Main]")) {
							_type = "main";
							_start = true;
						}
						if (_line.Equals("[Background]")) {
							_type = "background";
							_start = true;
						}
						if (_line.Equals("[Character]")) {
							_type = "character";
							_start = true;
						}
						if (_line.Equals("[aObject]")) {
							_type = "aobject";
							_start = true;
						}
						if (_line.Equals("[iObject]")) {
							_type = "iobject";
							_start = true;
						}
						if (_line.Equals("[hObject]")) {
							_type = "hobject";
							_start = true;
						}
						if (_line.Equals("[sObject]")) {
							_type = "sobject";
							_start = true;
						}
						if (_line.Equals("[Collide]")) {
							_type = "collide";
							_start = true;
						}
					}
					_reader.Close();
					// The last section need not end with a blank line; whatever block is still
					// open at end of file is parsed here.
					if (_block != null) {
						load_level_data(_type, _block.Trim());
					}
				}

				/// <summary>
				/// Parses one section line by line and builds its entities; each line must match
				/// its pattern exactly, a later line for the same key overrides an earlier one, and
				/// a section missing its required keys is skipped silently.
				/// </summary>
				void load_level_data (string type, string data) {
					// Regex initialize
					Regex _hpRegex			= new Regex(@"^HP = ([0-9]+)$", RegexOptions.Compiled);
					Regex _mpRegex			= new Regex(@"^MP = ([0-9]+)$", RegexOptions.Compiled);
					// ID, Name and Image values accept only their listed character classes and no
					// spaces, so a line outside them leaves the field at its default.
					Regex _idRegex			= new Regex(@"^ID = ([a-zA-Z0-9\\.\\_]+)$", RegexOptions.Compiled);
					Regex _nameRegex		= new Regex(@"^Name = ([a-zA-Z0-9\\.\\_]+)$", RegexOptions.Compiled);
					Regex _alphaRegex		= new Regex(@"^Alpha = ([0-9]+)$", RegexOptions.Compiled);
					Regex _imageRegex		= new Regex(@"^Image = ([a-zA-Z0-9\\.\\_\\/]+)$", RegexOptions.Compiled);
					Regex _playableRegex	= new Regex(@"^Playable = (true|false)$", RegexOptions.Compiled);
					Regex _collideRegex		= new Regex(@"^Collide = (true|false)$", RegexOptions.Compiled);
					Regex _animateRegex		= new Regex(@"^Animate = (true|false)$", RegexOptions.Compiled);
					Regex _reverseRegex		= new Regex(@"^Reverse = (true|false)$", RegexOptions.Compiled);
					// Repeat takes a direction and a count; Repeat = right,4 places four copies
					// side by side.
					Regex _repeatRegex		= new Regex(@"^Repeat = (right|left|up|down),([0-9]+)$", RegexOptions.Compiled);
					// AnimateDelay is halved by a right shift where it is read, while every frame
					// after the first is stored twice; AnimateDelay = 300 gives 150 per entry, so
					// later frames span two entries of 150 each. The 500 default is not halved.
					Regex _delayRegex		= new Regex(@"^AnimateDelay = ([0-9]+)$", RegexOptions.Compiled);
					Regex _posRegex			= new Regex(@"^Position = ([0-9]+),([0-9]+)$", RegexOptions.Compiled);
					Regex _surRegex			= new Regex(@"^Rectangle = ([0-9]+),([0-9]+),([0-9]+),([0-9]+)$", RegexOptions.Compiled);
					Regex _colRegex			= new Regex(@"^CollideRectangle = ([0-9]+),([0-9]+),([0-9]+),([0-9]+)$", RegexOptions.Compiled);

					// [Main] only supplies the level ID, which becomes the background folder
					// Main.level_dir/ID/.
					if (type == "main") {
						string[] _lines = data.Split("\n".ToCharArray());
						foreach (string _line in _lines) {
							if (_idRegex.IsMatch(_line))
								data_dir = Main.level_dir + "/" + _idRegex.Match(_line).Groups[1].ToString() + "/";
						}
					} else if (type == "background") {
						// A background with no ID line gets number 0; Alpha defaults to fully
						// opaque 255.
						int _alpha = 255,
							_nr = 0;
						string _img = null;
						string[] _lines = data.Split("\n".ToCharArray());
						foreach (string _line in _lines) {
							if (_idRegex.IsMatch(_line))
								_nr = Convert.ToInt32(_idRegex.Match(_line).Groups[1].ToString());
							if (_imageRegex.IsMatch(_line))
								_img = _imageRegex.Match(_line).Groups[1].ToString();
							if (_alphaRegex.IsMatch(_line))
								_alpha = Convert.ToInt32(_alphaRegex.Match(_line).Groups[1].ToString());
						}
						// The file surface is converted to the screen's pixel format and the
						// unconverted one disposed, so only the converted copy is kept.
						if (_nr >= 0 && _img != null) {
							Surface _file_img = new Surface(data_dir + _img);
							Surface _sur = _file_img.Convert(SdlDotNet.Graphics.Video.Screen);
							_file_img.Dispose();
							// Alpha applies only below 255, which also keeps Convert.ToByte in
							// range; Alpha = 128 turns blending on at 128, while 255 or 300 leaves
							// the surface opaque.
							if (_alpha < 255) {
								_sur.AlphaBlending = true;
								_sur.Alpha = Convert.ToByte(_alpha);
							}
							// Every background moves at Main.standard_speed; no per-section speed
							// is read.
							set_background(_nr, new background(_sur, Main.standard_speed));
						}
					} else if (type == "character") {
						// A character needs ID, Name and nonzero HP and MP; a block missing any of
						// them, or with HP = 0, creates nothing.
						string _id = null;
						string _name = null;
						Point _pos = new Point(0, 0);
						int _hp = 0;
						int _mp = 0;
						// Speed is not read from the map, so every character gets
						// Main.standard_speed.
						int _speed = Main.standard_speed;
						int _alpha = 255;
						bool _playable = false;
						foreach (string _line in data.Split("\n".ToCharArray())) {
							if (_idRegex.IsMatch(_line))
								_id = _idRegex.Match(_line).Groups[1].ToString();
							if (_nameRegex.IsMatch(_line))
								_name = _nameRegex.Match(_line).Groups[1].ToString();
							if (_hpRegex.IsMatch(_line))
								_hp = Convert.ToInt32(_hpRegex.Match(_line).Groups[1].ToString());
							if (_mpRegex.IsMatch(_line))
								_mp = Convert.ToInt32(_mpRegex.Match(_line).Groups[1].ToString());
							if (_playableRegex.IsMatch(_line))
								_playable = Convert.ToBoolean(_playableRegex.Match(_line).Groups[1].ToString());
							if (_alphaRegex.IsMatch(_line))
								_alpha = Convert.ToInt32(_alphaRegex.Match(_line).Groups[1].ToString());
							if (_posRegex.IsMatch(_line))
								_pos = new Point(Convert.ToInt32(_posRegex.Match(_line).Groups[1].ToString()),
								                 Convert.ToInt32(_posRegex.Match(_line).Groups[2].ToString()));
						}
						if (_id != null && _name != null && _hp != 0 && _mp != 0) {
							Console.WriteLine(">>" + _pos);
							character _ch = new character(_name, _id, _hp, _mp, _speed, _alpha, _playable, _pos);
							// Characters start in their "stand" animation.
							_ch.set_cur_anim("stand");
							set_character(_id, _ch);
						}
					} else if (type == "hobject") {
						// [hObject] splits each frame into the part inside CollideRectangle and
						// the rest of the frame, stored as a static object and an above object
						// under one ID.
						string _id = null;
						string _img = null;
						string _repeat = null;
						Point _pos = new Point();
						// Without a CollideRectangle line this stays an empty rectangle at 0,0.
						Rectangle _clip_rec = new Rectangle();
						bool _collide = false;
						bool _animate = false;
						int _delay = 500;
						int _repeat_time = 0;
						int _alpha = 255;
						foreach (string _line in data.Split("\n".ToCharArray())) {
							if (_idRegex.IsMatch(_line))
								_id = _idRegex.Match(_line).Groups[1].ToString();
							if (_imageRegex.IsMatch(_line))
								_img = _imageRegex.Match(_line).Groups[1].ToString();
							if (_repeatRegex.IsMatch(_line)) {
								_repeat = _repeatRegex.Match(_line).Groups[1].ToString();
								_repeat_time = Convert.ToInt32(_repeatRegex.Match(_line).Groups[2].ToString());
							}
							if (_animateRegex.IsMatch(_line))
								_animate = Convert.ToBoolean(_animateRegex.Match(_line).Groups[1].ToString());
							if (_delayRegex.IsMatch(_line))
								_delay = Convert.ToInt32(_delayRegex.Match(_line).Groups[1].ToString()) >> 1;
							if (_posRegex.IsMatch(_line))
								_pos = new Point(Convert.ToInt32(_posRegex.Match(_line).Groups[1].ToString()),
								                 Convert.ToInt32(_posRegex.Match(_line).Groups[2].ToString()));
							if (_colRegex.IsMatch(_line))
								_clip_rec = new Rectangle(Convert.ToInt32(_colRegex.Match(_line).Groups[1].ToString()),
								                          Convert.ToInt32(_colRegex.Match(_line).Groups[2].ToString()),
								                          Convert.ToInt32(_colRegex.Match(_line).Groups[3].ToString()),
								                          Convert.ToInt32(_colRegex.Match(_line).Groups[4].ToString()));
							if (_alphaRegex.IsMatch(_line))
								_alpha = Convert.ToInt32(_alphaRegex.Match(_line).Groups[1].ToString());
						}
						// Frames come from the folder PROGRAM_ROOT_PATH/obj_dir/Image, one file
						// per frame, in the order GetFiles returns them; nothing here sorts them.
						if (_id != null && _img != null) {
							string _root = Main.PROGRAM_ROOT_PATH + "/" + Main.obj_dir + "/" + _img;
							SurfaceCollection _anim = new SurfaceCollection();
							SurfaceCollection _clip_anim = new SurfaceCollection();
							// A missing frame folder asks the application to quit and abandons
							// only this section; load_level still hands over later sections.
							if (!Directory.Exists(_root)) {
								Events.QuitApplication();
								return;
							}
							DirectoryInfo _info = new DirectoryInfo(_root);
							int _cnt = 0;
							foreach (FileInfo _file in _info.GetFiles()) {
								Surface _file_img = new Surface(_file.FullName);
								Surface _img1 = _file_img.Convert(SdlDotNet.Graphics.Video.Screen);
								_file_img.Dispose();
								// _clip_img holds just the CollideRectangle part of the frame;
								// converted to the screen format, it becomes one frame of
								// _clip_anim.
								Surface _clip_img = _img1.CreateSurfaceFromClipRectangle(_clip_rec);
								Surface _img2 = _clip_img.Convert(SdlDotNet.Graphics.Video.Screen);
								_clip_img.Dispose();
								if (_alpha < 255) {
									_img2.AlphaBlending = true;
									_img2.Alpha = Convert.ToByte(_alpha);
								}
								_img2.TransparentColor = BoO_Config.Video.transparent_color;
								_img2.Transparent = true;
								_clip_anim.Add(_img2);
								// Every frame after the first is added twice as the same surface
								// object, so 3 files give entries 1,2,2,3,3, five in total.
								if (_cnt > 0) {
									_clip_anim.Add(_img2);
								}
								// Overwrites the clip region of the full frame with
								// transparent_color_a, one SetPixels call per pixel, so a 16 by 8
								// region costs 128 calls per frame.
								for (int _x = _clip_rec.X; _x < _clip_rec.X + _clip_rec.Width; _x ++) {
									for (int _y = _clip_rec.Y; _y < _clip_rec.Y + _clip_rec.Height; _y ++) {
										_img1.SetPixels(new Point(_x, _y), BoO_Config.Video.transparent_color_a);
									}
								}
								if (_alpha < 255) {
									_img1.AlphaBlending = true;
									_img1.Alpha = Convert.ToByte(_alpha);
								}
								_img1.TransparentColor = BoO_Config.Video.transparent_color;
								_img1.Transparent = true;
								_anim.Add(_img1);
								if (_cnt > 0) {
									_anim.Add(_img1);
								}
								_cnt ++;
							}
							// Without Repeat one pair is made: the clip part sits at Position plus
							// the rectangle's offset, the rest at Position. When _collide is false
							// the clip part becomes the colliding static object and the remainder
							// a non-colliding above object; when true the roles swap. Position =
							// 100,50 with CollideRectangle = 10,20,16,8 puts the clip part at
							// 110,70.
							if (_repeat == null) {
								if (!_collide) {
									Point _p3 = new Point(_pos.X + _clip_rec.X, _pos.Y + _clip_rec.Y);
									objStatic _oi3 = new objStatic(true, _p3);
									_oi3.set_anim("default", _clip_anim, _delay);
									_oi3.set_cur_anim("default");
									_oi3.set_anim(_animate);
									set_objStatic(_id, _oi3);
									objAbove _oi = new objAbove(false, _pos);
									_oi.set_anim("default", _anim, _delay);
									_oi.set_cur_anim("default");
									_oi.set_anim(_animate);
									set_objAbove(_id, _oi);
								} else if (_collide) {
									Point _p = new Point(_pos.X + _clip_rec.X, _pos.Y + _clip_rec.Y);
									objAbove _oi = new objAbove(false, _p);
									_oi.set_anim("default", _clip_anim, _delay);
									_oi.set_cur_anim("default");
									_oi.set_anim(_animate);
									set_objAbove(_id, _oi);
									objStatic _oi2 = new objStatic(true, _pos);
									_oi2.set_anim("default", _anim, _delay);
									_oi2.set_cur_anim("default");
									_oi2.set_anim(_animate);
									set_objStatic(_id, _oi2);
								}
							} else {
								// With Repeat every copy gets its pair under keys ID_0, ID_1 and
								// so on, collected here and then added through the bulk setters.
								SortedDictionary<string,objAbove> dict_objs = new SortedDictionary<string,objAbove>();
								SortedDictionary<string,objStatic> dict_objs2 = new SortedDictionary<string,objStatic>();
								// Copies step by the first full frame's size; Position = 100,50,
								// Repeat = right,3 and 32-pixel-wide frames give x of 100, 132 and
								// 164, with the clip parts shifted alike. _anim[0] needs at least
								// one file in the folder, while Repeat = right,0 creates nothing.
								for (int _i = 0; _i < _repeat_time; _i ++) {
									Point _xp = _pos;
									Point _xp2 = _pos;
									_xp2.X = _pos.X + _clip_rec.X;
									_xp2.Y = _pos.Y + _clip_rec.Y;
									// Left and up subtract, so copies can reach negative
									// coordinates.
									if (_repeat == "right") _xp.X += _i * _anim[0].Width;
									else if (_repeat == "left") _xp.X -= _i * _anim[0].Width;
									else if (_repeat == "down") _xp.Y += _i * _anim[0].Height;
									else if (_repeat == "up") _xp.Y -= _i * _anim[0].Height;
									if (_repeat == "right") _xp2.X += _i * _anim[0].Width;
									else if (_repeat == "left") _xp2.X -= _i * _anim[0].Width;
									else if (_repeat == "down") _xp2.Y += _i * _anim[0].Height;
									else if (_repeat == "up") _xp2.Y -= _i * _anim[0].Height;
									if (!_collide) {
										objAbove _oi = new objAbove(false, _xp);
										_oi.set_anim("default", _anim, _delay);
										_oi.set_cur_anim("default");
										_oi.set_anim(_animate);
										// Keys sort as strings, so ID_10 comes before ID_2 when
										// the tables are iterated.
										dict_objs.Add(_id + "_" + _i, _oi);
										objStatic _oi2 = new objStatic(true, _xp2);
										_oi2.set_anim("default", _clip_anim, _delay);
										_oi2.set_cur_anim("default");
										_oi2.set_anim(_animate);
										dict_objs2.Add(_id + "_" + _i, _oi2);
									} else if (_collide) {
										objStatic _oi = new objStatic(true, _xp);
										_oi.set_anim("default", _anim, _delay);
										_oi.set_cur_anim("default");
										_oi.set_anim(_animate);
										dict_objs2.Add(_id + "_" + _i, _oi);
										objAbove _oi2 = new objAbove(false, _xp2);
										_oi2.set_anim("default", _clip_anim, _delay);
										_oi2.set_cur_anim("default");
										_oi2.set_anim(_animate);
										dict_objs.Add(_id + "_" + _i, _oi2);
									}
								}
								set_objsAbove(dict_objs);
								set_objsStatic(dict_objs2);
							}
						}
					} else if (type == "aobject") {
						// [aObject] loads whole frames into a single animation and stores the
						// result only in the above table.
						string _id = null;
						string _img = null;
						string _repeat = null;
						Point _pos = new Point();
						bool _collide = false;
						bool _animate = false;
						int _delay = 500;
						int _repeat_time = 0;
						int _alpha = 255;
						foreach (string _line in data.Split("\n".ToCharArray())) {
							if (_idRegex.IsMatch(_line))
								_id = _idRegex.Match(_line).Groups[1].ToString();
							if (_imageRegex.IsMatch(_line))
								_img = _imageRegex.Match(_line).Groups[1].ToString();
							if (_repeatRegex.IsMatch(_line)) {
								_repeat = _repeatRegex.Match(_line).Groups[1].ToString();
								_repeat_time = Convert.ToInt32(_repeatRegex.Match(_line).Groups[2].ToString());
							}
							if (_animateRegex.IsMatch(_line))
								_animate = Convert.ToBoolean(_animateRegex.Match(_line).Groups[1].ToString());
							if (_delayRegex.IsMatch(_line))
								_delay = Convert.ToInt32(_delayRegex.Match(_line).Groups[1].ToString()) >> 1;
							if (_posRegex.IsMatch(_line))
								_pos = new Point(Convert.ToInt32(_posRegex.Match(_line).Groups[1].ToString()),
								                 Convert.ToInt32(_posRegex.Match(_line).Groups[2].ToString()));
							if (_alphaRegex.IsMatch(_line))
								_alpha = Convert.ToInt32(_alphaRegex.Match(_line).Groups[1].ToString());
						}
						// Frame loading matches [hObject] without the clip step: each file is
						// converted, given alpha and the transparent color key, and added once or
						// twice.
						if (_id != null && _img != null) {
							string _root = Main.PROGRAM_ROOT_PATH + "/" + Main.obj_dir + "/" + _img;
							SurfaceCollection _anim = new SurfaceCollection();
							if (!Directory.Exists(_root)) {
								Events.QuitApplication();
								return;
							}
							DirectoryInfo _info = new DirectoryInfo(_root);
							int _cnt = 0;
							foreach (FileInfo _file in _info.GetFiles()) {
								Surface _file_img = new Surface(_file.FullName);
								Surface _img1 = _file_img.Convert(SdlDotNet.Graphics.Video.Screen);
								_file_img.Dispose();
								if (_alpha < 255) {
									_img1.AlphaBlending = true;
									_img1.Alpha = Convert.ToByte(_alpha);
								}
								_img1.TransparentColor = BoO_Config.Video.transparent_color;
								_img1.Transparent = true;
								_anim.Add(_img1);
								if (_cnt > 0) {
									_anim.Add(_img1);
								}
								_cnt ++;
							}
							if (_repeat == null) {
								// The animation is registered as "default", selected, and then
								// switched on or off according to Animate.
								objAbove _oi = new objAbove(_collide, _pos);
								_oi.set_anim("default", _anim, _delay);
								_oi.set_cur_anim("default");
								_oi.set_anim(_animate);
								set_objAbove(_id, _oi);
							} else {
								SortedDictionary<string,objAbove> dict_objs = new SortedDictionary<string,objAbove>();
								for (int _i = 0; _i < _repeat_time; _i ++) {
									Point _xp = _pos;
									if (_repeat == "right") _xp.X += _i * _anim[0].Width;
									else if (_repeat == "left") _xp.X -= _i * _anim[0].Width;
									else if (_repeat == "down") _xp.Y += _i * _anim[0].Height;
									else if (_repeat == "up") _xp.Y -= _i * _anim[0].Height;
									objAbove _oi = new objAbove(_collide, _xp);
									_oi.set_anim("default", _anim, _delay);
									_oi.set_cur_anim("default");
									_oi.set_anim(_animate);
									dict_objs.Add(_id + "_" + _i, _oi);
								}
								set_objsAbove(dict_objs);
							}
						}
					} else if (type == "sobject") {
						// [sObject] builds static objects; Collide is read here and defaults to
						// true, so a block without a Collide line makes colliding objects.
						string _id = null;
						string _img = null;
						string _repeat = null;
						Point _pos = new Point();
						bool _collide = true;
						bool _animate = false;
						int _delay = 500;
						int _repeat_time = 0;
						int _alpha = 255;
						foreach (string _line in data.Split("\n".ToCharArray())) {
							if (_idRegex.IsMatch(_line))
								_id = _idRegex.Match(_line).Groups[1].ToString();
							if (_imageRegex.IsMatch(_line))
								_img = _imageRegex.Match(_line).Groups[1].ToString();
							if (_repeatRegex.IsMatch(_line)) {
								_repeat = _repeatRegex.Match(_line).Groups[1].ToString();
								_repeat_time = Convert.ToInt32(_repeatRegex.Match(_line).Groups[2].ToString());
							}
							if (_alphaRegex.IsMatch(_line))
								_alpha = Convert.ToInt32(_alphaRegex.Match(_line).Groups[1].ToString());
							if (_collideRegex.IsMatch(_line))
								_collide = Convert.ToBoolean(_collideRegex.Match(_line).Groups[1].ToString());
							if (_animateRegex.IsMatch(_line))
								_animate = Convert.ToBoolean(_animateRegex.Match(_line).Groups[1].ToString());
							if (_delayRegex.IsMatch(_line))
								_delay = Convert.ToInt32(_delayRegex.Match(_line).Groups[1].ToString()) >> 1;
							if (_posRegex.IsMatch(_line))
								_pos = new Point(Convert.ToInt32(_posRegex.Match(_line).Groups[1].ToString()),
								                 Convert.ToInt32(_posRegex.Match(_line).Groups[2].ToString()));
						}
						if (_id != null && _img != null) {
							string _root = Main.PROGRAM_ROOT_PATH + "/" + Main.obj_dir + "/" + _img;
							SurfaceCollection _anim = new SurfaceCollection();
							if (!Directory.Exists(_root)) {
								Events.QuitApplication();
								return;
							}
							DirectoryInfo _info = new DirectoryInfo(_root);
							int _cnt = 0;
							foreach (FileInfo _file in _info.GetFiles()) {
								Surface _file_img = new Surface(_file.FullName);
								Surface _img1 = _file_img.Convert(SdlDotNet.Graphics.Video.Screen);
								_file_img.Dispose();
								if (_alpha < 255) {
									_img1.AlphaBlending = true;
									_img1.Alpha = Convert.ToByte(_alpha);
								}
								_img1.TransparentColor = BoO_Config.Video.transparent_color;
								_img1.Transparent = true;
								_anim.Add(_img1);
								if (_cnt > 0) {
									_anim.Add(_img1);
								}
								_cnt ++;
							}
							if (_repeat == null) {
								objStatic _oi = new objStatic(_collide, _pos);
								_oi.set_anim("default", _anim, _delay);
								_oi.set_cur_anim("default");
								_oi.set_anim(_animate);
								set_objStatic(_id, _oi);
							} else {
								SortedDictionary<string,objStatic> dict_objs = new SortedDictionary<string,objStatic>();
								for (int _i = 0; _i < _repeat_time; _i ++) {
									Point _xp = _pos;
									if (_repeat == "right") _xp.X += _i * _anim[0].Width;
									else if (_repeat == "left") _xp.X -= _i * _anim[0].Width;
									else if (_repeat == "down") _xp.Y += _i * _anim[0].Height;
									else if (_repeat == "up") _xp.Y -= _i * _anim[0].Height;
									objStatic _oi = new objStatic(_collide, _xp);
									_oi.set_anim("default", _anim, _delay);
									_oi.set_cur_anim("default");
									_oi.set_anim(_animate);
									dict_objs.Add(_id + "_" + _i, _oi);
								}
								set_objsStatic(dict_objs);
							}
						}
					} else if (type == "iobject") {
						// [iObject] repeats the [sObject] steps, with Collide read and defaulting
						// to true, but fills the interactive table.
						string _id = null;
						string _img = null;
						string _repeat = null;
						Point _pos = new Point();
						bool _collide = true;
						bool _animate = false;
						int _delay = 500;
						int _repeat_time = 0;
						int _alpha = 255;
						foreach (string _line in data.Split("\n".ToCharArray())) {
							if (_idRegex.IsMatch(_line))
								_id = _idRegex.Match(_line).Groups[1].ToString();
							if (_imageRegex.IsMatch(_line))
								_img = _imageRegex.Match(_line).Groups[1].ToString();
							if (_repeatRegex.IsMatch(_line)) {
								_repeat = _repeatRegex.Match(_line).Groups[1].ToString();
								_repeat_time = Convert.ToInt32(_repeatRegex.Match(_line).Groups[2].ToString());
							}
							if (_collideRegex.IsMatch(_line))
								_collide = Convert.ToBoolean(_collideRegex.Match(_line).Groups[1].ToString());
							if (_animateRegex.IsMatch(_line))
								_animate = Convert.ToBoolean(_animateRegex.Match(_line).Groups[1].ToString());
							if (_delayRegex.IsMatch(_line))
								_delay = Convert.ToInt32(_delayRegex.Match(_line).Groups[1].ToString()) >> 1;
							if (_posRegex.IsMatch(_line))
								_pos = new Point(Convert.ToInt32(_posRegex.Match(_line).Groups[1].ToString()),
								                 Convert.ToInt32(_posRegex.Match(_line).Groups[2].ToString()));
							if (_alphaRegex.IsMatch(_line))
								_alpha = Convert.ToInt32(_alphaRegex.Match(_line).Groups[1].ToString());
						}
						if (_id != null && _img != null) {
							string _root = Main.PROGRAM_ROOT_PATH + "/" + Main.obj_dir + "/" + _img;
							SurfaceCollection _anim = new SurfaceCollection();
							if (!Directory.Exists(_root)) {
								Events.QuitApplication();
								return;
							}
							DirectoryInfo _info = new DirectoryInfo(_root);
							int _cnt = 0;
							foreach (FileInfo _file in _info.GetFiles()) {
								Surface _file_img = new Surface(_file.FullName);
								Surface _img1 = _file_img.Convert(SdlDotNet.Graphics.Video.Screen);
								_file_img.Dispose();
								if (_alpha < 255) {
									_img1.AlphaBlending = true;
									_img1.Alpha = Convert.ToByte(_alpha);
								}
								_img1.TransparentColor = BoO_Config.Video.transparent_color;
								_img1.Transparent = true;
								_anim.Add(_img1);
								if (_cnt > 0) {
									_anim.Add(_img1);
								}
								_cnt ++;
							}
							if (_repeat == null) {
								objInteractive _oi = new objInteractive(_collide, _pos);
								_oi.set_anim("default", _anim, _delay);
								_oi.set_cur_anim("default");
								_oi.set_anim(_animate);
								set_objInteractive(_id, _oi);
							} else {
								SortedDictionary<string,objInteractive> dict_objs = new SortedDictionary<string,objInteractive>();
								for (int _i = 0; _i < _repeat_time; _i ++) {
									Point _xp = _pos;
									if (_repeat == "right") _xp.X += _i * _anim[0].Width;
									else if (_repeat == "left") _xp.X -= _i * _anim[0].Width;
									else if (_repeat == "down") _xp.Y += _i * _anim[0].Height;
									else if (_repeat == "up") _xp.Y -= _i * _anim[0].Height;
									objInteractive _oi = new objInteractive(_collide, _xp);
									_oi.set_anim("default", _anim, _delay);
									_oi.set_cur_anim("default");
									_oi.set_anim(_animate);
									dict_objs.Add(_id + "_" + _i, _oi);
								}
								set_objsInteractive(dict_objs);
							}
						}
					} else if (type == "collide") {
						// Each CollideRectangle line adds one rectangle as X,Y,width,height; other
						// lines are ignored, and rectangles accumulate across several [Collide]
						// sections.
						string[] _lines = data.Split("\n".ToCharArray());
						foreach (string _line in _lines) {
							if (_colRegex.IsMatch(_line))
								ud_collides.Add(new Rectangle(Convert.ToInt32(_colRegex.Match(_line).Groups[1].ToString()),
								                              Convert.ToInt32(_colRegex.Match(_line).Groups[2].ToString()),
								                              Convert.ToInt32(_colRegex.Match(_line).Groups[3].ToString()),
								                              Convert.ToInt32(_colRegex.Match(_line).Groups[4].ToString())));
						}
						// Prints every rectangle collected so far, not just this section's.
						Console.WriteLine(String.Join(", ", ud_collides));
					}
				}
			}
		}
	}
}
