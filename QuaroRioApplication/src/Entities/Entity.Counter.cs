using QuaroRio.Application.Misc;

namespace QuaroRio.Application.Entities
{
    /// <summary>
    /// Keeps the run's record: whether the ball broke, and on which obstacle.
    /// </summary>
    public class Counter : Entity
    {
        public DisplayLevelProgress displayLevelProgress;
        public bool brokenBall;
        public string fail;

        public void OnTimeFail(string id)
        {
            brokenBall = true;
            fail = id;
        }
    }
}
