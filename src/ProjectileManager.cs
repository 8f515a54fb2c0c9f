/*
 * Holds a list of projectiles behind a property whose setter replaces the whole list, so code
 * holding the old list no longer sees later changes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace firefly
{
    public class ProjectileManager
    {
        private List<Projectile> projectileList = new List<Projectile>();

        public List<Projectile> ProjectileList
        {
            get { return projectileList; }
            set { projectileList = value; }
        }

    }
}
