using QuaroRio.Application.Entities;
using QuaroRio.Entities;

namespace QuaroRio.Application.Misc
{
    /// <summary>
    /// Shows how far the ball has come to the finish line, in percent.
    /// </summary>
    public class DisplayLevelProgress : Entity
    {
        public Text text;

        protected override void LateUpdate()
        {
            float finish = Node_Position.GetPositionZ(controller.generator.components.plate.finishLine);
            text.SetText(Math.Range((int)(100 * Node_Position.GetPositionZ(controller.character) / finish), 0, 100) + "%");
        }

        public void Hide()
        {
            Destroy();
        }
    }
}
