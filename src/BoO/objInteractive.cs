/*
 * Places an animated sprite that can take part in collisions and receive button presses. Its map
 * position coord is kept apart from its screen position vcoord, which move recomputes from
 * share.map_coord before render blits the sprite there. Animations are registered by name with
 * set_anim, chosen with set_cur_anim and started or stopped with the boolean set_anim. Calling
 * move before render each frame keeps the sprite drawn at the current map offset and, when collide
 * is set, adds its rectangle to level.collides.
 */
using System.Collections.Generic;
using SdlDotNet.Graphics;
using SdlDotNet.Graphics.Sprites;
using SdlDotNet.Graphics.Primitives;
using System.Drawing;
using interfaces = BoO.lib.obj.interfaces;

namespace BoO
{
    namespace lib {
        namespace obj
        {
            class objInteractive : interfaces.ICoord, interfaces.IButton
            {
                /// <summary>
                /// _coord is the position on the map and _vcoord the position on screen; _rec and
                /// _vrec pair each point with the sprite's size.
                /// </summary>
                protected Point _vcoord, _coord;
                protected Rectangle _vrec, _rec;
                /// <summary>
                /// When true, move registers this object's rectangle for collision.
                /// </summary>
                protected bool collide;
                protected AnimatedSprite _anim;
                //animation
                protected string _cur_anim;


                /// <summary>
                /// Both positions start at vc. The setters run before _anim exists, so _rec and
                /// _vrec stay empty until a later set or update call recomputes them.
                /// </summary>
                public objInteractive(bool c, Point vc)
                {
                    this.collide = c;
                    this.sett_coord(vc);
                    this.sett_vcoord(vc);
                    this._anim = new AnimatedSprite();
                    _anim.Position = this._vcoord;
                }

                /// <summary>
                /// Wraps surcol in one animation with the given delay and stores it under the name
                /// anim, which set_cur_anim can then select.
                /// </summary>
                public void set_anim(string anim, SurfaceCollection surcol, int delay)
                {
                    AnimationCollection tmp = new AnimationCollection();
                    tmp.Add(surcol);
                    tmp.Delay = delay;
                    this._anim.Animations.Add(anim, tmp);
                }

                public void set_cur_anim(string anim)
                {
                    this._anim.CurrentAnimation = anim;
                    this._cur_anim = anim;
                }

                public void set_anim(bool anim)
                {
                    this._anim.Animate = anim;
                }

                //this is used to position and collide the object
                public void move(Dictionary<string, bool> keys)
                {
                    // Screen position is map position minus the map offset: coord (300,200) with
                    // map_coord (250,50) gives (50,150).
                    this.sett_vcoord(this._coord.X - share.map_coord.X, this._coord.Y - share.map_coord.Y);
                    // Keeps the sprite's own Position in step with the newly computed _vcoord.
                    this._anim.Position = this._vcoord;
                    if (this.collide)
                    {
                        // The rectangle is built from _coord rather than _vcoord, so it is in map
                        // coordinates.
                        level.collides.Add(new Rectangle(this._coord, this._anim.Size));
                    }
                }

                public void render()
                {
                    Video.Screen.Blit(this._anim, this._vcoord);
                }

                /// <summary>
                /// Moves by an offset: coord (5,5) updated by (2,-1) becomes (7,4); _rec is
                /// refreshed only once _anim exists.
                /// </summary>
                public void update_coord(int x, int y)
                {
                    this._coord.X += x;
                    this._coord.Y += y;
                    if (this._anim != null)
                    {
                        this._rec = new Rectangle(this._coord, this._anim.Size);
                    }
                }
                public void update_coord(Point p)
                {
                    this.update_coord(p.X, p.Y);
                }
                public void update_vcoord(int x, int y)
                {
                    this._vcoord.X += x;
                    this._vcoord.Y += y;
                    if (this._anim != null)
                    {
                        this._vrec = new Rectangle(this._vcoord, this._anim.Size);
                    }
                }
                public void update_vcoord(Point p)
                {
                    this.update_vcoord(p.X, p.Y);
                }
                /// <summary>
                /// Replaces the position outright, unlike update_coord, which adds to it.
                /// </summary>
                public void sett_coord(int x, int y)
                {
                    this._coord.X = x;
                    this._coord.Y = y;
                    if (this._anim != null)
                    {
                        this._rec = new Rectangle(this._coord, this._anim.Size);
                    }
                }
                public void sett_coord(Point p)
                {
                    this.sett_coord(p.X, p.Y);
                }
                public void sett_vcoord(int x, int y)
                {
                    this._vcoord.X = x;
                    this._vcoord.Y = y;
                    if (this._anim != null)
                    {
                        this._vrec = new Rectangle(this._vcoord, this._anim.Size);
                    }
                }
                public void sett_vcoord(Point p)
                {
                    this.sett_vcoord(p.X, p.Y);
                }

                public Point coord { get { return _coord; } }
                public Point vcoord { get { return _vcoord; } }
                public Rectangle rec { get { return _rec; } }
                public Rectangle vrec { get { return _vrec; } }

                #region Interface IButton
                public void on_button1_press()
                {
                }

                public void on_button2_press()
                {
                }

                public void on_button3_press()
                {
                }
                #endregion
 
            }
        }
    }
}
