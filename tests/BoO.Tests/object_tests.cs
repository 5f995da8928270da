/*
 * Checks the four object kinds read from map blocks: static sObject, interactive iObject, above
 * aObject and split hObject. Covers frame folders and halved animation delay, Repeat copies
 * suffixed _0, _1 and so on, which kinds join the collide list on a tick, drawing at screen
 * places, an hObject's split into a colliding part and an above part, and finding the interactive
 * object under a rectangle.
 */
using System.Drawing;
using BoO.lib;
using BoO.lib.obj;
using Xunit;

namespace BoO.Tests {
	public class object_tests : game {
		[Fact]
		public void a_static_object_takes_its_frames_from_its_folder_and_halves_animate_delay() {
			image("data/img/obj/rock/0.bmp", 20, 20, Color.Red);
			image("data/img/obj/rock/1.bmp", 20, 20, Color.Red);
			// Frames 0 and 1 become 3 (the second doubled), and AnimateDelay 400 becomes 200.
			level _l = load(main_block + "[sObject]\nID = rock\nImage = rock\nPosition = 300,200\nAnimate = true\nAnimateDelay = 400\n\n");
			tick(_l);
			_l.render_objsStatic();
			Assert.Equal(Color.Red.ToArgb(), screen(301, 201));
			Assert.Equal(3, animation(level._static_images["rock"], "default").Count);
			Assert.Equal(200, animation(level._static_images["rock"], "default").Delay);
		}

		[Theory]
		[InlineData("right", 20, 0)]
		[InlineData("left", -20, 0)]
		[InlineData("down", 0, 30)]
		[InlineData("up", 0, -30)]
		public void repeat_places_copies_a_frame_apart(string direction, int dx, int dy) {
			image("data/img/obj/rock/0.bmp", 20, 30, Color.Red);
			// Copies step by the 20x30 frame size: down gives y 100, 130 and 160.
			load(main_block + "[sObject]\nID = r\nImage = rock\nPosition = 100,100\nRepeat = " + direction + ",3\n\n");
			Assert.Equal(new[] {"r_0", "r_1", "r_2"}, level._static_images.Keys);
			for (int _i = 0; _i < 3; _i ++)
				Assert.Equal(new Point(100 + _i * dx, 100 + _i * dy), level._static_images["r_" + _i].coord);
		}

		[Fact]
		public void static_and_interactive_objects_collide_unless_told_not_to_and_above_objects_never() {
			image("data/img/obj/rock/0.bmp", 20, 20, Color.Red);
			// s1 and i1 collide; s2 and i2 opt out; a asks to collide but, as an above object,
			// doesn't.
			level _l = load(main_block
				+ "[sObject]\nID = s1\nImage = rock\nPosition = 10,10\n\n"
				+ "[sObject]\nID = s2\nImage = rock\nPosition = 50,10\nCollide = false\n\n"
				+ "[iObject]\nID = i1\nImage = rock\nPosition = 90,10\n\n"
				+ "[iObject]\nID = i2\nImage = rock\nPosition = 130,10\nCollide = false\n\n"
				+ "[aObject]\nID = a\nImage = rock\nPosition = 170,10\nCollide = true\n\n");
			tick(_l);
			Assert.Equal(new[] {new Rectangle(10, 10, 20, 20), new Rectangle(90, 10, 20, 20)}, level.collides);
			// update_main alone leaves the list empty, so it has to be rebuilt on each tick.
			_l.update_main();
			Assert.Empty(level.collides);
		}

		[Fact]
		public void an_above_object_repeats_and_is_drawn_at_its_screen_place() {
			image("data/img/obj/rock/0.bmp", 20, 20, Color.Red);
			level _l = load(main_block + "[aObject]\nID = a\nImage = rock\nPosition = 100,100\nRepeat = right,2\n\n");
			tick(_l);
			_l.render_objsAbove();
			// a_1 is one 20 px frame right of a; with the map unscrolled, its screen place is
			// 120,100, and x 135 lies inside it.
			Assert.Equal(new Point(120, 100), level._above_images["a_1"].vcoord);
			Assert.Equal(Color.Red.ToArgb(), screen(135, 101));
		}

		[Fact]
		public void a_split_object_collides_with_its_area_and_draws_the_rest_above() {
			image("data/img/obj/house/0.bmp", 60, 40, Color.Red);
			// The 60x40 house at 100,100 with a collide area of 10,20,30,10 inside it collides at
			// 110,120,30,10.
			level _l = load(main_block + "[hObject]\nID = h\nImage = house\nPosition = 100,100\nCollideRectangle = 10,20,30,10\n\n");
			tick(_l);
			Assert.Equal(new[] {new Rectangle(110, 120, 30, 10)}, level.collides);
			Assert.Equal(new Point(100, 100), level._above_images["h"].coord);
			clear_screen();
			_l.render_objsAbove();
			Assert.Equal(Color.Red.ToArgb(), screen(101, 101));
			// The above part leaves the collide area undrawn; the static render then fills it.
			Assert.Equal(Color.Black.ToArgb(), screen(115, 125));
			_l.render_objsStatic();
			Assert.Equal(Color.Red.ToArgb(), screen(115, 125));
		}

		[Fact]
		public void a_split_object_repeats_both_parts() {
			image("data/img/obj/house/0.bmp", 60, 40, Color.Red);
			load(main_block + "[hObject]\nID = h\nImage = house\nPosition = 100,100\nCollideRectangle = 10,20,30,10\nRepeat = down,2\n\n");
			// Both parts move down one 40 px frame height: static 110,120 becomes 110,160, above
			// 100,100 becomes 100,140.
			Assert.Equal(new Point(110, 160), level._static_images["h_1"].coord);
			Assert.Equal(new Point(100, 140), level._above_images["h_1"].coord);
		}

		[Fact]
		public void the_last_interactive_object_overlapping_a_rectangle_is_found() {
			image("data/img/obj/rock/0.bmp", 20, 20, Color.Red);
			level _l = load(main_block + "[iObject]\nID = i1\nImage = rock\nPosition = 100,100\n\n[iObject]\nID = i2\nImage = rock\nPosition = 110,100\n\n");
			tick(_l);
			// i1 covers x 100 to 119, i2 110 to 129; (112, 105) overlaps both and the later one,
			// i2, is returned.
			Assert.Same(level._interact_images["i2"], collision.collide_with_objInteractive(new Rectangle(112, 105, 2, 2)));
			Assert.Null(collision.collide_with_objInteractive(new Rectangle(300, 300, 2, 2)));
		}
	}
}
