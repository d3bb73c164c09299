using System;
using UnityEngine;
using Xunit;

public class MirrorTests {
	[Fact]
	public void QuaternionFromMatrixReadsTurnsBack() {
		Matrix4x4 quarterAboutY = new Matrix4x4(), halfAboutX = new Matrix4x4();
		quarterAboutY[0, 2] = 1; quarterAboutY[1, 1] = 1; quarterAboutY[2, 0] = -1;
		halfAboutX[0, 0] = 1; halfAboutX[1, 1] = -1; halfAboutX[2, 2] = -1;
		Quaternion q = ToggleTracking.QuaternionFromMatrix(quarterAboutY);
		Assert.Equal((0f, 0.7071f, 0f, 0.7071f), (q.x, MathF.Round(q.y, 4), q.z, MathF.Round(q.w, 4)));
		q = ToggleTracking.QuaternionFromMatrix(halfAboutX);
		Assert.Equal((1f, 0f, 0f, 0f), (q.x, q.y, q.z, q.w));
	}
}
