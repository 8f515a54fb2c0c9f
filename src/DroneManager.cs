/*
 * Keeps the static list of free firefly drones and spawns, updates and draws them. Removal is
 * deferred: RemoveDrone only queues a drone, and UpdateDrones takes queued drones out before
 * updating the rest, so code running while DroneList is walked can ask for removal without
 * shifting its indices. LoadContent is an instance method that fills the static textures AddDrone
 * passes to each new drone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace firefly
{
    public class DroneManager
    {
        static Texture2D DroneTexture;
        static Texture2D DroneTextureTrad;
        static Texture2D DroneRing;

        public static System.Random random = new System.Random();
        public static List<FireflyDrone> DroneList = new List<FireflyDrone>();
        static List<FireflyDrone> DroneToRemoveList = new List<FireflyDrone>();

        public static List<FireflyDrone> DronesToCashIn = new List<FireflyDrone>();

        public void LoadContent(ContentManager c)
        {
            DroneTexture = c.Load<Texture2D>("Character\\Firefly\\Firefly");
            DroneTextureTrad = c.Load<Texture2D>("Character\\Firefly\\Firefly-trad");
            DroneRing = c.Load<Texture2D>("Character\\Firefly\\Ring");
        }

        public static void DrawFreeDrones(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // The tint comes from GameProperties.FireflyColors at each drone's DrawColorIndex, and
            // the scale comes from the drone itself.
            for(int i = 0; i<DroneList.Count;i++)
                spriteBatch.Draw(
                            DroneList[i].Fly,                           //texture
                            DroneList[i].ScreenPosition,                //position
                            DroneList[i].DisplayRect,                   //Rectangle
                            GameProperties.FireflyColors[DroneList[i].DrawColorIndex],
                            DroneList[i].Rotation,                      //rotation
                            DroneList[i].Origin,                        //origin
                            DroneList[i].Scale,                         //scale
                            SpriteEffects.None,                         //SpriteEffects.None,
                            0);                                         //float depth
            spriteBatch.End();
        }

        public static void UpdateDrones(GameTime gameTime, Vector2 offset)
        {
     
            // Queued drones are taken out before updating, and the queue is then cleared.
            for(int i = 0; i<DroneToRemoveList.Count;i++)
            {
                // A drone queued twice is removed once; the second List.Remove finds nothing and
                // returns false.
                DroneList.Remove(DroneToRemoveList[i]);
            }
            DroneToRemoveList.Clear();

            for (int i=0; i<DroneList.Count;i++)
                DroneList[i].UpdateDrone(gameTime, offset);
       
        }

        public static void AddDrone(Vector2 position, int colorIndex)
        {
            // Butterfly style uses the Firefly sheet and any other style the traditional one; both
            // share the ring texture.
            if (GameProperties.FireflyStyle == FireflyStyle.Butterfly)
                DroneList.Add(new FireflyDrone(position, DroneTexture, DroneRing));
             else
                DroneList.Add(new FireflyDrone(position, DroneTextureTrad, DroneRing));
            
        }

        public static void RemoveDrone(FireflyDrone droneToRemove)
        {
            // Until the next UpdateDrones, the drone stays in DroneList and can still be drawn.
            DroneToRemoveList.Add(droneToRemove);
        }

        public static void MaintainDroneList(int inTowCount)
        {
            // Both limits must hold: with 3 free drones, 7 in tow and a screen maximum of 10, 7 +
            // 3 is not below 10, so nothing spawns.
            if (DroneList.Count < LevelManager.CurrentFireflies && inTowCount + DroneList.Count < LevelManager.MaxTotalFirefliesOnScreen)
            {

                // At most one drone is added per call, at a random X from 50 to 2999, 40 pixels
                // above the top edge.
                int x = random.Next(50, 3000);

                AddDrone(new Vector2(x, -40), x % 6);
            }
        }
    }
}
