/*
 * Drives a simple rolling player. Its body stays kinematic from Awake until Release; after that,
 * every physics step pushes it toward +x with a force and a spinning torque. SetKit loads a
 * country's CPU or user stats and applies its kit. The stats set the move force and torque, the
 * jump force, the mass and the scale, each measured against a reference of 50.
 */
using UnityEngine;

public class ccTriclopsDumb : MonoBehaviour {

	public const float STATS_REF_POINT = 50f;
	public const float STATS_REF_FRAMERATE = 60f;
	const float MOVE_FORCE_BASE = 60f;
	const float MOVE_FORCE_GROW = 75f;
	const float MOVE_TORQUE_BASE = 150f;
	const float MOVE_TORQUE_GROW = 100f;
	const float JUMP_FORCE_BASE = 50f;
	const float JUMP_FORCE_GROW = 5f;
	public float Energy = 100f;
	public float Power = 50f;
	public float Speed = 50f;
	public float Strenght = 50f;
	public float Reaction = 50f;

	public float _moveForce;
	public float _moveTorque;
	public float _jumpForce;
	Rigidbody2D _body;

	public void Awake() {
		_body = GetComponent<Rigidbody2D>();
		_body.isKinematic = true;
	}

	public void FixedUpdate() {
		if(_body.isKinematic) return;
		Move(1f);
	}

	Vector2 _v1, _v2;
	public void Move(float dir) {
		float sign = Mathf.Sign(dir);
		_v1.x = sign * _moveForce;
		_v1.y = 0f;
		_body.AddForce(_v1);
		// The torque has the opposite sign to the push, so the body spins in the direction it
		// rolls.
		_body.AddTorque(sign * -_moveTorque);
	}

	public void SetKit(ccCountries c, bool isCpu) {
		ccCountry country = ccCountryHelper.Instance.GetCountry(c);
		ccSquadMemberStats stats = isCpu ? country.GetCpuStats() : country.GetUserStats();
		setStats(stats.Speed, stats.Power, stats.Strenght, stats.Reaction);
		GetComponent<ccTriclopsMatchKit>().Set(country, false);
	}

	public void Release() {
		_body.isKinematic = false;
	}

	private void setStats(float speed, float power, float strenght, float reaction) {
		Energy = 100f;
		Speed = speed;
		Power = power;
		Strenght = strenght;
		Reaction = reaction;
		calculateDynamics();
	}

	private void calculateDynamics() {
		// E.g. Speed 70: 60 + 75 × 20 / 50 = 90 force. Strenght 60: mass × 1.2 and scale +0.1 on x
		// and y. Mass and scale change relative to their current values.
		_moveForce = MOVE_FORCE_BASE + MOVE_FORCE_GROW * (Speed - STATS_REF_POINT) / STATS_REF_POINT;
		_moveTorque = MOVE_TORQUE_BASE + MOVE_TORQUE_GROW * (Strenght - STATS_REF_POINT) / STATS_REF_POINT;
		_jumpForce = JUMP_FORCE_BASE + JUMP_FORCE_GROW * (Speed - STATS_REF_POINT) / STATS_REF_POINT;

		float origMass = _body.mass;
		float inc = (Strenght - STATS_REF_POINT) / STATS_REF_POINT;
		_body.mass = origMass + origMass * inc;

		Vector3 scale = transform.localScale;
		scale.x += 0.5f * inc; scale.y += 0.5f * inc;
		transform.localScale = scale;
	}
}
