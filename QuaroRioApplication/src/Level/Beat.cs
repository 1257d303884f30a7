/*
 * Carries the number of a whole beat that Generator raises through EventManager.
 */
namespace QuaroRio.Application.Level
{
    public class Beat
    {
        public int number;

        public Beat(int number)
        {
            this.number = number;
        }
    }
}
