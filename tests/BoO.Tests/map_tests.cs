/*
 * Checks how level reads maps: the start map shipped with the output, where blocks end, which
 * repeated key counts, background order and alpha, loading or skipping characters, and frame
 * counts and delays. Every test but the first writes its map into the fixture's temporary folder
 * through load.
 */
using System.Drawing;
using BoO.lib.obj;
using Xunit;

namespace BoO.Tests {
	public class map_tests : game {
		[Fact]
		public void the_start_map_loads_its_background_and_playable_character() {
			// Switches to the output folder, where the start map and its font ship; Dispose still
			// deletes only the temporary folder.
			enter(output_dir);
			new level(10, "start");
			Assert.Equal(new[] {0}, level._background_images.Keys);
			Assert.Equal(new Rectangle(0, 0, 1600, 1200), share.map_size);
			Assert.Equal(new Point(100, 100), level._character_images["hero"].coord);
			Assert.Equal(10, share.main_char_speed);
			// the label's font ships with the start data
			new SdlDotNet.Graphics.Font("data/font/LiberationSans-Regular.ttf", 13);
		}

		[Fact]
		public void a_block_is_loaded_when_a_blank_line_or_the_end_follows_and_the_last_key_wins() {
			image("data/level/elsewhere/bg.bmp", 900, 700, Color.Red);
			// The first ID = elsewhere is replaced by ID = lv, so the map size comes from lv's
			// 1600x1200 background, not elsewhere's 900x700. The last [Collide] has no blank line
			// after it and still loads at the end of the file, giving all three rectangles in
			// order and no character.
			level _l = load("# a map\n[Main]\nID = elsewhere\n# a comment in a block\nID = lv\n\n"
				+ "[Background]\nID = 0\nImage = bg.bmp\n\n"
				+ "[Collide]\nCollideRectangle = 1,1,1,1\n[Character]\nID = hero\nName = Hero\nHP = 1\nMP = 1\nCollideRectangle = 2,2,2,2\n\n"
				+ "[Collide]\nCollideRectangle = 3,3,3,3\n");
			_l.update_main();
			Assert.Equal(new Rectangle(0, 0, 1600, 1200), share.map_size);
			Assert.Empty(level._character_images);
			Assert.Equal(new[] {new Rectangle(1, 1, 1, 1), new Rectangle(2, 2, 2, 2), new Rectangle(3, 3, 3, 3)}, level.collides);
		}

		[Fact]
		public void backgrounds_are_drawn_lowest_id_first_and_the_last_loaded_gives_the_map_size() {
			image("data/level/lv/top.bmp", 1000, 700, Color.Red);
			image("data/level/lv/low.bmp", 900, 800, Color.Blue);
			// ID 1 is loaded first and ID 0 last: the size comes from the last loaded, 900x800,
			// while the red ID 1 is drawn over the blue ID 0 at (5, 5).
			level _l = load("[Main]\nID = lv\n\n[Background]\nID = 1\nImage = top.bmp\n\n[Background]\nID = 0\nImage = low.bmp\n\n");
			_l.keys = keys();
			_l.update_background();
			_l.render_background();
			Assert.Equal(new Rectangle(0, 0, 900, 800), share.map_size);
			Assert.Equal(Color.Red.ToArgb(), screen(5, 5));
		}

		[Fact]
		public void a_background_alpha_under_255_blends() {
			image("data/level/lv/top.bmp", 1000, 700, Color.Red);
			level _l = load(main_block + "[Background]\nID = 1\nImage = top.bmp\nAlpha = 128\n\n");
			_l.keys = keys();
			_l.update_background();
			_l.render_background();
			// Red at alpha 128 over the green ID 0 background; the ranges accept a mix, not pure
			// red or pure green.
			Color _c = Color.FromArgb(screen(5, 5));
			Assert.InRange(_c.R, 100, 160);
			Assert.InRange(_c.G, 40, 100);
		}

		[Fact]
		public void a_character_gets_one_animation_a_folder_and_stands_at_its_position() {
			level _l = load(main_block + hero(200, 150));
			_l.render_characters();
			Assert.Equal(new Point(200, 150), level._character_images["hero"].coord);
			// (201, 151) lies inside the 32x48 frame at 200,150 and shows stand's blue.
			Assert.Equal(Color.Blue.ToArgb(), screen(201, 151));
			foreach (string _anim in hero_colors.Keys)
				Assert.Single(animation(level._character_images["hero"], _anim));
		}

		[Theory]
		[InlineData("Name = Hero\nHP = 1\nMP = 1")]
		[InlineData("ID = hero\nHP = 1\nMP = 1")]
		[InlineData("ID = hero\nName = Hero\nHP = 0\nMP = 1")]
		[InlineData("ID = hero\nName = Hero\nHP = 1\nMP = 0")]
		public void a_character_without_id_or_name_or_with_hp_or_mp_0_is_skipped(string block) {
			// The frames are written so that only the block's missing or zero key causes the skip.
			hero(0, 0);
			load(main_block + "[Character]\n" + block + "\n\n");
			Assert.Empty(level._character_images);
		}

		[Fact]
		public void each_frame_but_the_first_is_doubled_and_a_run_takes_a_second() {
			string _map = main_block + hero(0, 0);
			// Three stand frames become 5 (the first once, the other two twice each), and 5 frames
			// at 200 ms make 1000 ms.
			image("data/img/char/hero/stand/1.bmp", 32, 48, Color.Blue);
			image("data/img/char/hero/stand/2.bmp", 32, 48, Color.Blue);
			load(_map);
			Assert.Equal(5, animation(level._character_images["hero"], "stand").Count);
			Assert.Equal(200, animation(level._character_images["hero"], "stand").Delay);
		}
	}
}
