/*
 * Switches the camera between a fixed start view and smooth chasing of the ball. FollowBall(false)
 * puts the camera and its look target back at their stored places and field of view. FixedUpdate,
 * while following, eases both toward the ball and widens the view.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour 
{
	public Transform ball;
	public Transform target;
	public Transform start; 
	public bool follow = false;
	
	Camera _camera;
	Transform _transform;
	Transform _ball;
	Vector3 targetPos;
	void Awake()
	{
		_transform = transform;
		_ball = ball;
		_camera = GetComponent<Camera>();
		// The target's start position is stored once here, so every reset returns the look target
		// to the same spot.
		targetPos = target.position;
	}
	
	public void FollowBall(bool state)
	{
		follow = state;
		
		if(!follow)
		{
			target.position = targetPos;
			_transform.position = start.position;
			_transform.LookAt(target);
			
			// Dribbling uses a 60 degree view and other modes use 45; while following, only
			// non-dribbling modes widen toward 70.
			_camera.fieldOfView = Setting.currentMode == GameModes.Dribbling ? 60  : 45;
		}
	}
	
	void FixedUpdate () 
	{
        if(follow)
		{
            Vector3 newPosition = _transform.position;
            // Moves 0.6 times the physics step of the remaining distance each update, so the
            // camera trails behind the ball. The extra 0.015 raises it a little each step.
            newPosition = Vector3.Lerp(newPosition, _ball.position, Time.deltaTime * 0.6f);
            newPosition.y += 0.015f;
            _transform.position = newPosition;
			
            // The look target catches up faster than the camera body (factor 1 against 0.6), so
            // the camera turns toward the ball before it gets there.
            target.position = Vector3.Lerp(target.position, _ball.position, Time.deltaTime * 1f);
            _transform.LookAt(target);
			
			if(Setting.currentMode != GameModes.Dribbling)
				if(_camera.fieldOfView < 70)
					_camera.fieldOfView+=0.08f;
			
        }

	}
}
