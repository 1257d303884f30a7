/*
 * Declares Rent's serializable nested Buttons and Texts structs; neither holds fields.
 */
namespace QuaroRio.Application.Screens
{
    public partial class Rent
    {
        [System.Serializable]
        public struct Buttons
        {
        }

        [System.Serializable]
        public struct Texts
        {
        }
    }
}
