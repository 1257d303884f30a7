/*
 * Lists the three beat types a level line can carry.
 */
namespace QuaroRio.Config
{
    public enum BeatType { SCALE_Y, SCALE_X, SCALE_XY }
}
