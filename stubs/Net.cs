// Stand-in for XNA's Microsoft.Xna.Framework.Net: the session properties that the LIVE
// high score component is created with. No network session is made here.
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSessionProperties
    {
    }
}
