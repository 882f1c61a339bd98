using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A mob on the battle field. It owns the mob's MobActions: an action asks to run through
/// ApplyForExecutingMobAction, which settles it against the running ones by MobAction's priority
/// and coexistence tables, and every frame each running action executes.
/// </summary>
[RequireComponent(typeof(HP))]
[RequireComponent(typeof(BuffManager))]
[RequireComponent(typeof(Rigidbody2D))]
public class Creature : MonoBehaviour
{
	/// <summary>
	/// Decides what the mob drops when it dies.
	/// </summary>
	public MobClassType mobClass;

	public HP hp { get; private set; }
	public SkeletonAnimation anim { get; private set; }

	/// <summary>
	/// What the mob walks to: the tower.
	/// </summary>
	public GameObject target { get; private set; }

	/// <summary>
	/// (1, 0) or (-1, 0): toward the target, as set by the last FaceTheTower.
	/// </summary>
	public Vector2 direction { get; private set; }

	public Dictionary<MobActionType, MobAction> CurrentActions { get; private set; }

	/// <summary>
	/// Fired after an action has entered.
	/// </summary>
	public event Action<MobActionType> OnMobActionEnter;

	Rigidbody2D _rigidBody;
	BuffManager _buffManager;

	void Awake()
	{
		hp = GetComponent<HP>();
		anim = GetComponentInChildren<SkeletonAnimation>();
		_rigidBody = GetComponent<Rigidbody2D>();
		_buffManager = GetComponent<BuffManager>();
		CurrentActions = new Dictionary<MobActionType, MobAction>();
	}

	/// <summary>
	/// Called by the generator right after spawning. A given info overrides max HP, mass and walk
	/// force of the prefab.
	/// </summary>
	public void Init(int id, int mobKey, GameObject target, MobBasicInfo info)
	{
		this.target = target;
		if (info != null) {
			hp.maxHp = info.maxHp;
			_rigidBody.mass = info.mass;
			Walk walk = GetComponent<Walk>();
			if (walk != null) {
				walk.walkForce = info.walkForce;
			}
		}
		hp.Reset();
		FaceTheTower();
	}

	/// <summary>
	/// The buffs' damage over time comes off the HP (a tick is no hit: it starts no OnHit), and a
	/// gravity buff pulls the body toward its origin, before the running actions execute.
	/// </summary>
	void Update()
	{
		float dps = _buffManager.GetDoTDps();
		if (hp.alive && dps > 0) {
			hp.TakeHit(dps * Time.deltaTime);
			if (!hp.alive) {
				Die();
				return;
			}
		}
		GravityBuff gravity = _buffManager.GetGravityBuff();
		if (gravity != null) {
			_rigidBody.AddForce((gravity.origin - (Vector2)transform.position).normalized * gravity.force);
		}
		// Copied, as an action may add or remove actions while executing.
		List<MobAction> actions = new List<MobAction>(CurrentActions.Values);
		for (int i = 0; i < actions.Count; i++) {
			actions[i].Execute();
		}
	}

	/// <summary>
	/// Centre of the collider.
	/// </summary>
	public Vector2 CenterPosition
	{
		get { return GetComponent<Collider2D>().bounds.center; }
	}

	public bool inAir
	{
		get { return IsDoingAction(MobActionType.Jump) || IsDoingAction(MobActionType.FreeFly); }
	}

	/// <summary>
	/// Gap along x between this collider and the target's; 0 or less once they touch.
	/// </summary>
	public float targetDistance
	{
		get {
			float dx = Mathf.Abs(target.transform.position.x - transform.position.x);
			return dx - HalfWidth(gameObject) - HalfWidth(target);
		}
	}

	/// <summary>
	/// Speed multiplier from the buffs; 0 while stunned.
	/// </summary>
	public float SpeedFactor
	{
		get { return _buffManager.IsStuned() ? 0f : _buffManager.GetSpeedFactor(); }
	}

	/// <summary>
	/// Refused while stunned, or while a running action it can't coexist with doesn't rank below it.
	/// With push, the running actions it can't coexist with exit first; without push they go on.
	/// </summary>
	public void ApplyForExecutingMobAction(MobAction action, bool push = true)
	{
		if (_buffManager.IsStuned()) {
			return;
		}
		foreach (MobAction current in CurrentActions.Values) {
			if (!action.CanCoexistWith(current) && !action.HasHigherPriorityThan(current)) {
				return;
			}
		}
		if (push) {
			List<MobAction> pushed = new List<MobAction>();
			foreach (MobAction current in CurrentActions.Values) {
				if (!action.CanCoexistWith(current)) {
					pushed.Add(current);
				}
			}
			for (int i = 0; i < pushed.Count; i++) {
				RemoveMobAction(pushed[i].Type);
			}
		}
		action.Enter();
		CurrentActions[action.Type] = action;
		if (OnMobActionEnter != null) {
			OnMobActionEnter(action.Type);
		}
	}

	public void RemoveMobAction(MobActionType type)
	{
		MobAction action;
		if (CurrentActions.TryGetValue(type, out action)) {
			action.Exit();
			CurrentActions.Remove(type);
		}
	}

	/// <summary>
	/// Removes the actions of that type, or every action for None.
	/// </summary>
	public void RemoveAllMobActions(MobActionType type)
	{
		if (type != MobActionType.None) {
			RemoveMobAction(type);
			return;
		}
		List<MobActionType> types = new List<MobActionType>(CurrentActions.Keys);
		for (int i = 0; i < types.Count; i++) {
			RemoveMobAction(types[i]);
		}
	}

	public bool HasNoMobAction()
	{
		return CurrentActions.Count == 0;
	}

	public bool IsDoingAction(MobActionType type)
	{
		return CurrentActions.ContainsKey(type);
	}

	public void FaceTheTower()
	{
		direction = target.transform.position.x >= transform.position.x ? Vector2.right : Vector2.left;
	}

	public void AnimStartWalk()
	{
		PlayAnim("walk", true);
	}

	public void AnimStopWalk()
	{
		PlayAnim("idle", true);
	}

	public void AnimAttack()
	{
		PlayAnim("attack", false);
	}

	public void AnimStopAttack()
	{
		PlayAnim("idle", true);
	}

	/// <summary>
	/// A null damage hits without harm. Each hit enters (or restarts) the OnHit action when the mob
	/// has one; the killing hit drops the mob's items, shows the die effect and removes the mob.
	/// </summary>
	public void TakeHit(DamageResultData damage)
	{
		if (!hp.alive) {
			return;
		}
		if (damage != null) {
			hp.TakeHit(damage.damage);
		}
		if (!hp.alive) {
			Die();
			return;
		}
		OnHit onHit = GetComponent<OnHit>();
		if (onHit != null) {
			if (IsDoingAction(MobActionType.OnHit)) {
				onHit.Enter();
			} else {
				ApplyForExecutingMobAction(onHit);
			}
		}
	}

	void Die()
	{
		// A dead mob no longer counts as registered: BattleController only lists live ones.
		BattleItemGenerator.Instance.GenerateItemFromMob(transform.position, mobClass);
		ParticleHelper.instance.Show(ParticleHelper.instance.effectDie, transform.position);
		Destroy(gameObject);
	}

	void PlayAnim(string name, bool loop)
	{
		anim.state.SetAnimation(0, name, loop);
	}

	static float HalfWidth(GameObject obj)
	{
		return obj.GetComponent<Collider2D>().bounds.extents.x;
	}
}
