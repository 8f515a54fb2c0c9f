/*
 * Holds one particle's motion and age. Initialize sets its motion, size and rotation and restarts
 * its age, and Update advances it by a time step using simple Euler integration. Active reports
 * whether its age is still below Lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace firefly
{
    public class Particle
    {
        public float Lifetime
        {
            get { return this.lifetime; }
            set { this.lifetime = value; }
        }

        public float TimeSinceStart
        {
            get { return this.timeSinceStart; }
            set { this.timeSinceStart = value; }
        }

        public float Scale
        {
            get { return this.scale; }
            set { this.scale = value; }
        }

        public float Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }

        public float RotationSpeed
        {
            get { return this.rotationSpeed; }
            set { this.rotationSpeed = value; }
        }

        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        public Rectangle DisplayRect;

        public Color AlphaColor = new Color(255, 255, 255, 255);

        private float lifetime;
        private float timeSinceStart;
        private float scale;
        private float rotation;
        private float rotationSpeed;

        public bool Active
        {
            // A Lifetime of 0 or less makes the particle inactive from the start.
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float scale, float rotationSpeed,float rotation, Rectangle rect)
        {
            DisplayRect = rect;
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;

            TimeSinceStart = 0.0f;
            Rotation = rotation;
        }

        /// <summary>
        /// dt is in whatever unit Lifetime uses; LevelAnimation passes milliseconds, so velocity is
        /// per millisecond there.
        /// </summary>
        public void Update(float dt)
        {
            //velocity gets updated by acceleration
            Velocity += Acceleration * dt;
            //position gets updated by velocity
            Position += Velocity * dt;
            //rotation
            Rotation += RotationSpeed * dt;
            //age the particle
            TimeSinceStart += dt;
        }
    }
}
