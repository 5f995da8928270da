/*
 * Checks walking: an arrow key moves the playable character 10 px a tick and shows that
 * direction's animation; with no key it shows stand. The map scrolls from the screen middle until
 * its edge, and screen edges, collide areas and colliding objects stop the walk. Only the first
 * rectangle's bottom 20 px count in a collision, and button_1 prints a line.
 */
using System;
using System.Drawing;
using System.IO;
using BoO.lib;
using BoO.lib.obj;
using Xunit;

namespace BoO.Tests {
	public class walk_tests : game {
		[Fact]
		public void the_arrow_keys_move_the_character_and_switch_its_animation() {
			level _l = load(main_block + hero(100, 100));
			tick(_l, "right");
			_l.render_characters();
			// With the map unscrolled, coord and vcoord agree.
			Assert.Equal(new Point(110, 100), level._character_images["hero"].coord);
			Assert.Equal(new Point(110, 100), level._character_images["hero"].vcoord);
			Assert.Equal(Color.Yellow.ToArgb(), screen(111, 101));
			tick(_l);
			_l.render_characters();
			Assert.Equal(Color.Blue.ToArgb(), screen(111, 101));
		}

		[Fact]
		public void at_the_screen_middle_the_map_scrolls_and_objects_keep_their_map_place() {
			image("data/img/obj/rock/0.bmp", 20, 20, Color.Red);
			level _l = load(main_block + hero(390, 100) + "[sObject]\nID = rock\nImage = rock\nPosition = 600,300\nCollide = false\n\n");
			tick(_l, "right");
			tick(_l, "right");
			Assert.Equal(10, share.map_coord.X);
			// The hero reaches the middle, 400, in one tick; the second tick scrolls the map by
			// 10, so its vcoord is 410 and the rock's vcoord is 600 less 10.
			Assert.Equal(new Point(400, 100), level._character_images["hero"].coord);
			Assert.Equal(new Point(410, 100), level._character_images["hero"].vcoord);
			Assert.Equal(new Point(590, 300), level._static_images["rock"].vcoord);
		}

		[Fact]
		public void at_the_map_edge_the_map_stops_and_the_character_walks_to_the_screen_edge() {
			// An 810 px wide background leaves only 10 px of scrolling past the 800 px screen.
			image("data/level/lv/bg.bmp", 810, 600, Color.Green);
			level _l = load(main_block + hero(740, 100));
			for (int _i = 0; _i < 4; _i ++)
				tick(_l, "right");
			Assert.Equal(10, share.map_coord.X);
			Assert.Equal(new Point(760, 100), level._character_images["hero"].coord);
		}

		[Fact]
		public void the_screen_edges_stop_the_character() {
			level _l = load(main_block + hero(0, 0));
			tick(_l, "left");
			tick(_l, "up");
			Assert.Equal(new Point(0, 0), level._character_images["hero"].coord);
		}

		[Fact]
		public void only_the_bottom_20_px_of_the_first_rectangle_collide() {
			// The bottom 20 px of the first rectangle span y 80 to 99: the second, ending at 79,
			// misses, while 79 to 80 touches.
			Assert.False(collision.collide(new Rectangle(0, 0, 10, 100), new Rectangle(0, 0, 10, 80)));
			Assert.True(collision.collide(new Rectangle(0, 0, 10, 100), new Rectangle(0, 79, 10, 2)));
		}

		[Fact]
		public void a_collide_area_and_a_colliding_object_stop_the_walk() {
			image("data/img/obj/rock/0.bmp", 20, 20, Color.Red);
			// A step right puts the 32 px wide hero at x 110 to 141, into the area at 140; a step
			// down puts its bottom 20 px at y 138 to 157, into the rock at 150.
			level _l = load(main_block + hero(100, 100) + "[Collide]\nCollideRectangle = 140,100,10,100\n\n"
				+ "[sObject]\nID = rock\nImage = rock\nPosition = 100,150\n\n");
			tick(_l, "right");
			tick(_l, "down");
			Assert.Equal(new Point(100, 100), level._character_images["hero"].vcoord);
		}

		[Fact]
		public void button_1_prints_once_a_press() {
			level _l = load(main_block + hero(100, 100));
			TextWriter _out = Console.Out;
			StringWriter _written = new StringWriter();
			Console.SetOut(_written);
			try {
				tick(_l, "button_1");
			} finally {
				// Restored in finally so a failing tick can't leave later tests writing into the
				// StringWriter.
				Console.SetOut(_out);
			}
			Assert.Equal("button_1 pressed" + Environment.NewLine, _written.ToString());
		}
	}
}
