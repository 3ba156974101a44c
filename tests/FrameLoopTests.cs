using UnityEngine;
using Xunit;

public class FrameLoopTests
{
	[Fact]
	public void GameBehaviourRunsThroughTheFrameLoop()
	{
		TestRun.Start();
		var spr = new GameObject("Loading").AddComponent<exSprite>();
		spr.renderer.material = new Material(Shader.Find("Unlit/Transparent"));
		var sync = new GameObject("SyncTime").AddComponent<SyncTime>();
		Assert.Same(sync, SyncTime._this);

		Texture2D a = new Texture2D(2, 2), b = new Texture2D(4, 4);
		sync._sprLoading = spr;
		sync._listTexture.AddRange(new[] { a, b });

		FrameLoop.Step(0.06f);
		Assert.Null(spr.renderer.material.mainTexture);
		FrameLoop.Step(0.06f);
		Assert.Same(a, spr.renderer.material.mainTexture);
		Assert.Equal(2f, spr.width);
		FrameLoop.Step(0.11f);
		FrameLoop.Step(0.11f);
		Assert.Same(a, spr.renderer.material.mainTexture);
	}
}
