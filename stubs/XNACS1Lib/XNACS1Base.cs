// Stand-in for XNACS1Lib's XNACS1Base: the game loop, the phone's touch screen, drawing and sound.
using System;
using System.IO;
using System.Reflection;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace XNACS1Lib
{
    /// <summary>
    /// A game on an upright 480 x 800 phone screen. Each tick hands the mouse to the touch panel
    /// as one finger, runs UpdateWorld, then moves the travelling primitives; Draw draws the
    /// auto-draw set in order.
    /// </summary>
    public abstract class XNACS1Base : Game
    {
        public const int ScreenWidth = 480;
        public const int ScreenHeight = 800;
        const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        const int FontSize = 18;

        /// <summary>
        /// MonoGame's internal TouchPanel.AddEvent(int, TouchLocationState, Vector2).
        /// </summary>
        internal static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        static readonly Random random = new Random();

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Texture2D pixel;
        private Texture2D disc;
        private SpriteFontBase font;
        private bool fingerDown;

        public static World World { get; private set; } = new World();

        protected XNACS1Base()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = ScreenWidth;
            graphics.PreferredBackBufferHeight = ScreenHeight;
            IsMouseVisible = true;
            // A new game starts on an empty world.
            World = new World();
            XNACS1Primitive.autoDrawSet.Clear();
        }

        protected override void Initialize()
        {
            base.Initialize();
            Window.Position = Point.Zero;
            World.TicksInASecond = (int)Math.Round(1 / TargetElapsedTime.TotalSeconds);

            spriteBatch = new SpriteBatch(GraphicsDevice);
            pixel = new Texture2D(GraphicsDevice, 1, 1);
            pixel.SetData(new[] { Color.White });
            disc = MakeDisc(64);
            FontSystem fontSystem = new FontSystem();
            fontSystem.AddFont(File.ReadAllBytes(FontFile));
            font = fontSystem.GetFont(FontSize);

            InitializeWorld();
        }

        protected virtual void InitializeWorld()
        {
        }

        protected virtual void UpdateWorld()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            HandMouseToTouchPanel();
            UpdateWorld();
            MoveTravellingPrimitives();
            base.Update(gameTime);
        }

        /// <summary>
        /// Moves each primitive whose ShouldTravel is true by its velocity, once a tick.
        /// </summary>
        internal static void MoveTravellingPrimitives()
        {
            foreach (XNACS1Primitive primitive in XNACS1Primitive.autoDrawSet)
            {
                if (primitive.ShouldTravel)
                {
                    primitive.Center += primitive.Velocity;
                }
            }
        }

        /// <summary>
        /// The left button stands in for one finger: Pressed when it goes down, Moved while it is
        /// held, Released when it comes up.
        /// </summary>
        private void HandMouseToTouchPanel()
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            TouchLocationState state;
            if (down)
            {
                state = fingerDown ? TouchLocationState.Moved : TouchLocationState.Pressed;
            }
            else if (fingerDown)
            {
                state = TouchLocationState.Released;
            }
            else
            {
                return;
            }
            fingerDown = down;
            addTouchEvent.Invoke(null, new object[] { 0, state, new Vector2(mouse.X, mouse.Y) });
        }

        #region Drawing
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(World.BackgroundColor);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            foreach (XNACS1Primitive primitive in XNACS1Primitive.autoDrawSet)
            {
                if (primitive.Visible)
                {
                    DrawPrimitive(primitive);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        private void DrawPrimitive(XNACS1Primitive primitive)
        {
            Vector2 position = World.ToScreen(primitive.Center);
            Texture2D shape = primitive is XNACS1Circle ? disc : pixel;
            Vector2 scale = primitive.Size * World.Scale / shape.Width;
            spriteBatch.Draw(shape, position, null, FillColor(primitive), -MathHelper.ToRadians(primitive.RotateAngle),
                new Vector2(shape.Width / 2f), scale, SpriteEffects.None, 0);

            if (!string.IsNullOrEmpty(primitive.Label))
            {
                // Each line is centred on its own; the block is centred on the primitive.
                string[] lines = primitive.Label.Split('\n');
                Vector2 linePosition = position - new Vector2(0, lines.Length * font.LineHeight / 2f);
                foreach (string line in lines)
                {
                    spriteBatch.DrawString(font, line, linePosition - new Vector2(font.MeasureString(line).X / 2, 0), primitive.LabelColor);
                    linePosition.Y += font.LineHeight;
                }
            }
        }

        /// <summary>
        /// No art ships: a texture name is drawn as a light colour made from the name, times Color;
        /// "empty" is transparent and no texture is Color alone.
        /// </summary>
        private static Color FillColor(XNACS1Primitive primitive)
        {
            if (primitive.Texture == "empty")
            {
                return Color.Transparent;
            }
            if (string.IsNullOrEmpty(primitive.Texture))
            {
                return primitive.Color;
            }
            uint hash = 2166136261;
            foreach (char c in primitive.Texture)
            {
                hash = (hash ^ c) * 16777619;
            }
            Color placeholder = new Color(128 + (int)(hash & 127), 128 + (int)((hash >> 8) & 127), 128 + (int)((hash >> 16) & 127));
            return new Color(placeholder.ToVector4() * primitive.Color.ToVector4());
        }

        private Texture2D MakeDisc(int diameter)
        {
            Color[] texels = new Color[diameter * diameter];
            float radius = diameter / 2f;
            for (int i = 0; i < texels.Length; i++)
            {
                Vector2 offset = new Vector2(i % diameter + 0.5f - radius, i / diameter + 0.5f - radius);
                texels[i] = offset.Length() <= radius ? Color.White : Color.Transparent;
            }
            Texture2D texture = new Texture2D(GraphicsDevice, diameter, diameter);
            texture.SetData(texels);
            return texture;
        }
        #endregion

        /// <summary>
        /// Uniform in [min, max).
        /// </summary>
        public static float RandomFloat(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Uniform in [min, max): the upper bound is excluded.
        /// </summary>
        public static int RandomInt(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// No sound files or speaker here: a cue is written to the console.
        /// </summary>
        public static void PlayACue(string cueName)
        {
            Console.WriteLine("cue " + cueName);
        }

        public static void PlayBackgroundAudio(string cueName, float volume)
        {
            Console.WriteLine("background " + cueName);
        }
    }
}
