/*
 * Declares Promotion's nested serializable Texts struct, which holds no fields.
 */
namespace QuaroRio.Application.Screens
{
    public partial class Promotion
    {
        [System.Serializable]
        public struct Texts
        {
        }
    }
}
