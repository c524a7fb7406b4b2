/*
 * Aims the girl's flashlight at the point where the player's finger is down and damages enemy weak
 * points inside a circle around that point. The input event stores the on/off state and the
 * target. OnUpdate deals damage while the light is on, and OnLateUpdate turns the hand and head
 * toward the target and rescales the light pivots. A smoothed blend factor eases the aiming and
 * scaling in and out instead of snapping.
 */
using Courage.UI.Game.Characters.Enemies.Components;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.Commands
{
    public class GirlShineAFlashlightByIController : GirlCommand<object[], object>
    {
	    /// <summary>
	    /// Limits in degrees on the head's local z angle: -30 upward to 15 downward.
	    /// </summary>
	    private const float kHeadDownMaxDeltaAngle = 15.0f;
	    private const float kHeadUpMaxHeadAngle = -30.0f;
	    
	    private bool _isFlashlightOn;
	    private Vector3 _flashlightTargetPos;

		/// <summary>
		/// Eased toward 1 when the light is on and toward 0 when off; at 60 fps each frame covers
		/// about a sixth of the remaining gap.
		/// </summary>
		private float _lookOnBeamRotationPower;

	    protected override void OnStart(object[] args)
	    {
		    base.OnStart(args);
			
		    Controller.InputController.OnFingerDown += OnIControllerFingerDown;
	    }

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			Controller.InputController.OnFingerDown -= OnIControllerFingerDown;
		}

	    protected override void OnUpdate()
	    {
		    base.OnUpdate();

		    if (_isFlashlightOn)
			{
				BurnEnemies();
 		    }
	    }

	    protected override void OnLateUpdate()
	    {
		    base.OnLateUpdate();
		    
		    DirectFlashlightAndHeadViews();
	    }

	    private void OnIControllerFingerDown(bool isDown, Vector3 lastDownPoint)
	    {
		    _isFlashlightOn = isDown;
		    _flashlightTargetPos = lastDownPoint;
	    }

	    private void BurnEnemies()
	    {
		    // Every collider within Model.FlashlightRadius of the finger point is tested.
		    Collider2D[] colliders = Physics2D.OverlapCircleAll(_flashlightTargetPos, Model.FlashlightRadius);

		    foreach (Collider2D collider in colliders)
		    {
			    if (collider.gameObject.tag == "EnemyWeakPoint")
			    {
				    EnemyControllerProxy enemyControllerProxy = collider.gameObject.GetComponent<EnemyControllerProxy>();
				    if (enemyControllerProxy != null)
				    {
						// Damage is per second scaled by frame time, e.g. Damage 30 over a 0.02 s
						// frame gives 0.6.
						enemyControllerProxy.EnemyController.RecieveDamage(Model.Damage * Time.deltaTime);
				    }

				    // A collider can carry both components and then takes damage through each of
				    // them.
				    WeakPointController weakPointController = collider.gameObject.GetComponent<WeakPointController>();
				    if (weakPointController != null)
				    {
					    weakPointController.RecieveDamage(Model.Damage * Time.deltaTime);
				    }
			    }
		    }
	    }

	    private void DirectFlashlightAndHeadViews()
	    {
		    _lookOnBeamRotationPower = Mathf.Lerp(_lookOnBeamRotationPower, _isFlashlightOn ? 1.0f : 0.0f, 10.0f * Time.deltaTime);

		    // Forward is kept and up is set perpendicular to the hand-to-target direction, so the
		    // hand only spins about its forward axis toward the target.
		    Quaternion qDestHand = Quaternion.LookRotation(View.HandWithFlashlight.forward, Vector3.Cross(View.HandWithFlashlight.forward,
				View.HandWithFlashlight.position - _flashlightTargetPos));

		    View.HandWithFlashlight.rotation = Quaternion.Lerp(View.HandWithFlashlight.rotation, qDestHand, _lookOnBeamRotationPower);
		    
		    Quaternion qDestHead = Quaternion.LookRotation(View.Head.forward, Vector3.Cross(View.Head.forward,
			    View.Head.position - _flashlightTargetPos));

		    View.Head.rotation = Quaternion.Lerp(View.Head.rotation, qDestHead, _lookOnBeamRotationPower);
		    // DeltaAngle maps 0..360 to -180..180 before clamping, e.g. 350 becomes -10 and stays
		    // inside the range.
		    View.Head.localEulerAngles = View.Head.localEulerAngles.SetZInVector3(Mathf.Clamp(Mathf.DeltaAngle(0.0f, View.Head.localEulerAngles.z), kHeadUpMaxHeadAngle, kHeadDownMaxDeltaAngle));

		    var handToTarget = View.HandWithFlashlight.position.ToVector2() - _flashlightTargetPos.ToVector2();
		    var dist = handToTarget.magnitude;

		    const float minDist = 0.45f;
		    const float maxDist = 0.93f;

		    // Scale is the distance over 0.93, floored at 0.45: distance 0.6 gives 0.645, 0.2
		    // gives 0.45, and 1.86 gives 2.
		    var mul = Mathf.Max(minDist, dist / maxDist);

		    // Both pivots blend from unit scale by the same factor that drives the aiming.
		    View.LightLongPivot.localScale =
			    Vector3.Lerp(Vector3.one, new Vector3(mul, mul, mul), _lookOnBeamRotationPower);
		    View.LightShortPivot.localScale =
			    Vector3.Lerp(Vector3.one, new Vector3(mul, mul, mul), _lookOnBeamRotationPower);
	    }
	    
	    private void OnDrawGizmos()
	    {
			if (_isFlashlightOn)
			{
				Gizmos.color = Color.yellow;
				Gizmos.DrawWireSphere(_flashlightTargetPos, Model.FlashlightRadius);
				Gizmos.DrawLine(View.HandWithFlashlight.position, _flashlightTargetPos);
			}
		}
    }
}
