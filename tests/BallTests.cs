using UnityEngine;
using Xunit;

public class BallTests
{
	[Fact]
	public void KickupCountsOnlyInRange()
	{
		using (Level level = new Level())
		{
			level.Run(0.1f);
			level.Tap(-100f);
			Assert.Equal("1", level.session.kickupLabel.text);
			Assert.True(level.ball.rigidbody.velocity.y > 0f);

			level.ball.transform.position = new Vector3(0f, 1f, 8f);
			level.Tap(-100f);
			Assert.Equal("1", level.session.kickupLabel.text);
			Assert.True(level.Printed("[log] Missed"));
		}
	}
}
