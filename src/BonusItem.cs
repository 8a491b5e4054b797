/*
 * Holds one serializable bonus entry with a 0–100 probability, and sorts entries by that
 * probability.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BonusItem : IComparable
{
    public int ID;
	[Range(0, 100)]
	public float ProbabilityPercent;
	public float   Angle;

	public float Percent {
		get {
			return ProbabilityPercent / 100f;
		}
	}

	public int CompareTo (object obj)
	{
		return Percent.CompareTo(((BonusItem)obj).Percent);
	}
}
