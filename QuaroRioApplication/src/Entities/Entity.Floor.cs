/*
 * Floor segment that destroys itself outside MENU once the camera is more than generator.distance
 * plus 10 units ahead of it.
 */
using UnityEngine;
using QuaroRio.Application.Level;

namespace QuaroRio.Application.Entities
{
    public class Floor : Entity
    {
        protected override void LateUpdate()
        {
            base.LateUpdate();
            if (controller.state != Controller.State.MENU)
            {
                var z = Node_Position.GetPositionZ(controller.cameras.main) - transform.position.z - 10f;
                if (z > controller.generator.distance)
                {
                    Destroy();
                }
            }
        }
    }
}
