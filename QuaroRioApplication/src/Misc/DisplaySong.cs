/*
 * Shows the name of the generator's song clip when OnUpdateData is called.
 */
using QuaroRio.Application.Entities;
using QuaroRio.Entities;

namespace QuaroRio.Application.Misc
{
    public class DisplaySong : Entity
    {
        public Text text;

        public void OnUpdateData()
        {
            text.SetText(controller.generator.song.clip.name);
        }
    }
}
