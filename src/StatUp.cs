/*
 * A pickup that applies statBoostAmount to statBoost through Player.ImproveStat, filling in
 * default texts when none are set.
 */
using System;
using UnityEngine;

public class StatUp : Collectible {
	
	public PlayerStat statBoost;
	public float statBoostAmount;
	
	protected override void Start() {
		base.Start();

		if (String.IsNullOrEmpty (nameText)) {
			nameText = statBoost.ToString() + " Up";
		}

		if (String.IsNullOrEmpty (effectText)) {
			// For example, Speed with 1 gives "Speed Up" and "+1 Speed"; a negative amount carries
			// its own minus sign.
			effectText = (statBoostAmount > 0 ? "+" : "");
			effectText += statBoostAmount + " " + statBoost.ToString();
		}
	}
	
	public override void OnCollect() {
		if (_collected) {
			return;
		}
		Player.instance.ImproveStat(statBoost, statBoostAmount);

		base.OnCollect();
	}
}
