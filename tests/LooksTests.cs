/*
 * Checks that country-driven looks follow GameSession's player and opponent countries, that
 * hit-effect triggers react once or repeatedly as set up, and that the player sprite, tap mark and
 * ball gauge follow taps and the ball. Each test builds its scene inside a using Level block and
 * adds components with Level.Add. It advances time with level.Run and fires triggers with
 * level.Enter or level.Tap. It then asserts on renderer, animator, rigidbody and printed-sound
 * state. Sprites, colours and materials are filled in before the first Run, because the assertions
 * expect them applied right after that Run.
 */
using UnityEngine;
using Xunit;

// Jobs 16 to 18: country looks, hit effects, player feedback.
public class LooksTests
{
	[Fact]
	public void CountryLooksFollowTheOpponent()
	{
		using (Level level = new Level())
		{
			GameSession game = Level.Add<GameSession>("GameSession");
			// The player's country is fixed at 2, so player-side looks must show index 2 while
			// opponent-side looks show whatever SetOpponentCountry chose.
			game.playerCountry = 2;
			// All 32 slots are filled and each sprite is named by its index, so an assertion can
			// read which slot a component picked. The colours ramp by index/32, so every index has
			// its own colour.
			for (int i = 0; i < 32; i++)
			{
				game.countrySprites[i] = new Sprite { name = "flag" + i };
				game.mascotHeadSprites[i] = new Sprite { name = "mascot" + i };
				game.countryColoursA[i] = new Color(i / 32f, 0f, 0f, 1f);
				game.countryColoursB[i] = new Color(0f, i / 32f, 0f, 1f);
			}
			// Each array holds one material, and it must end up with colour A or B of the opponent
			// country.
			game.materialsColourA = new[] { new Material() };
			game.materialsColourB = new[] { new Material() };
			// The opponent is set before the renderers exist, so they must pick it up on the
			// following Run.
			game.SetOpponentCountry(11);
			SpriteRenderer opponentFlag = Level.Add<SpriteRenderer>("OpponentFlag");
			// With opponentCountry set this flag shows the opponent's sprite, while the default
			// component on the next object shows the player's sprite.
			opponentFlag.gameObject.AddComponent<FlagSpriteFromCountry>().opponentCountry = true;
			SpriteRenderer playerFlag = Level.Add<SpriteRenderer>("PlayerFlag");
			playerFlag.gameObject.AddComponent<FlagSpriteFromCountry>();
			SpriteRenderer shirt = Level.Add<SpriteRenderer>("Shirt");
			// Turning useColourA off makes the shirt take colour B of the opponent.
			shirt.gameObject.AddComponent<SpriteColourFromCountry>().useColourA = false;
			SpriteRenderer head = Level.Add<SpriteRenderer>("MascotHead");
			head.gameObject.AddComponent<MascotHeadSpriteSelector>();
			MeshRenderer sticker = Level.Add<MeshRenderer>("Sticker");
			sticker.material = new Material();
			CountryUVOffset offset = sticker.gameObject.AddComponent<CountryUVOffset>();
			// With the manual override off, the texture offset is worked out from the opponent
			// country.
			offset.useManualOverride = false;
			level.Run(0.05f);

			Assert.Equal(game.countryColoursA[11], game.materialsColourA[0].color);
			Assert.Equal(game.countryColoursB[11], game.materialsColourB[0].color);
			Assert.Equal("flag11", opponentFlag.sprite.name);
			Assert.Equal("flag2", playerFlag.sprite.name);
			Assert.Equal(game.countryColoursB[11], shirt.color);
			Assert.Equal("mascot11", head.sprite.name);
			// The expected offsets fit a grid of 8 columns with rows a quarter high, stepping
			// downward: 11 = 1 × 8 + 3 gives x 3/8 and y -1/4, and 5 gives x 5/8 in row 0.
			Assert.Equal(new Vector2(3f / 8f, -1f / 4f), sticker.material.mainTextureOffset);
			// The opponent changes mid-level, and the looks are expected to update only after the
			// next Run.
			game.SetOpponentCountry(5);
			level.Run(0.05f);
			Assert.Equal("flag5", opponentFlag.sprite.name);
			Assert.Equal(new Vector2(5f / 8f, 0f), sticker.material.mainTextureOffset);

			// a sprite once on the surface behind the ball: the player's flag
			BoxCollider wall = Level.Add<BoxCollider>("Wall");
			// The wall is centred at z 5 and is 1 deep, so its near face is at z 4.5. The expected
			// flag z of 4.3 sits 0.2 in front of that face, at the wall's x and y.
			wall.transform.position = new Vector3(0f, 1f, 5f);
			wall.transform.localScale = new Vector3(10f, 10f, 1f);
			SpawnSprite spawner = Level.Add<SpawnSprite>("FlagSpot");
			spawner.spawnedSprite = Level.Add<SpriteRenderer>("SpawnedFlag").transform;
			level.Run(0.05f);
			level.Enter(spawner);
			// Instantiate names the copy with a "(Clone)" suffix, which is how the spawned flag is
			// found.
			GameObject flag = GameObject.Find("SpawnedFlag(Clone)");
			Assert.Equal(new Vector3(0f, 1f, 4.3f), flag.transform.position);
			Assert.Equal("flag2", flag.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(new Vector3(1f, 1.3f, 1f), flag.transform.localScale);
			// After the clone is destroyed, a second entry must not make another one, so the
			// spawner fires only once.
			Object.Destroy(flag);
			level.Enter(spawner);
			Assert.Null(GameObject.Find("SpawnedFlag(Clone)"));
		}
	}

	[Fact]
	public void HitEffectsStampSoundCircleForceAndRagdoll()
	{
		using (Level level = new Level())
		{
			HitStamp stamp = Level.Add<HitStamp>("Stamp");
			stamp.spriteToApply = new Sprite { name = "stamped" };
			PlayImpactSFX once = Level.Add<PlayImpactSFX>("Thud");
			once.playOnce = true;
			once.audioSFX = Level.Clip("thud");
			PlayImpactSFX again = Level.Add<PlayImpactSFX>("Boing");
			again.audioSFX = Level.Clip("boing");
			TriggerCircleTick circle = Level.Add<TriggerCircleTick>("Circle");
			TriggerForce push = Level.Add<TriggerForce>("Push");
			push.target = Level.Add<Rigidbody>("Crate").transform;
			// The crate starts kinematic, and the push must switch that off before its velocity
			// can change.
			push.target.rigidbody.isKinematic = true;
			push.addForce = new Vector3(0f, 100f, 0f);
			TriggerRagdoll mascot = Level.Add<TriggerRagdoll>("Mascot");
			Rigidbody bone = Level.Add<Rigidbody>("Arm");
			bone.isKinematic = true;
			// The arm bone starts kinematic with a trigger collider, and the ragdoll call later
			// must make it both solid and dynamic.
			bone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			bone.transform.parent = mascot.transform;
			TriggerReaction reaction = Level.Add<TriggerReaction>("Near");
			// Entering the reaction trigger sets the linked mascot's hit flag without ragdolling
			// it.
			reaction.link = mascot;
			level.Run(0.05f);

			// The circle's collider stays off until drawCircle is set and a frame has run.
			Assert.False(circle.GetComponent<BoxCollider>().enabled);
			circle.drawCircle = true;
			level.Run(0.02f);
			Assert.True(circle.GetComponent<Animator>().GetBool("Circle"));
			Assert.True(circle.GetComponent<BoxCollider>().enabled);
			// once, again and push each appear twice, with no time passing between entries, so
			// repeat handling is tested back to back.
			foreach (Component trigger in new Component[] { stamp, once, again, circle, push, reaction, once, again, push })
			{
				level.Enter(trigger);
			}
			Assert.Equal("stamped", stamp.GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(circle.GetComponent<Animator>().GetBool("Tick"));
			// Ticking the circle switches its collider off again.
			Assert.False(circle.GetComponent<BoxCollider>().enabled);
			Assert.False(push.target.rigidbody.isKinematic);
			Assert.Equal(new Vector3(0f, 2f, 0f), push.target.rigidbody.velocity);
			Assert.True(mascot.GetComponent<Animator>().GetBool("hit"));
			// Half a second passes before once and again are entered a third time.
			level.Run(0.5f);
			level.Enter(once);
			level.Enter(again);
			// once plays one thud across its three entries. again plays only two boings across its
			// three entries.
			Assert.Equal(1, level.Count("[sound] thud"));
			Assert.Equal(2, level.Count("[sound] boing"));

			// The ragdoll is called directly here, not through a trigger.
			mascot.triggerRagdoll();
			Assert.False(bone.GetComponent<BoxCollider>().isTrigger || bone.isKinematic);
			Assert.False(mascot.GetComponent<Animator>().enabled);
		}
	}

	[Fact]
	public void PlayerSpriteTapMarkAndGaugeFollowTheBall()
	{
		using (Level level = new Level())
		{
			PlayerSprite player = Level.Add<PlayerSprite>("Player");
			// The player sprite watches the harness ball, and the ball moves the gauge set on it.
			player.ball = level.ball;
			player.kickupSFX = Level.Clip("kickup");
			player.kickSFX = Level.Clip("kick");
			PlayerTapVisualiser mark = Level.Add<PlayerTapVisualiser>("TapMark");
			BallGauge gauge = Level.Add<SpriteRenderer>("Gauge").gameObject.AddComponent<BallGauge>();
			level.ball.ballGauge = gauge;
			level.ball.transform.position = new Vector3(0f, 1f, 2f);
			level.Run(0.1f);

			// With the ball at (0, 1, 2), the gauge x is 0 + 2/2 = 1, which is the same rule
			// checked at the end with no return line.
			Assert.Equal(new Vector3(1f, 1f, 2f), gauge.transform.position);
			Assert.Equal(0.8f, gauge.GetComponent<SpriteRenderer>().color.a, 3);
			// The gauge alpha is already 0.8, but its renderer stays disabled.
			Assert.False(gauge.renderer.enabled);

			// In these tests a negative Tap value gives a kickup tap and a positive one gives a
			// kick.
			level.Tap(-100f);
			Assert.True(player.GetComponent<Animator>().GetBool("tap01Right"));
			Assert.True(level.Printed("[sound] kickup"));
			// The player lands at ground height 0, with the same x and z as the gauge.
			Assert.Equal(new Vector3(1f, 0f, 2f), player.transform.position);
			Assert.Equal(1f, mark.GetComponent<SpriteRenderer>().color.a);
			// The expected mark position comes from the mouse position, normalised by screen size
			// into viewport space, at depth 3.
			Vector3 tapped = Camera.main.ViewportToWorldPoint(new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 3f));
			Assert.Equal(tapped, mark.transform.position);
			// After 0.5 s the player sprite has faded below 0.2 alpha, and the mark has faded
			// below 0.1 while growing past 0.9 scale.
			level.Run(0.5f);
			Assert.True(player.GetComponent<SpriteRenderer>().color.a < 0.2f);
			Assert.True(mark.GetComponent<SpriteRenderer>().color.a < 0.1f);
			Assert.True(mark.transform.localScale.x > 0.9f);

			// A second kickup tap switches the animation from right to left.
			level.Tap(-100f);
			Assert.True(player.GetComponent<Animator>().GetBool("tap01Left"));
			level.Tap(100f);
			Assert.True(player.GetComponent<Animator>().GetBool("kick01"));
			Assert.True(level.Printed("[sound] kick at"));

			// a ball with no return line still moves its gauge
			level.ball.returnWindowTarget = null;
			level.Run(0.05f);
			Assert.Equal(level.ball.transform.position.x + level.ball.transform.position.z / 2f, gauge.transform.position.x, 4);
		}
	}
}
