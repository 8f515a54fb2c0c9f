// Stand-in for the bloom post-process component: a renderer, not rebuilt here. It takes its
// place among the game's components and leaves the frame as it was drawn.
using Microsoft.Xna.Framework;

namespace firefly
{
    public class BloomComponent : DrawableGameComponent
    {
        public BloomComponent(Game game)
            : base(game)
        {
        }
    }
}
