using SdlDotNet.Core;

namespace BoO_Main {
    using System;
    using SdlDotNet;
    using SdlDotNet.Core;
    using SdlDotNet.Graphics;
    using System.Drawing;
    using BoO;
    using BoO.lib.obj;
    using SdlDotNet.Graphics.Sprites;
    using BoO_Config;
    using System.Reflection;
    using System.IO;
    using System.Xml.XPath;
    using System.Collections.Generic;
    using System.Timers;
    public class Game_start
    {
        TextSprite gamelabel;
        level l1;
        
        // methods
        [STAThread]
        public static void Main()
        {
            Game_start game = new Game_start();
            game.Start();
        }
        
        public Game_start()
        {
            // Opens an 800x600 window with 32 bits per pixel, fullscreen only when configured.
            SdlDotNet.Graphics.Video.SetVideoMode(BoO_Config.Video.res_h, BoO_Config.Video.res_v, 32, false, false, BoO_Config.Video.fullscreen, false, true);
            SdlDotNet.Graphics.Video.WindowCaption = "RPG unknown <dev>";
            // _init_main must run before _init_graphics, because level loading needs
            // PROGRAM_ROOT_PATH and the key entries.
            _init_main();
            _init_graphics();
            _init_screen();
        }
        /// <summary>
        /// The key names must exist before the first tick, because move reads them through the
        /// indexer and a missing key throws.
        /// </summary>
        Dictionary<string, bool> keyactions = new Dictionary<string, bool>(4);
        public void Start() {
            // The game runs at 30 ticks a second, so with speed 10 the character moves about 300
            // pixels a second.
            Events.Fps = 30;
            Events.KeyboardDown += new EventHandler<SdlDotNet.Input.KeyboardEventArgs>(eKeyDown);
            Events.KeyboardUp += new EventHandler<SdlDotNet.Input.KeyboardEventArgs>(eKeyUp);
            Events.Tick += new EventHandler<TickEventArgs>(eTick);
            Events.Quit += new EventHandler<QuitEventArgs>(eQuit);
            Events.Run();
        }
        
        void _init_main()
        {
            string os;
            switch((Environment.OSVersion.Platform).ToString())
            {
                case "Win32NT":
                    os = "WINDOWS";
                    break;
                case "Unix":
                    os = "UNIX";
                    break;
                default:
                    os = "UNKNOWN";
                    break;
            }
            BoO_Config.Main.OS = os;
            Assembly a = Assembly.GetEntryAssembly();
            // Image paths are resolved from the executable's folder, not from the working folder.
            BoO_Config.Main.PROGRAM_ROOT_PATH = Path.GetDirectoryName(a.Location);
            keyactions.Add("up", false);
            keyactions.Add("down", false);
            keyactions.Add("left", false);
            keyactions.Add("right", false);
            // button_1 is set only on a key press and cleared after each tick, so one press counts
            // once.
            keyactions.Add("button_1", false);
        }
        
        void _init_graphics()
        {
            l1 = new level(10, "start");
        }
        
        void _init_screen()
        {
            // The font path is relative, so it depends on the working folder.
            gamelabel = new TextSprite("SDL-RPG-Engine v 0.0.3 CS <dev> on " + BoO_Config.Main.OS, new SdlDotNet.Graphics.Font("data/font/LiberationSans-Regular.ttf", 13));
            // Places the label 10 pixels from the top right corner.
            gamelabel.Position = new Point(BoO_Config.Video.res_h - gamelabel.Width - 10, 10);
            SdlDotNet.Graphics.Video.Screen.Blit(gamelabel, new Point(BoO_Config.Video.res_h - gamelabel.Width - 10, 10));
        }
        
        private void eKeyUp(object sender, SdlDotNet.Input.KeyboardEventArgs e)
        {
            // Scancodes 75, 77, 72 and 80 are left, right, up and down.
            if (e.Scancode == 75) {
                keyactions["left"] = false;
            } else if (e.Scancode == 77) { // right
				keyactions["right"] = false;
			} else if (e.Scancode == 72) { // up
				keyactions["up"] = false;
			} else if (e.Scancode == 80) { // down
				keyactions["down"] = false;
			}
        }

        // handler for keydown events
        private void eKeyDown(object sender, SdlDotNet.Input.KeyboardEventArgs e)
        {
            if (e.Scancode == 1) { // esc
                Events.QuitApplication();
            }
			if(e.Scancode == 75) { // this stuff is ported from my earlier SL-RPG-Engine written in python...
				// and because i have only one idea for a method how to process keydown i need to gather all these informations...
				keyactions["left"] = true;
			}
			if(e.Scancode == 77) { // right
				keyactions["right"] = true;
			}
			if(e.Scancode == 72) { // up
				keyactions["up"] = true;
			}
			if(e.Scancode == 80) { // down
				keyactions["down"] = true;
			}
			// Scancode 30 triggers button_1.
			if(e.Scancode == 30) {
				keyactions["button_1"] = true;
			}
			Console.WriteLine(e.Scancode);
        }
        
        // handler for tick events
        private void eTick(object sender, TickEventArgs e)
        {
            // we pass our little keyactions system to the level...
            l1.keys = this.keyactions;
            // update Main scrolling background and map in general...
            l1.update_background(); // also updated the char image nearby the backround scrolling to look smooth
            // usually we now update the chars for their positions... but we do not have to update our playable character seperatly as it is already updated in the backgroun movement
            l1.update_main();
            // but we have to update all the fixed objects... they are independent from the background image and thus moving freely accross it.
            l1.update_objsStatic(); // don't have to return values as every object is equiped with a list for calculation of possible collision
            l1.update_objsInteractive();
            l1.update_characters(); // except for playablechar due to coords etc...
            l1.update_objsAbove();
            // now as everything is up update 'em
            // render the map...
            l1.render_background();
            // now render the objects on the map
            l1.render_objsStatic();
            l1.render_objsInteractive();
            // afterwards render the chars
            l1.render_characters();
            l1.render_objsAbove();
            
            // The label is drawn last, on top of everything.
            SdlDotNet.Graphics.Video.Screen.Blit(gamelabel);
            SdlDotNet.Graphics.Video.Screen.Update(); // doing our little Game_start "loop"
            // Clears the scroll flag so the next tick starts without one.
            BoOevents.events.bg_update = false;
            reset_keys(new String[] {"button_1"});
        }
        
        private void reset_keys(String[] keys) {
        	for(int i=0; i < keys.Length; i++) {
				keyactions[keys[i]] = false;
			}
        }
        
        private void eQuit(object sender, QuitEventArgs e)
        {
            // processing when user close the window
            Events.QuitApplication();
        }
    }
}
