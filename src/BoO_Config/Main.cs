/*
 * Static settings: data folder paths, a default speed, and the root path and OS name set at
 * startup.
 */
namespace BoO_Config {
	internal class Main {
		public static string level_dir = "data/level";
		public static string char_dir = "data/img/char";
		public static string map_dir = "data/maps";
		public static string obj_dir = "data/img/obj";

		public static int standard_speed = 10;
		
		public static string PROGRAM_ROOT_PATH;
		public static string OS;
	}
}
