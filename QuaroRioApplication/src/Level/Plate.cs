/*
 * A node holding the finish line, whose z the level progress is measured against.
 */
namespace QuaroRio.Application.Level
{
    public class Plate : Node
    {
        public Node finishLine;
    }
}
