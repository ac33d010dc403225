/*
 * Color space choice that both video textures pass to the media player.
 */
namespace weltaRex
{
    public enum ColorSpace
    {
        Gamma,
        Linear
    }
}
