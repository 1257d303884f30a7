/*
 * Holds the background node and the ball and enemy colours. OnGotoPrepare starts a half-second
 * fade of the background to alpha 0 and switches the controller to PREPARE straight away.
 */
using UnityEngine;

namespace QuaroRio.Application.Entities
{
    public class Environment : Entity
    {
        [System.Serializable]
        public struct ColorSkin
        {
            public Color ball;
            public Color enemy;
        }

        [Header("Environment references")]
        public Node background;
        public ColorSkin colorSkin;

        public ColorSkin GetColorSkin()
        {
            return colorSkin;
        }

        public void OnGotoPrepare()
        {
            background.Sequence(background.Fade(0.5, 0));
            controller.ChangeState(Controller.State.PREPARE);
        }
    }
}
