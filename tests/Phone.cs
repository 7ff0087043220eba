using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using XNACS1Lib;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace _490final.Tests
{
    /// <summary>
    /// Starts the real FinalGame in its 480 x 800 window and steps it a frame at a time, handing it
    /// a finger through MonoGame's touch panel as XNACS1Base does with the mouse.
    /// </summary>
    sealed class Phone : IDisposable
    {
        readonly StringWriter console = new StringWriter();
        readonly Stopwatch sinceLift = new Stopwatch();
        readonly TextWriter standardOut = Console.Out;

        public Phone()
        {
            Console.SetOut(console);
            // One game a process on the phone: FinalGame's view flags start as a new process has them.
            FinalGame.isZoomed = false;
            FinalGame.allowMovement = true;
            Game = new FinalGame { IsFixedTimeStep = false, InactiveSleepTime = TimeSpan.Zero };
            Game.RunOneFrame();
        }

        public FinalGame Game { get; }

        /// <summary>
        /// Everything the game wrote to the console: its sound cues.
        /// </summary>
        public string Cues { get { return console.ToString(); } }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Game.RunOneFrame();
            }
        }

        void Touch(TouchLocationState state, Vector2 position)
        {
            XNACS1Base.addTouchEvent.Invoke(null, new object[] { 1, state, position });
            Game.RunOneFrame();
            if (state == TouchLocationState.Released)
            {
                sinceLift.Restart();
            }
        }

        /// <summary>
        /// A new touch waits until the last one is 0.35 s old on the game's clock, so that MonoGame
        /// does not take it for the second half of a double tap (0.3 s).
        /// </summary>
        void Press(Vector2 position)
        {
            if (sinceLift.IsRunning && sinceLift.ElapsedMilliseconds < 350)
            {
                Thread.Sleep(350 - (int)sinceLift.ElapsedMilliseconds);
                Game.RunOneFrame();
            }
            Touch(TouchLocationState.Pressed, position);
        }

        public void Tap(float x, float y)
        {
            Press(new Vector2(x, y));
            Touch(TouchLocationState.Released, new Vector2(x, y));
        }

        public void DoubleTap(float x, float y)
        {
            Tap(x, y);
            Touch(TouchLocationState.Pressed, new Vector2(x, y));
            Touch(TouchLocationState.Released, new Vector2(x, y));
        }

        public void Drag(float x, float y, float dx, float dy)
        {
            Vector2 start = new Vector2(x, y);
            Press(start);
            for (int i = 1; i <= 10; i++)
            {
                Touch(TouchLocationState.Moved, start + new Vector2(dx, dy) * i / 10);
            }
            Touch(TouchLocationState.Released, start + new Vector2(dx, dy));
        }

        /// <summary>
        /// The primitives the game draws, in draw order.
        /// </summary>
        public IEnumerable<XNACS1Primitive> Drawn
        {
            get { return XNACS1Primitive.autoDrawSet.Where(p => p.Visible).ToList(); }
        }

        public XNACS1Primitive Shown(string label)
        {
            return Drawn.LastOrDefault(p => p.Label == label);
        }

        public List<T> DrawnOf<T>()
        {
            return Drawn.OfType<T>().ToList();
        }

        /// <summary>
        /// Main menu, Play Game, then the level's button.
        /// </summary>
        public void StartLevel(int level)
        {
            Tap(240, 360);
            Tap(240, 192 + 96 * (level - 1));
            Frames(1);
        }

        /// <summary>
        /// Opens the add menu and taps the part's button (0 wood ramp .. 4 fan, 5 cancel).
        /// </summary>
        public void AddPart(int button)
        {
            Tap(48, 40);
            Tap(120 + 240 * (button % 2), 160 + 240 * (button / 2));
        }

        public void Dispose()
        {
            Game.Dispose();
            Console.SetOut(standardOut);
        }
    }
}
