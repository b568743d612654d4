/*
 * Abstract power-up whose use count is stored in PlayerPrefs under PlayerPrefID, with a cooldown
 * timer advanced by UpdateCooldown. Use runs Activate only when CanUse allows it. It then spends
 * one use, restarts the cooldown and notifies CountChangedDelegate.
 */
using UnityEngine;
using System;

[System.Serializable]
public abstract class PowerUp
{
	public float CooldownTime;
	public Sprite Image;

	public Action CountChangedDelegate;

	/// <summary>
	/// Starts at zero, so a fresh power-up must wait a full CooldownTime before it can first be
	/// used.
	/// </summary>
	private float _cooldownTimer;

	public abstract string PlayerPrefID { get; }

	public int Uses
	{
		get { return PlayerPrefs.GetInt(PlayerPrefID); }
		// Every write saves PlayerPrefs immediately.
		set { PlayerPrefs.SetInt(PlayerPrefID, value); PlayerPrefs.Save(); }
	}

	public float CooldownTimeRemaining { get { return CooldownTime - _cooldownTimer; } }

	public void UpdateCooldown()
	{
		if(_cooldownTimer < CooldownTime)
		{
			_cooldownTimer += Time.deltaTime;
		}
	}

	public void Use()
	{
		if(CanUse())
		{
			Activate();
			Uses -=1;
			_cooldownTimer = 0;
			if(CountChangedDelegate != null) CountChangedDelegate();
		}
	}

	public virtual bool CanUse()
	{
		if(Uses > 0 && _cooldownTimer >= CooldownTime)
		{
			return true;
		}
		return false;
	}

	public virtual void Initialize()
	{

	}

	public virtual void Uninitialize()
	{

	}

	protected virtual void Activate()
	{

	}
}
