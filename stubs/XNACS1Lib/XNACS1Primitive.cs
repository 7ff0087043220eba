// Stand-in for XNACS1Lib's XNACS1Primitive: position, motion, looks and the auto-draw set.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    public enum SpriteSheetAnimationMode
    {
        Normal,
        Play
    }

    /// <summary>
    /// Base of the drawable shapes. A primitive joins the auto-draw set when it is constructed;
    /// XNACS1Base draws the set in order and moves each member whose ShouldTravel is true.
    /// </summary>
    public abstract class XNACS1Primitive
    {
        internal static readonly List<XNACS1Primitive> autoDrawSet = new List<XNACS1Primitive>();

        private bool inAutoDrawSet;
        private Vector2 velocityDirection;
        private float speed;

        protected XNACS1Primitive(Vector2 center, Vector2 size)
        {
            Center = center;
            Size = size;
            AddToAutoDrawSet();
        }

        protected static World World { get { return XNACS1Base.World; } }

        public Vector2 Center { get; set; }
        public float CenterX { get { return Center.X; } set { Center = new Vector2(value, Center.Y); } }
        public float CenterY { get { return Center.Y; } set { Center = new Vector2(Center.X, value); } }

        /// <summary>
        /// Width and height in world units.
        /// </summary>
        public virtual Vector2 Size { get; set; }
        public float SizeX { get { return Size.X; } }
        public float SizeY { get { return Size.Y; } }

        /// <summary>
        /// Always VelocityDirection * Speed; setting it sets both.
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocityDirection * speed; }
            set
            {
                speed = value.Length();
                velocityDirection = speed > 0 ? value / speed : Vector2.Zero;
            }
        }
        public float VelocityX { get { return Velocity.X; } set { Velocity = new Vector2(value, Velocity.Y); } }
        public float VelocityY { get { return Velocity.Y; } set { Velocity = new Vector2(Velocity.X, value); } }

        /// <summary>
        /// A unit vector, or zero when set to zero.
        /// </summary>
        public Vector2 VelocityDirection
        {
            get { return velocityDirection; }
            set { velocityDirection = value == Vector2.Zero ? Vector2.Zero : Vector2.Normalize(value); }
        }
        public float Speed { get { return speed; } set { speed = value; } }
        public bool ShouldTravel { get; set; }

        /// <summary>
        /// Degrees, counter-clockwise.
        /// </summary>
        public float RotateAngle { get; set; }
        public Vector2 FrontDirection
        {
            get
            {
                double radians = MathHelper.ToRadians(RotateAngle);
                return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
            }
        }
        /// <summary>
        /// FrontDirection turned by +90 degrees.
        /// </summary>
        public Vector2 NormalDirection { get { return new Vector2(-FrontDirection.Y, FrontDirection.X); } }

        public string Texture { get; set; }
        public Color Color { get; set; } = Color.White;
        public string Label { get; set; }
        public Color LabelColor { get; set; } = Color.Black;
        public bool Visible { get; set; } = true;

        public bool UseSpriteSheet { get; set; }
        public bool UseSpriteSheetAnimation { get; set; }
        /// <summary>
        /// Columns, rows and padding of the sheet; kept as set, since no art ships.
        /// </summary>
        internal Point SpriteSheetGrid { get; private set; }
        internal int SpriteSheetPadding { get; private set; }
        /// <summary>
        /// First and last frame and ticks per frame of the animation; kept as set.
        /// </summary>
        internal Rectangle SpriteAnimationFrames { get; private set; }
        internal uint TicksPerFrame { get; private set; }
        internal SpriteSheetAnimationMode AnimationMode { get; private set; }

        public void SetTextureSpriteSheet(string texture, int columns, int rows, int padding)
        {
            Texture = texture;
            SpriteSheetGrid = new Point(columns, rows);
            SpriteSheetPadding = padding;
        }

        public void SetTextureSpriteAnimationFrames(int beginX, int beginY, int endX, int endY, uint ticksPerFrame,
                                                    SpriteSheetAnimationMode mode = SpriteSheetAnimationMode.Normal)
        {
            SpriteAnimationFrames = new Rectangle(beginX, beginY, endX - beginX, endY - beginY);
            TicksPerFrame = ticksPerFrame;
            AnimationMode = mode;
        }

        #region Auto-draw set
        public bool IsInAutoDrawSet()
        {
            return inAutoDrawSet;
        }

        /// <summary>
        /// Appends this primitive to the draw order, unless it is already there.
        /// </summary>
        public void AddToAutoDrawSet()
        {
            if (!inAutoDrawSet)
            {
                autoDrawSet.Add(this);
                inAutoDrawSet = true;
            }
        }

        public virtual void RemoveFromAutoDrawSet()
        {
            TakeOutOfAutoDrawSet();
        }

        /// <summary>
        /// Moves this primitive to the end of the draw order, so it is drawn over the rest. It does
        /// not go through the overridable RemoveFromAutoDrawSet.
        /// </summary>
        public void TopOfAutoDrawSet()
        {
            TakeOutOfAutoDrawSet();
            AddToAutoDrawSet();
        }

        private void TakeOutOfAutoDrawSet()
        {
            if (inAutoDrawSet)
            {
                autoDrawSet.Remove(this);
                inAutoDrawSet = false;
            }
        }
        #endregion

        #region Collision
        /// <summary>
        /// True when the two shapes overlap; a rectangle counts with its rotation.
        /// </summary>
        public bool Collided(XNACS1Primitive other)
        {
            XNACS1Circle myCircle = this as XNACS1Circle;
            XNACS1Circle otherCircle = other as XNACS1Circle;
            if (myCircle != null && otherCircle != null)
            {
                return Vector2.Distance(Center, other.Center) < myCircle.Radius + otherCircle.Radius;
            }
            if (myCircle != null || otherCircle != null)
            {
                XNACS1Circle circle = myCircle ?? otherCircle;
                XNACS1Primitive box = myCircle != null ? other : this;
                // The circle's centre in the box's own frame, then its nearest point on the box.
                Vector2 offset = circle.Center - box.Center;
                Vector2 local = new Vector2(Vector2.Dot(offset, box.FrontDirection), Vector2.Dot(offset, box.NormalDirection));
                Vector2 nearest = Vector2.Clamp(local, -box.Size / 2, box.Size / 2);
                return Vector2.Distance(local, nearest) < circle.Radius;
            }
            // Two boxes overlap unless one of their four axes separates them.
            foreach (Vector2 axis in new[] { FrontDirection, NormalDirection, other.FrontDirection, other.NormalDirection })
            {
                if (Math.Abs(Vector2.Dot(other.Center - Center, axis)) >= HalfExtentAlong(axis) + other.HalfExtentAlong(axis))
                {
                    return false;
                }
            }
            return true;
        }

        private float HalfExtentAlong(Vector2 axis)
        {
            return Math.Abs(Vector2.Dot(FrontDirection, axis)) * Size.X / 2 + Math.Abs(Vector2.Dot(NormalDirection, axis)) * Size.Y / 2;
        }
        #endregion
    }
}
