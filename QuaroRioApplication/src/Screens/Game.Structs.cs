/*
 * Declares Game's nested serializable Buttons struct, which holds no fields.
 */
namespace QuaroRio.Application.Screens
{
    public partial class Game
    {
        [System.Serializable]
        public struct Buttons
        {
        }
    }
}
