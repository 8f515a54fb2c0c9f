/*
 * Holds a level's map data, collision grid and textures, and scrolls the view over them. offset is
 * the map's shift on screen and is normally 0 or negative on each axis. SetLevelSize must run
 * first, because until then the width and height are 0 and the right and down limits block
 * scrolling. UpdateScroll takes the player's screen rectangle and scrolls when the player passes
 * lines near the view edges, then keeps scrolling for a while afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using firefly_data;

namespace firefly
{
    public class Level
    {
        protected MapData mapData;
        protected int[,] collisionData;
        protected Texture2D[] mapTexture;

        private int scrollsPerDetect = 37;

        private int scrollCountLeft = 0;
        private int scrollCountRight = 0;
        private int scrollCountUp = 0;
        private int scrollCountDown = 0;

        private int viewWidth = 1280;
        private int viewHeight = 720;
        private int levelWidth = 0;
        private int levelHeight = 0;

        public void SetLevelSize(int HorizontalTiles, int VerticalTiles)
        {            
            // Each tile is 20 pixels, so 160 by 120 tiles gives a 3200 by 2400 pixel level.
            levelWidth = HorizontalTiles * 20;
            levelHeight = VerticalTiles * 20;
        }

        public Rectangle LightSourceRect = new Rectangle();
        public Vector2 AvaStartPosition = new Vector2();
        public Vector2 offset = new Vector2();
        private int scrollSpeed = 4;

        private float LeftLineX = 450f;
        private float RightLineX = 830f;
        private float TopLineY = 270f;
        private float BottomLineY = 450f;

        public LevelAnimation LevelAnimation = new LevelAnimation();

        //------- Datamembers ---------
        public MapData MapData
        {
            get { return this.mapData; }
            set { this.mapData = value; }
        }
        public int[,] CollisionData
        {
            get { return this.collisionData; }
            set { this.collisionData = value; }
        }
        public Texture2D[] MapTexture
        {
            get { return this.mapTexture; }
            set { this.mapTexture = value; }
        }
        public Vector2 getMapTexturePosition()
        {
            return this.offset;
        }
     
        public void ScrollUp()
        {
            if (offset.Y < 0)
                offset.Y += scrollSpeed;
        }

        public void ScrollDown()
        {
            // The lowest offset is minus the level height less the 720-pixel view: for a 2400-high
            // level that is -1680, reached exactly in 4-pixel steps from 0.
            if (offset.Y > -(levelHeight - viewHeight))
                offset.Y -= scrollSpeed;
        }

        public void ScrollRight()
        {
            if (offset.X > -(levelWidth - viewWidth))
                offset.X -= scrollSpeed;
        }

        public void ScrollLeft()
        {            
            if (offset.X < 0)
                offset.X += scrollSpeed;
        }

        public void UpdateScroll(Rectangle playerRect)
        {
            // Left and right exclude each other, as do up and down, so each call triggers at most
            // one horizontal and one vertical scroll.
            if (playerRect.X < LeftLineX)
            {
                ScrollLeft();
                scrollCountLeft = scrollsPerDetect;
            }
            else if (playerRect.X > RightLineX)
            {
                ScrollRight();
                scrollCountRight = scrollsPerDetect;
            }

            if (playerRect.Y > BottomLineY)
            {
                ScrollDown();
                scrollCountDown = scrollsPerDetect;
            }
            else if (playerRect.Y < TopLineY)
            {
                ScrollUp();
                scrollCountUp = scrollsPerDetect;
            }

            // The counters add a second step in the same call, so a player past a line scrolls 8
            // pixels per call. Once the player is back inside, scrolling goes on at 4 pixels per
            // call for 36 more calls, 144 pixels in all, until the counter reaches 0.
            if (scrollCountUp > 0)
                ScrollUp();
            if (scrollCountDown > 0)
                ScrollDown();
            if (scrollCountLeft > 0)
                ScrollLeft();
            if (scrollCountRight > 0)
                ScrollRight();

            if (scrollCountLeft > 0)
                scrollCountLeft--;
            if (scrollCountRight > 0)
                scrollCountRight--;
            if (scrollCountUp > 0)
                scrollCountUp--;
            if (scrollCountDown > 0)
                scrollCountDown--;
        }
    }
}
