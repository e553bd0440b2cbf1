/*
 * Sets the isPlaying animator flag on every listed instrument and records in a static field,
 * shared by all instances, that playing has started.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstrumentManager : MonoBehaviour {
	public List<Animator> instruments;

	private static bool isPlaying = false;

	public void StartPlaying () {
		isPlaying = true;

		foreach (Animator instr in instruments) {
			instr.SetBool("isPlaying", true);
		}
	}

	public static bool IsPlaying () {
		return isPlaying;
	}
}
