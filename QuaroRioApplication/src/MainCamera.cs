/*
 * Moves the camera forward with rigidbody velocity and keeps the floor and character aligned with
 * it. Every state hook except OnGame and OnLost returns the camera to the pose recorded at start,
 * stops it and recentres the character's x. During GAME, LateUpdate completes the level once the
 * camera passes the plate's finish line.
 */
using UnityEngine;
using QuaroRio.Application.Entities;

public class MainCamera : QuaroRio.Application.Entities.Entity
{
    private Quaternion initRot;
    private Vector3 initPos;
    public QuaroRio.Node floor;
    public Camera camera;

    private float velocityZ;
    private Vector3 speed;
    private float followSpeed = 5f;

    protected override void OnStart()
    {
        base.OnStart();
        initPos = components.rigidBody.transform.position;
        initRot = components.rigidBody.transform.rotation;
        camera = GetComponent<Camera>();
    }
    public void OnMenu()
    {
        this.Reset();
        QuaroRio.Node_Position.SetPositionX(this.controller.character, 0);
    }
    public Vector3 ConvertToScreen(Vector3 v)
    {
        return camera.WorldToScreenPoint(v);
    }
    public void OnFinish()
    {
        this.Reset();
        QuaroRio.Node_Position.SetPositionZ(this.controller.character, 0);
        QuaroRio.Node_Position.SetPositionX(this.controller.character, 0);
    }
    public void OnLost()
    {
        this.SetSpeed(0f);
    }
    public void OnPrepare()
    {
        this.Reset();
    }
    public void OnGame()
    {
    }
    public void OnRevive()
    {
        this.Reset();
    }
    public void OnResume()
    {
        this.Reset();
    }

    private void Reset()
    {
        this.SetSpeed(0f);
        this.components.rigidBody.transform.position = initPos;
        this.components.rigidBody.transform.rotation = initRot;
        // Runs right after the camera is returned to initPos, so the character's z becomes the
        // camera's offset from that start.
        QuaroRio.Node_Position.SetPositionZ(this.controller.character, QuaroRio.Node_Position.GetPositionZ(this) - initPos.z);
        QuaroRio.Node_Position.SetPositionX(this.controller.character, 0f);
    }

    protected override void LateUpdate()
    {
        // The floor is held 2 units behind the camera every frame, in any state.
        QuaroRio.Node_Position.SetPositionZ(this.floor, QuaroRio.Node_Position.GetPositionZ(this) - 2f);
        if (this.controller.state == QuaroRio.Application.Controller.State.GAME &&
            QuaroRio.Node_Position.GetPositionZ(this) > QuaroRio.Node_Position.GetPositionZ(this.controller.generator.components.plate.finishLine))
        {
            this.SetSpeed(0f);
            this.controller.ChangeState(QuaroRio.Application.Controller.State.COMPLETE);
        }

    }

    public void SetSpeed(float f)
    {
        // Velocity is 108 × f × the fixed step at call time; with Unity's default 0.02 step and f
        // 1, that is 2.16 units per second along z.
        this.speed = new Vector3(0f, 0f, 108f * f * Time.fixedDeltaTime);
        QuaroRio.Node_Physics.SetVelocity(this, speed);
    }

}
