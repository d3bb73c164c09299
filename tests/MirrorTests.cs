/*
 * Drives a new MirrorScene through Frame in each test, then checks world poses, ball visibility
 * and scale after the scripts have run; one test calls ToggleTracking.QuaternionFromMatrix
 * directly. xUnit makes a new instance per test, so each test's first Frame also runs every Start.
 */
using System;
using UnityEngine;
using Xunit;

// One class: the scene runs on Unity's static Input and Time, so its tests run one at a time.
public class MirrorTests {
	static readonly Vector3 still = Vector3.zero, eye = new Vector3(0, 1.6f, 0), moved = new Vector3(0.1f, 1.6f, 0.2f), turned = new Vector3(0, 90, 0);
	readonly MirrorScene scene = new MirrorScene();

	//to a hundredth; angles wrap at 360
	static void Near(Vector3 expected, Vector3 actual) {
		// IEEERemainder brings the gap into [-180, 180], so 359.999 against 0 counts as 0.001 off.
		Func<float, float, bool> near = (e, a) => Math.Abs(Math.IEEERemainder(e - a, 360)) < 0.01;
		Assert.True(near(expected.x, actual.x) && near(expected.y, actual.y) && near(expected.z, actual.z), $"expected {expected}, got {actual}");
	}

	[Fact]
	public void QuaternionFromMatrixReadsTurnsBack() {
		Matrix4x4 quarterAboutY = new Matrix4x4(), halfAboutX = new Matrix4x4();
		// This is a 90° turn about y (x' = z, z' = −x), and unset entries stay 0. The result is
		// rounded because its quaternion (0, sin 45°, 0, cos 45°) is not exact in float.
		quarterAboutY[0, 2] = 1; quarterAboutY[1, 1] = 1; quarterAboutY[2, 0] = -1;
		halfAboutX[0, 0] = 1; halfAboutX[1, 1] = -1; halfAboutX[2, 2] = -1;
		Quaternion q = ToggleTracking.QuaternionFromMatrix(quarterAboutY);
		Assert.Equal((0f, 0.7071f, 0f, 0.7071f), (q.x, MathF.Round(q.y, 4), q.z, MathF.Round(q.w, 4)));
		q = ToggleTracking.QuaternionFromMatrix(halfAboutX);
		Assert.Equal((1f, 0f, 0f, 0f), (q.x, q.y, q.z, q.w));
	}

	[Fact]
	public void FlipTurnsTheRigHalfRoundAboutTheEye() {
		scene.Frame(0.1f, new Vector3(0.2f, 1.6f, 0.3f), still, "f");
		Near(new Vector3(0.2f, 1.6f, 0.3f), scene.head.transform.position);
		Near(new Vector3(0, 180, 0), scene.head.transform.eulerAngles);
		// The head's world position (0.2, 1.6, 0.3) minus its turned offset (−0.2, 1.6, −0.3) puts
		// the rig at (0.4, 0, 0.6).
		Near(new Vector3(0.4f, 0, 0.6f), scene.cameraRig.transform.position);
	}

	[Fact]
	public void ResetPutsTheEyeAtTheOriginLookingAlongZ() {
		scene.Frame(0.1f, new Vector3(0.2f, 1.6f, 0.3f), still, "f");
		scene.Frame(0.1f, new Vector3(0.2f, 1.6f, 0.3f), still, "tab");
		Near(still, scene.head.transform.position);
		Near(still, scene.cameraRig.transform.eulerAngles);
	}

	[Fact]
	public void StimuliHideRedThenShowSizeMatchedBluesAfterTwoSeconds() {
		scene.Frame(1, eye, still, "s");
		Assert.False(scene.red.GetComponent<Renderer>().enabled);
		// Scale 0.1 × 2 m and 0.1 × 3 m makes each blue look as big from the eye as red does at 1
		// m.
		Near(new Vector3(0.2f, 0.2f, 0.2f), scene.blueOne.transform.localScale);
		Near(new Vector3(0.3f, 0.3f, 0.3f), scene.blueTwo.transform.localScale);
		// Time runs 1 s a frame, so the blues are still hidden 1 s after the 's' frame and shown
		// after 2 s.
		scene.Frame(1, eye, still);
		Assert.False(scene.blueOne.GetComponent<Renderer>().enabled);
		scene.Frame(1, eye, still);
		Assert.True(scene.blueOne.GetComponent<Renderer>().enabled && scene.blueTwo.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void RotationFreezeHoldsTheViewWhileTheEyeFollowsTheHeadsetAndStaysOnUnfreeze() {
		scene.Frame(0.1f, eye, still, "r");
		scene.Frame(0.1f, moved, turned);
		Near(still, scene.head.transform.eulerAngles);
		Near(moved, scene.head.transform.position);
		scene.Frame(0.1f, moved, turned, "r");
		Near(moved, scene.head.transform.position);
	}

	[Fact]
	public void RotationFreezeAfterAFlipTurnsTheHeadsetsMotionWithTheRig() {
		scene.Frame(0.1f, eye, still, "f");
		scene.Frame(0.1f, eye, still, "r");
		scene.Frame(0.1f, moved, turned);
		Near(new Vector3(0, 180, 0), scene.head.transform.eulerAngles);
		// The flip left the rig at the origin turned 180°, so the headset's (0.1, 1.6, 0.2) lands
		// at (−0.1, 1.6, −0.2).
		Near(new Vector3(-0.1f, 1.6f, -0.2f), scene.head.transform.position);
	}

	[Fact]
	public void PositionFreezeHoldsTheEyeWhileTheViewTurns() {
		scene.Frame(0.1f, eye, still);
		scene.Frame(0.1f, moved, still, "p");
		scene.Frame(0.1f, new Vector3(0.3f, 1.7f, 0.4f), turned);
		// The held eye is the pose from the frame before the 'p' frame, not moved.
		Near(eye, scene.head.transform.position);
		Near(turned, scene.head.transform.eulerAngles);
	}

	[Fact]
	public void BothFrozenHoldTheEyeAndTheView() {
		scene.Frame(0.1f, eye, still, "r", "p");
		scene.Frame(0.1f, moved, turned);
		Near(eye, scene.head.transform.position);
		Near(still, scene.head.transform.eulerAngles);
	}

	[Fact]
	public void MirrorReflectsTheUserAndFrictionlessFollows() {
		Vector3 user = new Vector3(0.1f, 1.6f, 0.5f), turnedAndTilted = new Vector3(0, 30, 20);
		scene.Frame(0.1f, user, turnedAndTilted);
		// The user's z mirrored in the mirror at z = 2 gives 2 + (2 − 0.5) = 3.5; yaw 30 gives
		// 150, and roll 20 gives −20, read as 340.
		Near(new Vector3(0.1f, 1.6f, 3.5f), scene.mirrorCamera.transform.position);
		Near(new Vector3(0, 150, 340), scene.mirrorCamera.transform.eulerAngles);
		scene.Frame(0.1f, user, turnedAndTilted, "m");
		// With 'm' the camera sits at 0.5 + 2 × 2 = 4.5 and takes the user's own angles.
		Near(new Vector3(0.1f, 1.6f, 4.5f), scene.mirrorCamera.transform.position);
		Near(turnedAndTilted, scene.mirrorCamera.transform.eulerAngles);
	}
}
