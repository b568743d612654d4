/*
 * At the start of each wave, records a WaveArchive of anxiety, caps and existing towers; on
 * activation, rolls the night back to an earlier archived wave. Reset shrinks the archive to one
 * entry for wave zero. WaveBegan appends one entry per wave and sets rewindIndex rewindCount waves
 * back. Revert destroys towers absent from the target archive, restores wave, caps and anxiety,
 * and drops the later archives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WaveArchive {
	public int startAnxiety;
	public int startCaps;
	public List<TowerBase> startTowers;
	public WaveArchive(int anxiety, int caps, List<TowerBase> towers)
	{
		startAnxiety = anxiety;
		startCaps = caps;
		startTowers = towers;
	}
}

[System.Serializable]
public class Rewind : PowerUp
{
	public int rewindCount;
	private int rewindIndex;
	private int archiveCount;
	private WaveArchive[] archives;

	public Rewind(int rewindCount = 3)
	{
		this.rewindCount = rewindCount;
		try {
			Reset();
		} catch(Exception e) {
			Debug.Log(e.Message);
		}
	}
	
	public void Reset() {
		// One slot per wave of the current night. Slot 0 holds the state before any wave with no
		// towers, so rewinding to it removes every tower.
		archives = new WaveArchive[NightManager.instance.night.waves.Length];
		archives[0] = new WaveArchive(AnxietyCounter.instance.anxiety, CapManager.caps, new List<TowerBase> ());
		archiveCount = 1;
		rewindIndex = 0;
	}

	public void WaveBegan(int waveIndex) {
		List<TowerBase> towers = new List<TowerBase>(UnityEngine.Object.FindObjectsOfType<TowerBase> ());
		if (archiveCount >= archives.Length) { Debug.LogError ("More Archives than waves are being stored."); return; }
		archives [archiveCount] = new WaveArchive (AnxietyCounter.instance.anxiety, CapManager.caps, towers);
		archiveCount++;
		// With rewindCount 3, wave index 5 targets archive 3; early waves clamp to 0.
		rewindIndex = Mathf.Clamp (waveIndex + 1 - rewindCount, 0, archives.Length);
	}
	
	void Revert() {
		TowerBase[] towers = UnityEngine.Object.FindObjectsOfType<TowerBase> ();
		TowerPlacement tp = UnityEngine.Object.FindObjectOfType<TowerPlacement> ();
		foreach (TowerBase t in towers) {
			if (!TowerIsInArchive(rewindIndex, t)) {
				tp.ForceDestory(t);
			}
		}

		NightManager.instance.SetWave(rewindIndex);
		
		CapManager.caps = archives [rewindIndex].startCaps;
		CurrencyPanelViewController cpvc = UnityEngine.Object.FindObjectOfType<CurrencyPanelViewController>();
		if (cpvc != null) { cpvc.ForceUpdate(); }
		
		AnxietyCounter.instance.anxiety = archives [rewindIndex].startAnxiety;
		AnxietyCounter.instance.ForceUpdateGraphic();
		
		// Archives after the target are dropped by lowering archiveCount, and the next target
		// moves a further rewindCount back, so index 3 becomes 0.
		archiveCount = rewindIndex + 1;
		rewindIndex = Mathf.Clamp (rewindIndex - rewindCount, 0, archives.Length);
	}

	bool TowerIsInArchive(int archiveIndex, TowerBase t) {
		foreach (TowerBase towerb in archives [archiveIndex].startTowers) {
			// Compares object references, so a tower rebuilt on the same spot counts as new and is
			// destroyed.
			if (towerb == t)
				return true;
		}
		return false;
	}

	public override string PlayerPrefID { get { return "Rewind"; } }

	protected override void Activate ()
	{
		Revert ();
		SplytManager.totalRewindsUsed++;
	}
}
