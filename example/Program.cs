using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one battle of the level. Unity would run the frames and solve the collisions; here the
/// host does its part each frame: gravity and the ground for the bodies, the hero's touch on the
/// items, and the player's walk to the nearest item lying on the ground.
/// </summary>
static class Program
{
	const float Dt = 1f / 60;
	const float Gravity = 9.81f;
	const float HeroSpeed = 8f;
	const int MaxFrames = 60 * 300;
	// After the end, items left on the field fly out and are credited.
	const int FramesAfterEnd = 60 * 3;

	static HashSet<GameObject> _touching = new HashSet<GameObject>();

	static int Main()
	{
		UnityEngine.Random.InitState(2024);
		BattleScene.Build();

		User user = User.Instance;
		ulong coin = user.Coin, diamond = user.Diamond, pieces = user.WeaponPieces;
		int lives = user.CurrentLife;
		Console.WriteLine("Start: coin {0}, diamond {1}, weapon pieces {2}, lives {3}", coin, diamond, pieces, lives);

		int wave = 0;
		bool bossCasting = false;
		int frame = 0;
		while (frame < MaxFrames && BattleController.instance.state != GameState.Finished) {
			HostFrame();
			Scene.Step(Dt);
			frame++;
			// The counter passes the last wave when the battle is won; that is no wave.
			if (MobWaveGenerator.Instance.CurrentWave != wave && BattleController.instance.state == GameState.Running) {
				wave = MobWaveGenerator.Instance.CurrentWave;
				Debug.Log(string.Format("Host: wave {0} at {1:0.0}s", wave, Time.time));
			}
			bool casting = BossCasting();
			if (casting && !bossCasting) {
				Debug.Log(string.Format("Host: the boss casts at {0:0.0}s", Time.time));
			}
			bossCasting = casting;
		}
		bool finished = BattleController.instance.state == GameState.Finished;
		Debug.Log(finished ? string.Format("Host: battle finished at {0:0.0}s", Time.time) : "Host: frame cap reached");
		for (int i = 0; i < FramesAfterEnd; i++) {
			HostFrame();
			Scene.Step(Dt);
		}

		BattleStats stats = BattleController.instance.BattleStats;
		HP tower = BattleScene.Tower.GetComponent<HP>();
		Console.WriteLine("End:   coin {0} (+{1}), diamond {2} (+{3}), weapon pieces {4} (+{5}), lives {6}; tower HP {7} of {8}",
			user.Coin, user.Coin - coin, user.Diamond, user.Diamond - diamond,
			user.WeaponPieces, user.WeaponPieces - pieces, user.CurrentLife, tower.currentHp, tower.maxHp);
		Console.WriteLine("Battle stats: coins {0}, diamonds {1}, weapon pieces {2}; treasure chests {3}; errors {4}",
			stats.coinCollect, stats.diamondCollect, stats.weaponPieceCollect,
			TreasureManager.Instance.Chests.Count, Scene.Errors.Count);
		return finished ? 0 : 1;
	}

	static bool BossCasting()
	{
		foreach (Creature c in UnityEngine.Object.FindObjectsOfType<Creature>()) {
			if (c.mobClass == MobClassType.Boss && c.IsDoingAction(MobActionType.BossSpellGeneral)) {
				return true;
			}
		}
		return false;
	}

	static void HostFrame()
	{
		// Gravity, and the ground: a body that reaches it stops there and gets the collision.
		foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>()) {
			if (body.isKinematic) { continue; }
			Vector3 p = body.transform.position;
			if (p.y > BattleScene.GroundY || body.velocity.y > 0) {
				body.velocity += Vector2.down * (Gravity * Dt);
			} else if (p.y < BattleScene.GroundY || body.velocity.y < 0) {
				body.transform.position = new Vector3(p.x, BattleScene.GroundY, p.z);
				body.velocity = Vector2.zero;
				body.SendMessage("OnCollisionEnter2D", new Collision2D(BattleScene.Ground));
			}
		}

		// The player walks the hero to the nearest item lying on the ground.
		Transform hero = BattleScene.Hero.transform;
		List<Transform> items = new List<Transform>();
		foreach (Transform item in BattleScene.ItemGenerator.battleItemHolder.transform) {
			items.Add(item);
		}
		Transform nearest = null;
		foreach (Transform item in items) {
			Rigidbody2D body = item.GetComponent<Rigidbody2D>();
			bool lying = !body.isKinematic && item.position.y <= BattleScene.GroundY;
			if (lying && (nearest == null || Mathf.Abs(item.position.x - hero.position.x) < Mathf.Abs(nearest.position.x - hero.position.x))) {
				nearest = item;
			}
		}
		if (nearest != null) {
			float step = Mathf.Clamp(nearest.position.x - hero.position.x, -HeroSpeed * Dt, HeroSpeed * Dt);
			hero.position += new Vector3(step, 0, 0);
		}

		// The hero's touch: one collision when an item starts touching it, unless the pair is ignored.
		Collider2D heroCollider = hero.GetComponent<Collider2D>();
		HashSet<GameObject> touching = new HashSet<GameObject>();
		foreach (Transform item in items) {
			Collider2D c = item.GetComponent<Collider2D>();
			if (c.IsTouching(heroCollider) && !Physics2D.GetIgnoreCollision(c, heroCollider)) {
				touching.Add(item.gameObject);
				if (!_touching.Contains(item.gameObject)) {
					item.SendMessage("OnCollisionEnter2D", new Collision2D(hero.gameObject));
				}
			}
		}
		_touching = touching;
	}
}
