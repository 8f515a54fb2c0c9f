/*
 * Holds one projectile's drawing, damage and collision state. UpdateFrame is virtual, and this
 * base version only deactivates a projectile once it has collided, if DestroyOnCollision allows.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace firefly
{
    public class Projectile
    {
        public Boolean DestroyOnCollision = true;
        public Boolean HasCollided = false;

        public Texture2D ProjectileTexture;
        public Vector2 CurrentPosition;
        public Vector2 ScreenPosition;
        public Rectangle DisplayRect;
        public float Scale = 1;

        public float Rotation = 0;
        public Vector2 Origin = new Vector2(0, 0);

        public int Damage;
        public float Duration;
        public int StunFactor;
        public int KnockBackFactor;
        public Player PlayerRef;
        public Rectangle CollisionArea;
        private Color opacityColor = new Color(255f, 255f, 255f, 1f);

        public bool IsActive;
        public Vector2[] originationPoint;


        public Color OpacityColor
        {
            get { return opacityColor; }
        }

        /// <summary>
        /// Changes only the alpha of the tint, leaving red, green and blue as they are.
        /// </summary>
        public void setOpacityColor(byte opacity)
        {
            opacityColor.A  = opacity;
        }



        public virtual void UpdateFrame(GameTime gameTime)
        {
            // Both flags must be true; nothing here sets IsActive back to true.
            if (this.HasCollided && this.DestroyOnCollision)
                this.IsActive = false;
        }

    }
}
