/*
 * Lists the beat action types; NONE is the enum's default value.
 */
namespace QuaroRio.Application.Level
{
    public enum BeatActionType { NONE, ROTATION, SCALEY }
}
