/*
 * Hawk's AIDriver car: topSpeed 30, the same as AIDriver's own default.
 */
using System;

[Serializable]
public class AI_Script3 : AIDriver<AI_Script3>
{
	public AI_Script3()
	{
		topSpeed = 30f;
	}
}
