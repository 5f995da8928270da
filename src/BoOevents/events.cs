namespace BoOevents {
	internal class events {
		/// <summary>
		/// Set when the background scrolls this tick and cleared at the end of the tick.
		/// </summary>
		public static bool bg_update = false; // update of the background cause of the movement
	}
}
