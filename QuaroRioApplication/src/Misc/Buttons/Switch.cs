using QuaroRio.Entities;

namespace QuaroRio.Application.Misc.Buttons
{
    /// <summary>
    /// An on/off button; a tap flips it and runs its handler.
    /// </summary>
    public class Switch : Button
    {
        public enum State { ENABLE, DISABLE }

        public State state;

        public void ChangeState(State state, bool action)
        {
            this.state = state;
            if (action)
            {
                handler?.Invoke();
            }
        }

        public override void Click()
        {
            if (interactions)
            {
                ChangeState(state == State.ENABLE ? State.DISABLE : State.ENABLE, true);
            }
        }
    }
}
