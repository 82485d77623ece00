/*
 * Sparkles that are born at EmitterLocation and drift, spin and fade out by count. Each Update
 * adds a fresh batch with random texture, colour, size, speed and lifetime, then moves every
 * particle one step and drops the expired ones. Draw paints whatever is still alive, so Update
 * must keep being called or the same particles stay frozen on screen.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RecycleFamily
{
    /// <summary>
    /// Sparkles at the phone booth: emits a few particles at EmitterLocation each update, moves
    /// and ages them, and draws the live ones.
    /// </summary>
    public class ParticleEngine
    {
        private Random random;
        public Vector2 EmitterLocation { get; set; }
        private List<Particle> particles;
        private List<Texture2D> textures;

        public ParticleEngine(List<Texture2D> textures, Vector2 location)
        {
            EmitterLocation = location;
            this.textures = textures;
            this.particles = new List<Particle>();
            random = new Random();
        }

        public void Update()
        {
            // Four new particles every update; with lifetimes averaging about 39.5 updates, about
            // 158 stay alive once the flow settles.
            for (int i = 0; i < 4; i++)
            {
                Particle particle = new Particle();
                particle.Texture = textures[random.Next(textures.Count)];
                particle.Position = EmitterLocation;
                // Each component lies in [-1, 1), so a particle moves at most about one pixel per
                // update on each axis; the spin lies in [-0.1, 0.1) radians per update.
                particle.Velocity = new Vector2((float)(random.NextDouble() * 2 - 1), (float)(random.NextDouble() * 2 - 1));
                particle.AngularVelocity = (float)(random.NextDouble() * 0.2 - 0.1);
                particle.Color = new Color((float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble());
                // A scale in [0, 1), so a particle is never drawn larger than its texture.
                particle.Size = (float)random.NextDouble();
                // Lives 20 to 59 updates. The ageing loop below already counts the update it is
                // born in, so a TTL of 20 disappears after exactly 20 updates.
                particle.TTL = 20 + random.Next(40);
                particles.Add(particle);
            }

            // Walking backwards lets RemoveAt shift only items that have already been visited.
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle particle = particles[i];
                particle.Position += particle.Velocity;
                particle.Angle += particle.AngularVelocity;
                particle.TTL--;
                if (particle.TTL <= 0)
                {
                    particles.RemoveAt(i);
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Opens and closes its own batch, so it must not be called inside another Begin/End
            // pair.
            spriteBatch.Begin();
            foreach (Particle particle in particles)
            {
                // Centring the origin makes rotation and scaling turn about Position; integer
                // halves drop half a pixel on odd sizes.
                Vector2 origin = new Vector2(particle.Texture.Width / 2, particle.Texture.Height / 2);
                spriteBatch.Draw(particle.Texture, particle.Position, null, particle.Color, particle.Angle, origin, particle.Size, SpriteEffects.None, 0f);
            }
            spriteBatch.End();
        }

        private class Particle
        {
            public Texture2D Texture;
            public Vector2 Position;
            public Vector2 Velocity;
            public float Angle;
            public float AngularVelocity;
            public Color Color;
            public float Size;
            public int TTL;
        }
    }
}
